/*
 * Sends HTTP requests to a remote JSON API for items, folders and issues, and turns the replies
 * into StoredFile2 objects, a folder id or an Issue2. Every request method here takes the same
 * three steps in order: ApiClient4.CreateRequest builds the request, ApplyRequestOptions adds this
 * client's session, and ReadResponse sends it and returns the text. FetchAllItems pages through a
 * listing by offset. CreateItemByPlatform sends one of two payload shapes depending on the
 * platform. GetFieldMapping returns a key map for each platform, and two helpers turn text into
 * formatted dates using DateTextParser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia.Bim360.Forge;
using Newtonsoft.Json;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        /// <summary>
        /// Collects every item under parentId page by page. The URL comes from the link's container
        /// id, and each page's query is built from the filter and the current offset. Paging stops
        /// when the response has no root key, when a page is empty, or when the number of items
        /// reaches the reported total.
        /// </summary>
        private System.Collections.Generic.List<StoredFile2> FetchAllItems(
            string parentId,
            IssueLocationLink link)
        {
            // The starting offset and hasMore come from flags, so if hasMore starts false, no
            // request is sent and an empty list is returned.
            var items = StoredFile2ListFactory.Invoke();
            var offset = FeatureFlags.Get(71256);
            // The cast to byte keeps only the low eight bits before the zero test, so a flag value
            // of 256 would read as false.
            var hasMore = (byte) FeatureFlags.Get(71260) != 0;
            var url = OneValueFormatter.Invoke(
                StringTable2.Get(272847),
                IssueLocationLinkIssueContainerIdReader.Call(link));
            var filter = OneValueFormatter.Invoke(
                StringTable2.Get(272932),
                parentId);
            // These three are declared outside the loop and reused on every page through their ref
            // arguments.
            object root = null;
            object meta = null;
            object pagination = null;
            while (hasMore)
            {
                var httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(218757), url, InstanceHolder1332.Format(StringTable2.Get(272973), filter, offset), null, null, null, FeatureFlags.Get(71264) != 0);
                HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(71268) != 0);
                var responseText = ReadResponse(httpWebRequest, DefaultPath.Value);
                // If the root key is missing, the loop exits and the items gathered from earlier
                // pages are still returned.
                KeyLookup.Call(JsonHelper.Deserialize<Dictionary<string, object>>(responseText), StringTable2.Get(128645), ref root);
                if (root == null)
                    break;
                // The nested value comes back from the first parse as an untyped object, so it is
                // turned back into text and parsed again as a list of dictionaries.
                var enumerator = EnumeratorFactory.Call(JsonHelper.Deserialize<List<Dictionary<string, object>>>(JsonHelper.ToStringOrEmpty(root)));
                var pageCount = 0;
                try
                {
                    while (ListEnumeratorStepper.Invoke(ref enumerator))
                    {
                        var entry = DictionaryListEnumeratorCurrentReader.Invoke(ref enumerator);
                        // Every entry is counted, including ones skipped because links is null, so
                        // a page whose entries are all skipped still keeps paging going.
                        pageCount++;
                        // The links object is parsed from its text the same way as the root. When
                        // the key is absent, DictionaryHolder.Values is used instead, and the
                        // entry is added only if the result is not null.
                        var links = KeyPresence.Invoke(entry, StringTable2.Get(267928)) ? JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(DictionaryValueReader.Get(entry, StringTable2.Get(267928)))) : DictionaryHolder.Values;
                        if (links != null)
                        {
                            var bimProject = new StoredFile2();
                            // The id is read from the entry itself, while the other fields are
                            // read from the links dictionary.
                            StoredFile2IdSetter.Call(bimProject, HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(111219)));
                            StoredFile2UrnSetter.Call(bimProject, HttpRequestExtensions.GetValueOrDefault<string>(links, StringTable2.Get(6642)));
                            ValueSetter.Call(bimProject, HttpRequestExtensions.GetValueOrDefault<string>(links, StringTable2.Get(272840)));
                            StoredFile2DomainEntityIdSetter.Call(bimProject, HttpRequestExtensions.GetValueOrDefault<string>(links, StringTable2.Get(273022)));
                            StoredFile2DomainEntityIdSetter.Call(bimProject, parentId);
                            ListItemAppender.Invoke(items, bimProject);
                        }
                    }
                }
                finally
                {
                    // The finally block disposes the enumerator even when parsing or a setter
                    // throws partway through a page.
                    enumerator.Dispose();
                }
                // The same response text is parsed again to reach the meta object, which holds the
                // pagination total.
                KeyLookup.Call(JsonHelper.Deserialize<Dictionary<string, object>>(responseText), StringTable2.Get(273039), ref meta);
                // The total is reset to its starting value on every page and is replaced only when
                // meta has the pagination key and the text parses as an integer.
                var total = FeatureFlags.Get(71272);
                if (meta != null)
                {
                    if (KeyLookup.Call(JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(meta)), StringTable2.Get(273048), ref pagination))
                    {
                        // A null pagination value passes null to the parser.
                        IntTryParser.Invoke(pagination != null ? ServiceHolder077.Call(pagination) : null, ref total);
                    }
                }
                // The offset moves by a fixed step on each page, so even if a page returns fewer
                // entries than the step, the next offset still moves by the full step.
                offset += FeatureFlags.Get(71276);
                // Paging ends once a page returns no entries or the count of collected items
                // reaches the reported total; if the response carries no pagination total, the
                // loop ends on the starting value of total.
                hasMore = pageCount > 0 && ListCountReader.Call(items) < total;
            }
            return items;
        }

        /// <summary>
        /// Creates one item and returns it as parsed from the response. Platforms that match the
        /// flag value post an entry array to a URL built from the project id; all other platforms
        /// post a typed envelope to the container URL taken from the link.
        /// </summary>
        public StoredFile2 CreateItemByPlatform(
            string projectId,
            string parentId,
            string description,
            string name,
            string category,
            ProjectPlatform platform,
            IssueLocationLink link)
        {
            // The normalized id is used only in the first branch's URL.
            var normalizedId = NormalizeValue(projectId);
            if ((int) platform == FeatureFlags.Get(71280))
            {
                var url = OneValueFormatter.Invoke(StringTable2.Get(273073), normalizedId);
                // The array length and the slot index both come from flags, and one tuple is
                // written into the array. Its fields are a new GUID as the entry id, a fixed type
                // string, the name twice, and the description.
                var fieldTupleArray = FiveStringTupleArrayFactory.NewArray(FeatureFlags.Get(71284));
                var index = FeatureFlags.Get(71288);
                var guid = InstanceHolder1053.Invoke();
                var entryId = guid.ToString();
                fieldTupleArray[index] = new FieldTuple<string, string, string, string, string>(entryId, StringTable2.Get(273168), name, name, description);
                var body = JsonSerializer3.Invoke(new EntityAttachments<string, FieldTuple<string, string, string, string, string>[]>(parentId, fieldTupleArray));
                var httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), url, null, null, StringTable2.Get(113697), body, FeatureFlags.Get(71292) != 0);
                HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(71296) != 0);
                var response = ReadResponse(httpWebRequest, body);
                // A null response is replaced by DefaultPath.Value before the checks below.
                var trimmedResponse = response != null ? StringCharOperation.Invoke(response, Array.Empty<char>()) : DefaultPath.Value;
                // When the trimmed text passes StringChecker against the table string, the body is
                // read as a list and its first element is returned. FirstOrDefault gives null for
                // an empty list.
                if (!StringNullOrEmptyChecker.Invoke(trimmedResponse) && StringChecker.Call(trimmedResponse, StringTable2.Get(104268)))
                {
                    var list = JsonConvert.DeserializeObject<List<StoredFile2>>(response);
                    if (list == null)
                        return null;
                    return list.FirstOrDefault();
                }
                // The untrimmed response text is parsed here, as a single object.
                return JsonConvert.DeserializeObject<StoredFile2>(response);
            }
            var url2 = OneValueFormatter.Invoke(StringTable2.Get(272847), IssueLocationLinkIssueContainerIdReader.Call(link));
            // When category is null, a string from the table is used instead; parentId goes into
            // the fourth field.
            var itemBody = JsonSerializer3.Invoke(new DataEnvelope<TypedEntry<string, FourFieldEntry<string, string, string, string>>>(new TypedEntry<string, FourFieldEntry<string, string, string, string>>(StringTable2.Get(272796), new FourFieldEntry<string, string, string, string>(name, description, category ?? StringTable2.Get(9382), parentId))));
            var httpWebRequest1 = ApiClient4.CreateRequest(StringTable2.Get(133338), url2, null, null, StringTable2.Get(266088), itemBody, FeatureFlags.Get(71300) != 0);
            HttpRequestExtensions.ApplyRequestOptions(httpWebRequest1, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(71304) != 0);
            return JsonConvert.DeserializeObject<StoredFile2>(ReadResponse(httpWebRequest1, itemBody));
        }

        /// <summary>
        /// Posts a payload that nests name as the id entry and targetId inside the relationships.
        /// It then loads the response into a ForgeFolder and returns the id read from it.
        /// </summary>
        public string PostJsonRequest(
            string projectId,
            string name,
            string targetId)
        {
            var body = JsonSerializer3.Invoke(new JsonApiPayload<VersionEntry<string>, DataEntry<string, IdEntry<string>, RelationshipsEntry<DataEnvelope<TypeIdPair<string, string>>>>>(new VersionEntry<string>(StringTable2.Get(12716)), new DataEntry<string, IdEntry<string>, RelationshipsEntry<DataEnvelope<TypeIdPair<string, string>>>>(StringTable2.Get(273201), new IdEntry<string>(name), new RelationshipsEntry<DataEnvelope<TypeIdPair<string, string>>>(new DataEnvelope<TypeIdPair<string, string>>(new TypeIdPair<string, string>(StringTable2.Get(267913), targetId))))));
            // The same table string is passed as both the fourth and the fifth argument.
            var httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), OneValueFormatter.Invoke(StringTable2.Get(273216), projectId), null, StringTable2.Get(266088), StringTable2.Get(266088), body, FeatureFlags.Get(71308) != 0);
            HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(71312) != 0);
            var response = ReadResponse(httpWebRequest, body);
            var folder = new ForgeFolder();
            folder.Load(response);
            return FolderIdReader.Get(folder);
        }

        /// <summary>
        /// Sends body with the caller's HTTP method and parses the response into an Issue2.
        /// </summary>
        private Issue2 SendRequest(
            Issue2 issue,
            string method,
            string url,
            string body,
            bool logRequest = true)
        {
            var httpWebRequest = ApiClient4.CreateRequest(method, url, null, null, StringTable2.Get(266088), body, FeatureFlags.Get(71316) != 0);
            HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(71320) != 0);
            var result =
                JsonConvert.DeserializeObject<Issue2>(
                    ReadResponse(httpWebRequest, body));
            // Logging happens only after parsing, only when logRequest is true, and only when the
            // session yields a logger. The parsed result is returned in every case.
            if (logRequest)
            {
                var logger = QueryBuilder2.Call(ForgeClientSessionReader.Invoke(this));
                if (logger == null)
                    return result;
                InfoLogger.Invoke(logger, StringTable2.Get(273273));
            }
            return result;
        }

        /// <summary>
        /// Parses the text as a date and serializes it with a fixed date format and time-zone
        /// handling. It returns null when the input is empty or cannot be parsed.
        /// </summary>
        private string SerializeDateValue(string value)
        {
            var settings = SerializerSettingsFactory.Invoke();
            DateFormatSetter.Call(settings, StringTable2.Get(273330));
            DateTimeZoneSetter.Call(settings, (DateTimeZoneHandling) FeatureFlags.Get(71324));
            DateTime result = default;
            if (!StringNullOrEmptyChecker.Invoke(value))
            {
                if (DateTextParser.Invoke(value, ref result))
                    return JsonSettingsSerializer.Invoke(result, settings);
            }

            return null;
        }

        /// <summary>
        /// First tries to parse the raw text as a date. If that fails, it tries the text again
        /// after reading it as a JSON string value. So there are three outcomes: a formatted date,
        /// null, or DefaultPath.Value when the second attempt throws.
        /// </summary>
        private static string ParseDateValue(string value)
        {
            if (StringNullOrEmptyChecker.Invoke(value))
                return null;
            DateTime result = default;
            if (DateTextParser.Invoke(value, ref result))
                return DateTimeFormatter.Invoke(ref result, StringTable2.Get(15532));
            try
            {
                if (DateTextParser.Invoke(JsonConvert.DeserializeObject<string>(value), ref result))
                    return DateTimeFormatter.Invoke(ref result, StringTable2.Get(15532));
            }
            catch
            {
                // Any exception in the second attempt, whether from reading the JSON, parsing or
                // formatting, leads here.
                return DefaultPath.Value;
            }

            return null;
        }

        /// <summary>
        /// Builds a key map for the platform. Platform 0 gets two entries when reducedSet is true
        /// and nine when it is false, and the two-entry set is the first two pairs of the full set.
        /// Every other platform gets four entries and ignores reducedSet.
        /// </summary>
        public Dictionary<string, string> GetFieldMapping(
            ProjectPlatform platform,
            bool reducedSet = false)
        {
            if ((int) platform == 0)
            {
                var dictionary1 = StringMapFactory.Invoke();
                if (reducedSet)
                {
                    DictionaryWriter2.Call(dictionary1, StringTable2.Get(9834), StringTable2.Get(17629));
                    DictionaryWriter2.Call(dictionary1, StringTable2.Get(9230), StringTable2.Get(99613));
                    return dictionary1;
                }

                DictionaryWriter2.Call(dictionary1, StringTable2.Get(9834), StringTable2.Get(17629));
                DictionaryWriter2.Call(dictionary1, StringTable2.Get(9230), StringTable2.Get(99613));
                DictionaryWriter2.Call(dictionary1, StringTable2.Get(9934), StringTable2.Get(273379));
                DictionaryWriter2.Call(dictionary1, StringTable2.Get(9984), StringTable2.Get(273396));
                DictionaryWriter2.Call(dictionary1, StringTable2.Get(9951), StringTable2.Get(273425));
                DictionaryWriter2.Call(dictionary1, StringTable2.Get(9875), StringTable2.Get(273458));
                DictionaryWriter2.Call(dictionary1, StringTable2.Get(9854), StringTable2.Get(273483));
                DictionaryWriter2.Call(dictionary1, StringTable2.Get(6682), StringTable2.Get(17865));
                DictionaryWriter2.Call(dictionary1, StringTable2.Get(9845), StringTable2.Get(273504));
                return dictionary1;
            }

            var dictionary2 = StringMapFactory.Invoke();
            DictionaryWriter2.Call(dictionary2, StringTable2.Get(9230), StringTable2.Get(99613));
            DictionaryWriter2.Call(dictionary2, StringTable2.Get(9900), StringTable2.Get(273513));
            DictionaryWriter2.Call(dictionary2, StringTable2.Get(9915), StringTable2.Get(273528));
            DictionaryWriter2.Call(dictionary2, StringTable2.Get(6682), StringTable2.Get(17865));
            return dictionary2;
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal static string Identity(string value)
        {
            return value;
        }
    }
}
