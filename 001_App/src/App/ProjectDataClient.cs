/*
 * Wraps a remote project-data HTTP API. Each public method builds an HttpWebRequest with
 * ApiClient4.CreateRequest, applies the session's connection options with
 * HttpRequestExtensions.ApplyRequestOptions, and reads the text through the inherited
 * ReadResponse. The text is then parsed into JsonDocument or FolderListing2 items, or single
 * values are read from a deserialized dictionary. SyncFolderItems is the main path: it pages
 * through a folder's contents, routes each page by the type strings it contains, filters entries
 * through the nested FilterState and FolderContext helpers, optionally enriches them via
 * LoadItemDetails, and appends results to lists on the passed folder. The small nested classes
 * hold the values that LINQ predicates close over, and the static Build* helpers assemble request
 * bodies as nested dictionaries before serializing them.
 */
#nullable disable
namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Net;
    using System.IO;
    using Newtonsoft.Json;
    using Talnelia.Bim360.Forge;
    /// <summary>
    /// Holds no fields of its own, so every call depends only on its arguments and the connection
    /// data reached through the base class.
    /// </summary>
    internal sealed class ProjectDataClient : ForgeClientBase
    {
        public ProjectDataClient(ForgeSession session) : base(session)
        {
        }

        /// <summary>
        /// Requests the resource addressed by projectId and itemId and parses the response with
        /// projectId attached to each parsed item. Returns the first item, or the default when
        /// parsing yields none.
        /// </summary>
        public ForgeFolder2 GetFirstItem(string projectId, string itemId)
        {
            System.Net.HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(267176), projectId, itemId), null, null, null, null, FeatureFlags.Get(70148) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70152) != 0);
            // Requests without a body pass DefaultPath.Value as ReadResponse's second argument,
            // while body-carrying calls pass the serialized body.
            string responseText = ReadResponse(request, DefaultPath.Value);
            JsonDocument response = new JsonDocument();
            response.PopulateItems(responseText, projectId);
            return DocumentItems.Get(response).FirstOrDefault();
        }


        /// <summary>
        /// Fills the folder's hierarchy and item lists from a paged contents endpoint.
        /// includeParents and includeChildren decide the type query and which lists are reset.
        /// latestOnly keeps one version per entry, existingNames and allowedNames filter results,
        /// loadDetails triggers LoadItemDetails, and includeAll changes how
        /// FolderContext.ShouldInclude picks entries.
        /// </summary>
        public void SyncFolderItems(ForgeFolder2 folder, bool includeParents = true, bool includeChildren = true, bool latestOnly = true,
                string[] existingNames = null, string[] allowedNames = null, bool loadDetails = true, bool includeAll = false)
        {
            ProjectDataClient.FilterState filter = new ProjectDataClient.FilterState();
            filter.AllowedNames = allowedNames;
            filter.IncludeAll = includeAll;
            string query = "";
            // A type filter goes into the query only when exactly one of the two flags is true.
            // For example, includeParents=true and includeChildren=false formats the first
            // template with the project's type label, while both true or both false leave query
            // empty.
            if (includeParents ^ includeChildren)
            {
                string typeLabel = ForgeClientBase.GetProjectTypeLabel(ForgeProjectTypeReader.GetProjectType(ForgeFolder2ProjectIdReader.GetProjectId(folder)));
                if (includeParents)
                {
                    query = OneValueFormatter.Format(StringTable2.Get(267241), typeLabel);
                }
                else if (includeChildren)
                {
                    query = OneValueFormatter.Format(StringTable2.Get(267346), typeLabel);
                }
            }
            // Each selected list is replaced by a fresh empty one before paging, so results from
            // an earlier sync of the same folder object are not carried over.
            if (includeParents)
            {
                ForgeFolder2ProjectHierarchySetter.Set(folder, ForgeFolder2ListFactory.Create());
            }
            if (includeChildren)
            {
                ForgeFolder2ItemsSetter.Set(folder, StorageItemListFactory.Create());
            }
            // The starting page number, the step added per page and the initial loop condition all
            // come from FeatureFlags, so the loop runs once per fetched page while hasMore holds.
            int page = FeatureFlags.Get(70156);
            bool hasMore = (byte)FeatureFlags.Get(70160) != 0;
            object value = null;
            while (hasMore)
            {
                System.Net.HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(267447), ForgeFolder2ProjectIdReader.GetProjectId(folder), ForgeFolderIdReader.GetFolderId(folder)), SingletonHolder0849.Concat(query, OneValueFormatter.Format(StringTable2.Get(267530), page)), null, null, null, FeatureFlags.Get(70164) != 0);
                HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70168) != 0);
                string responseText = ReadResponse(request, DefaultPath.Value);
                // value is reused here. This lookup reads one top-level section to decide whether
                // another page follows, and the lookup after it overwrites value with the data
                // section of the same response.
                KeyLookup.TryGetValue(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(responseText), StringTable2.Get(267597), ref value);
                // hasMore becomes the result of checking whether a nested string in that section
                // is null or empty, encoded as 0 or 1 and compared with a flag value. The page
                // number advances before the current page is processed.
                hasMore = (StringNullOrEmptyChecker.Check(HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(value, StringTable2.Get(267608)), StringTable2.Get(267617))) ? 1 : 0) == FeatureFlags.Get(70172);
                page += FeatureFlags.Get(70176);
                KeyLookup.TryGetValue(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(responseText), StringTable2.Get(128645), ref value);
                // When the data lookup leaves value null, the method returns at once and no later
                // pages are requested.
                if (value == null)
                    return;
                // Collects the distinct type strings of the page's data entries that pass
                // IsTrueString. The query is deferred, so each Any call below enumerates it again.
                IEnumerable<string> types = ObjectSequence.From(ArrayListCast2.Cast(value)).Select(ProjectDataClient.DelegateCache.ToDictionaryFunc ??= ProjectDataClient.DelegateCache.Instance.ToDictionary).Select(ProjectDataClient.DelegateCache.GetNameValueFunc ??= ProjectDataClient.DelegateCache.Instance.GetNameValue).Where(ProjectDataClient.DelegateCache.IsNonEmptyFunc ??= ProjectDataClient.DelegateCache.Instance.IsTrueString).Distinct();
                // When any entry type equals the string HasNonEmptyName compares against, the
                // whole page is parsed as JsonDocument items tagged with the project id and
                // appended to the hierarchy list after optional name filtering.
                if (types.Any(ProjectDataClient.DelegateCache.HasPrefixFunc ??= ProjectDataClient.DelegateCache.Instance.HasNonEmptyName))  {
                    JsonDocument response = new JsonDocument();
                    response.PopulateItems(responseText, ForgeFolder2ProjectIdReader.GetProjectId(folder));
                    // A null allowedNames array means no name filtering for hierarchy items.
                    if (filter.AllowedNames != null)
                    {
                        // When the element at the flag-chosen index equals a marker string, the
                        // names after the flag-chosen skip count are applied one by one. Each pass
                        // filters the previous pass's result, so an item survives only if it
                        // matches every listed name.
                        if (FlagChecker.AreEqual(StringConverter.Convert(filter.AllowedNames[FeatureFlags.Get(70180)]), StringTable2.Get(267626)))
                        {
                            IEnumerator<string> names = EnumeratorFactory.GetEnumerator(filter.AllowedNames.ToList().Skip(FeatureFlags.Get(70184)));
                            try
                            {
                                while (EnumeratorMoveNext2.MoveNext(names))
                                {
                                    // A new NameFilter per name plus the immediate ToList makes
                                    // each pass run with its own name rather than a shared
                                    // captured variable.
                                    ProjectDataClient.NameFilter nameFilter = new ProjectDataClient.NameFilter();
                                    nameFilter.TargetName = EnumeratorCurrentItemReader.GetCurrent(names);
                                    JsonDocumentItemsSetter.Set(response, DocumentItems.Get(response).Where(nameFilter.MatchesTargetName).ToList());
                                }
                            }
                            finally
                            {
                                if (names != null)
                                    EnumeratorDisposer.Dispose(names);
                            }
                        }
                        else
                            JsonDocumentItemsSetter.Set(response, DocumentItems.Get(response).Where(filter.NameAllowedPredicate ??= filter.IsAllowedName).ToList());
                    }
                    // Appends to the list that was reset only when includeParents was true.
                    ListRangeAdder.AddRange(ForgeFolder2ProjectHierarchyReader.Get(folder), DocumentItems.Get(response));
                }
                // When any type equals the string HasFolderPrefix compares against, the page is
                // parsed twice: once as listing entries and once as included version records keyed
                // to this folder's id.
                if (types.Any(ProjectDataClient.DelegateCache.HasSuffixFunc ??= ProjectDataClient.DelegateCache.Instance.HasFolderPrefix))  {
                    ProjectDataClient.FolderContext context = new ProjectDataClient.FolderContext();
                    context.Filter = filter;
                    context.ItemIds = new FolderListing2();
                    context.ItemIds.PopulateItems(responseText);
                    LinkHeaderParser included = new LinkHeaderParser();
                    included.PopulateItems(responseText, ForgeFolderIdReader.GetFolderId(folder));
                    // Entries stores the listing items that ShouldInclude accepts. The RemoveAll
                    // that follows drops every listing item for which IsNewEntry holds, and that
                    // test depends on membership in Entries compared with a flag value.
                    context.Entries = UmberHolder2.GetItems(context.ItemIds).Where(context.ShouldInclude).ToList();
                    int removedCount = ListMatchRemover.RemoveAll(UmberHolder2.GetItems(context.ItemIds), context.IsNewEntry);

                    // Details are loaded before the loop below, so the same StorageItem objects
                    // that end up in the folder's item list already carry their attributes,
                    // revision and review status.
                    if (loadDetails)
                        LoadItemDetails(ForgeFolder2ProjectIdReader.GetProjectId(folder), context.ItemIds);
                    // SeenNames stores entry ids, not names. An id is added when the entry's
                    // adjusted display name is absent from existingNames, and IsUnseenName later
                    // tests ids against this list.
                    context.SeenNames = StringListFactory.Create();
                    List<StorageItem>.Enumerator entries = EnumeratorProvider.Call(UmberHolder2.GetItems(context.ItemIds).ToList());
                    try
                    {
                        while (ListEnumeratorStepper.Invoke(ref entries))
                        {
                            ProjectDataClient.ItemRecord record = new ProjectDataClient.ItemRecord();
                            record.Entry = EnumeratorCurrent.Get(ref entries);
                            if (existingNames != null)
                            {
                                try
                                {
                                    // The display name passes through ValueHolder92.Normalize and
                                    // has one substring replaced with an empty string before the
                                    // lookup. Any exception here is swallowed, so that entry is
                                    // simply not recorded in SeenNames.
                                    if (!existingNames.Contains(StringReplacer.Invoke(ValueHolder92.Normalize(StorageItemDisplayNameReader.GetValue(record.Entry)), StringTable2.Get(10361), "")))
                                    {
                                        ListAdder.Invoke(context.SeenNames, ResponseIdReader.GetId(record.Entry));
                                    }
                                }
                                catch { }
                            }
                            // Guarantees a non-null Versions list so the additions below cannot
                            // hit null. Versions already on the entry are kept, and new ones are
                            // appended.
                            StorageItemVersionsSetter.Set(record.Entry, StorageItemVersionsReader.Get(record.Entry) ?? FileMetadata2ListFactory.Create());
                            // Versions are sorted ascending by VersionNumberReader's key, so
                            // LastOrDefault takes the highest key. When no version matches the
                            // entry, the default value is what gets added.
                            var versions = ResponseItems.Get(included).Where(record.IsRecordMatch).OrderBy(ProjectDataClient.DelegateCache.GetSortKeyFunc ??= ProjectDataClient.DelegateCache.Instance.GetSortKey);
                            if (latestOnly)
                            {
                                ListAdder.Add(StorageItemVersionsReader.Get(record.Entry), versions.LastOrDefault());
                            }
                            else
                            {
                                // With latestOnly false, every matching version is appended in
                                // ascending key order, so an entry may gain none or several.
                                ListRangeAdder.AddRange(StorageItemVersionsReader.Get(record.Entry), versions);
                            }
                        }
                    }
                    finally
                    {
                        entries.Dispose();
                    }
                    // Only listing entries that IsUnseenName accepts against SeenNames reach the
                    // folder's item list, and they are appended rather than replacing earlier
                    // pages.
                    ListRangeAdder.AddRange(FolderItemList.Get(folder), UmberHolder2.GetItems(context.ItemIds).Where(context.IsUnseenName));
                }
            }
        }


        /// <summary>
        /// Sends one batch request carrying every listing id, then copies matching results onto
        /// each StorageItem: custom attributes, a revision taken from a named attribute, and a
        /// review status label.
        /// </summary>
        void LoadItemDetails(string projectId, FolderListing2 itemIds)
        {
            List<string> ids = UmberHolder2.GetItems(itemIds).Select(ProjectDataClient.DelegateCache.GetEntryNameFunc ??= ProjectDataClient.DelegateCache.Instance.GetEntryName).ToList();
            // The request is sent only when the id count exceeds a flag threshold. Otherwise no
            // item in the listing is changed, not even its review status.
            if (ListCountReader.Count(ids) > FeatureFlags.Get(70188))
            {
                string body = BuildIdListBody(StringListConverter.ToArray(ids));
                System.Net.HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(133338), OneValueFormatter.Format(StringTable2.Get(267643), projectId), null, null, StringTable2.Get(266088), body, FeatureFlags.Get(70192) != 0);
                HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70196) != 0);
                DocumentQueryResult result = JsonHelper.Deserialize<DocumentQueryResult>(ReadResponse(request, body));
                List<StorageItem>.Enumerator entries = EnumeratorProvider.Call(UmberHolder2.GetItems(itemIds));
                try
                {
                    while (ListEnumeratorStepper.Invoke(ref entries))
                    {
                        ProjectDataClient.PendingItemRecord pending = new ProjectDataClient.PendingItemRecord();
                        pending.Entry = EnumeratorCurrent.Get(ref entries);
                        // Records are matched by comparing their item URN value with the entry id.
                        // When several records match, the first one wins.
                        DocumentRecord2 locationInfo = DocumentQueryResultResultsReader.GetRecords(result).FirstOrDefault(pending.IsPendingMatch);
                        if (locationInfo != null)
                        {
                            StorageItemCustomAttributesSetter.Set(pending.Entry, RecordAttributes.Get(locationInfo));
                            // The revision is the value of the first attribute whose name equals a
                            // fixed string, or null when no attribute has that name.
                            ItemRevisionSetter.Set(pending.Entry, RecordAttributes.Get(locationInfo).Where(ProjectDataClient.DelegateCache.IsAttributeFunc ??= ProjectDataClient.DelegateCache.Instance.IsAttributeMatch).Select(ProjectDataClient.DelegateCache.GetAttributeValueFunc ??= ProjectDataClient.DelegateCache.Instance.GetAttributeText).FirstOrDefault());
                        }
                        StorageItem target = pending.Entry;
                        string statusText;
                        // A missing record and a record without an approval status both fall back
                        // to DefaultPath.Value, so every entry in the listing gets a review status
                        // once the request is made.
                        if (locationInfo == null)
                        {
                            statusText = DefaultPath.Value;
                        }
                        else
                        {
                            StatusOption status = DocumentRecord2ApprovalStatusReader.GetStatus(locationInfo);
                            if (status == null)
                            {
                                statusText = DefaultPath.Value;
                            }
                            else
                            {
                                statusText = StatusOptionLabelReader.GetText(status);
                            }
                        }
                        StorageItemReviewStatusSetter.Set(target, statusText);
                    }
                }
                finally
                {
                    entries.Dispose();
                }
            }
        }


        /// <summary>
        /// Sanitizes displayName, sends the body from BuildCreateRequestBody to a project-scoped
        /// URL, and returns, cast to string, the value stored in the response's data section under
        /// the same key the body uses for folderId.
        /// </summary>
        public string GetAttributeValue(string projectId, string folderId, string displayName)
        {
            displayName = InstanceHolder10610.Sanitize(displayName);
            string url = OneValueFormatter.Format(StringTable2.Get(267736), projectId);
            string body = BuildCreateRequestBody(displayName, folderId, projectId);
            System.Net.HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(133338), url, null, null, StringTable2.Get(266088), body, FeatureFlags.Get(70200) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70204) != 0);
            Dictionary<string, object> data = HttpRequestExtensions.GetDictionary(JsonHelper.Deserialize<Dictionary<string, object>>(ReadResponse(request, body)), StringTable2.Get(128645));
            object value = ObjectHolder.Value;
            bool found = KeyLookup.TryGetValue(data, StringTable2.Get(111219), ref value);
            return StringCaster2.Cast(value);
        }

        /// <summary>
        /// Sends an update body pairing itemId with the sanitized displayName and returns one flag
        /// value on success. Any exception from sanitizing, building or sending is caught and
        /// turned into another flag value instead of propagating.
        /// </summary>
        public bool TryVerifyAccess(string projectId, string itemId, string displayName)
        {
            try
            {
                displayName = InstanceHolder10610.Sanitize(displayName);
                string url = InstanceHolder1332.Format(StringTable2.Get(267176), projectId, itemId);
                string body = BuildUpdateRequestBody(itemId, displayName);
                System.Net.HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(227406), url, null, null, StringTable2.Get(266088), body, FeatureFlags.Get(70208) != 0);
                HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70212) != 0);
                string responseText = ReadResponse(request, body);
                return FeatureFlags.Get(70216) != 0;
            }
            catch (System.Exception)
            {
                return FeatureFlags.Get(70220) != 0;
            }
        }

        /// <summary>
        /// Returns the unparsed response text for the projectId and resourceId pair, leaving all
        /// parsing to the caller.
        /// </summary>
        public string GetRawResponse(string projectId, string resourceId)
        {
            System.Net.HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(267793), projectId, resourceId), null, null, null, null, FeatureFlags.Get(70224) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70228) != 0);
            return ReadResponse(request, DefaultPath.Value);
        }

        /// <summary>
        /// Builds a root with two entries: a small jsonApi dictionary and a data dictionary. data
        /// holds a type string, an attributes dictionary with displayName and a nested extension,
        /// and relationships whose parent data pairs a type string with folderId.
        /// </summary>
        static string BuildCreateRequestBody(string displayName, string folderId, string projectId)
        {
            Talnelia.Bim360.Forge.ProjectType projectType = ForgeProjectTypeReader.GetProjectType(projectId);
            Dictionary<string, object> root = DictionaryFactory.Create();
            Dictionary<string, object> jsonApi = DictionaryFactory.Create();
            DictionaryWriter.Set(jsonApi, StringTable2.Get(186769), StringTable2.Get(12716));
            DictionaryWriter.Set(root, StringTable2.Get(267898), jsonApi);
            Dictionary<string, object> data = DictionaryFactory.Create();
            DictionaryWriter.Set(data, StringTable2.Get(6815), StringTable2.Get(267913));
            Dictionary<string, object> attributes = DictionaryFactory.Create();
            DictionaryWriter.Set(attributes, StringTable2.Get(6642), displayName);
            Dictionary<string, object> extension = DictionaryFactory.Create();
            string extensionType;
            // Only the default ProjectType value selects the first extension type string; every
            // other project type gets the second.
            switch (projectType)
            {
                case default(Talnelia.Bim360.Forge.ProjectType):
                    extensionType = StringTable2.Get(268025);
                    break;
                default:
                    extensionType = StringTable2.Get(267968);
                    break;
            }
            DictionaryWriter.Set(extension, StringTable2.Get(6815), extensionType);
            DictionaryWriter.Set(extension, StringTable2.Get(186769), StringTable2.Get(12716));
            DictionaryWriter.Set(attributes, StringTable2.Get(267949), extension);
            DictionaryWriter.Set(data, StringTable2.Get(267928), attributes);
            Dictionary<string, object> relationships = DictionaryFactory.Create();
            Dictionary<string, object> parent = DictionaryFactory.Create();
            Dictionary<string, object> parentData = DictionaryFactory.Create();
            DictionaryWriter.Set(parentData, StringTable2.Get(6815), StringTable2.Get(267913));
            DictionaryWriter.Set(parentData, StringTable2.Get(111219), folderId);
            DictionaryWriter.Set(parent, StringTable2.Get(128645), parentData);
            DictionaryWriter.Set(relationships, StringTable2.Get(268113), parent);
            DictionaryWriter.Set(data, StringTable2.Get(268086), relationships);
            DictionaryWriter.Set(root, StringTable2.Get(128645), data);
            return JsonSerializer3.Serialize(root);
        }

        /// <summary>
        /// Uses the same envelope as the create body, but data carries itemId directly and
        /// attributes hold only displayName, with no extension or relationships.
        /// </summary>
        static string BuildUpdateRequestBody(string itemId, string displayName)
        {
            Dictionary<string, object> root = DictionaryFactory.Create();
            Dictionary<string, object> jsonApi = DictionaryFactory.Create();
            DictionaryWriter.Set(jsonApi, StringTable2.Get(186769), StringTable2.Get(12716));
            DictionaryWriter.Set(root, StringTable2.Get(267898), jsonApi);
            Dictionary<string, object> data = DictionaryFactory.Create();
            DictionaryWriter.Set(data, StringTable2.Get(6815), StringTable2.Get(267913));
            DictionaryWriter.Set(data, StringTable2.Get(111219), itemId);
            Dictionary<string, object> attributes = DictionaryFactory.Create();
            DictionaryWriter.Set(attributes, StringTable2.Get(6642), displayName);
            DictionaryWriter.Set(data, StringTable2.Get(267928), attributes);
            DictionaryWriter.Set(root, StringTable2.Get(128645), data);
            return JsonSerializer3.Serialize(root);
        }

        /// <summary>
        /// Wraps the ids in a single-key object; LoadItemDetails sends this as the batch request
        /// body.
        /// </summary>
        static string BuildIdListBody(string[] ids)
        {
            Dictionary<string, object> root = DictionaryFactory.Create();
            DictionaryWriter.Set(root, StringTable2.Get(268213), ids);
            return JsonSerializer3.Serialize(root);
        }
        /// <summary>
        /// Works like GetFirstItem but returns the full parsed list. The URL is formatted with
        /// containerId before projectId, and items are tagged with projectId.
        /// </summary>
        internal List<ForgeFolder2> ListItems(string containerId, string projectId)
        {
            System.Net.HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(268126), containerId, projectId), null, null, null, null, FeatureFlags.Get(70232) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70236) != 0);
            string responseText = ReadResponse(request, DefaultPath.Value);
            JsonDocument response = new JsonDocument();
            response.PopulateItems(responseText, projectId);
            return DocumentItems.Get(response);
        }

        /// <summary>
        /// Compares name with three fixed strings using a StringComparison whose numeric value
        /// comes from a flag. The array size and the slot indexes also come from flags.
        /// </summary>
        internal static bool IsSpecialFolderName(string name)
        {
            ProjectDataClient.InvariantStringMatcher matcher = new ProjectDataClient.InvariantStringMatcher();
            matcher.Pattern = name;
            string[] candidates = StringArrayFactory.CreateStringArray(FeatureFlags.Get(70240));
            candidates[FeatureFlags.Get(70244)] = StringTable2.Get(84019);
            candidates[FeatureFlags.Get(70248)] = StringTable2.Get(84030);
            candidates[FeatureFlags.Get(70252)] = StringTable2.Get(84049);
            return candidates.Any(matcher.MatchesInvariant);
        }

        /// <summary>
        /// A single-candidate form of the same check, reached through DelegateCache.IsFolderEntry.
        /// </summary>
        internal static bool IsSystemName(string name)
        {
            ProjectDataClient.OrdinalStringMatcher matcher = new ProjectDataClient.OrdinalStringMatcher();
            matcher.Pattern = name;
            string[] candidates = StringArrayFactory.CreateStringArray(FeatureFlags.Get(70256));
            candidates[FeatureFlags.Get(70260)] = StringTable2.Get(84082);
            return candidates.Any(matcher.MatchesOrdinal);
        }

        /// <summary>
        /// Holds one shared instance plus static delegate fields that call sites fill with ??=, so
        /// after the first use each predicate or selector is reused rather than allocated again.
        /// </summary>
        [Serializable]
        internal sealed class DelegateCache
        {
            public static readonly ProjectDataClient.DelegateCache Instance = ProjectDataDelegateCacheFactory.Create();
            public static Func<object, System.Collections.Generic.Dictionary<string, object>> ToDictionaryFunc;
            public static Func<System.Collections.Generic.Dictionary<string, object>, string> GetNameValueFunc;
            public static Func<string, bool> IsNonEmptyFunc;
            public static Func<string, bool> HasPrefixFunc;
            public static Func<string, bool> HasSuffixFunc;
            public static Func<StorageItem, bool> IsFolderEntryFunc;
            public static Func<FileMetadata2, int> GetSortKeyFunc;
            public static Func<StorageItem, string> GetEntryNameFunc;
            public static Func<CustomAttribute3, bool> IsAttributeFunc;
            public static Func<CustomAttribute3, string> GetAttributeValueFunc;
            internal System.Collections.Generic.Dictionary<string, object> ToDictionary(object item) { return HttpRequestExtensions.ToDictionary(item); }

            /// <summary>
            /// Returns the string under the key that the request bodies also write for type, or
            /// null when the entry lacks that key.
            /// </summary>
            internal string GetNameValue(System.Collections.Generic.Dictionary<string, object> item)  
                {
                    if (!KeyPresence.Invoke(item, StringTable2.Get(6815))) 
                        return null; 
                    return StringCaster2.Cast(DictionaryValueReader.Get(item, StringTable2.Get(6815))); 
                }

            /// <summary>
            /// Encodes the null-or-empty check as 0 or 1 and compares it with a flag value, so
            /// which strings pass depends on that flag.
            /// </summary>
            internal bool IsTrueString(string item)  
                {
                    return (StringNullOrEmptyChecker.Check(item) ? 1 : 0) == FeatureFlags.Get(89340);
                }

            /// <summary>
            /// Compares with the same type string BuildCreateRequestBody writes into data and
            /// parentData; a match sends the page down the hierarchy path.
            /// </summary>
            internal bool HasNonEmptyName(string item)  
                {
                    return FlagChecker.AreEqual(item, StringTable2.Get(267913));
                }


            /// <summary>
            /// Compares with a second fixed type string; a match sends the page through the listing
            /// and version path.
            /// </summary>
            internal bool HasFolderPrefix(string item)  
                {
                    return FlagChecker.AreEqual(item, StringTable2.Get(262087));
                }

            /// <summary>
            /// Applies IsSystemName to the display name and is used inside
            /// FolderContext.HasMatchingEntry.
            /// </summary>
            internal bool IsFolderEntry(StorageItem item)  {
                    return ProjectDataClient.IsSystemName(StorageItemDisplayNameReader.GetValue(item)); }

            internal int GetSortKey(FileMetadata2 item)  {
                    return VersionNumberReader.Calculate(item); }

            /// <summary>
            /// Yields the entry id, not its display name, for the batch body built in
            /// LoadItemDetails.
            /// </summary>
            internal string GetEntryName(StorageItem item)  {
                    return ResponseIdReader.GetId(item); }

            /// <summary>
            /// Picks out the attribute whose value LoadItemDetails stores as the revision.
            /// </summary>
            internal bool IsAttributeMatch(CustomAttribute3 attribute)  {
                    return FlagChecker.AreEqual(CustomAttribute3NameReader.GetName(attribute), StringTable2.Get(74322)); }

            internal string GetAttributeText(CustomAttribute3 attribute)  {
                    return CustomAttribute3ValueReader.GetValue(attribute); }
        }

        /// <summary>
        /// Shared by SyncFolderItems and FolderContext. AllowedNames feeds the hierarchy filter,
        /// IncludeAll switches ShouldInclude, and NameAllowedPredicate caches the bound
        /// IsAllowedName delegate for one call.
        /// </summary>
        sealed class FilterState
        {
            public string[] AllowedNames;
            public bool IncludeAll;
            public Func<ForgeFolder2, bool> NameAllowedPredicate;
            /// <summary>
            /// Tests the name against the whole AllowedNames array with the comparer from
            /// ComparerProvider.
            /// </summary>
            internal bool IsAllowedName(ForgeFolder2 folderItem) { return System.Linq.Enumerable.Contains<string>(AllowedNames, ForgeFolder2NameReader.Get(folderItem), ComparerProvider.GetComparer()); }
        }

        /// <summary>
        /// One instance is created per allowed name, so each filtering pass keeps its own
        /// TargetName.
        /// </summary>
        sealed class NameFilter
        {
            public string TargetName;
            internal bool MatchesTargetName(ForgeFolder2 folderItem) {
                return ErrorCodeComparer.Matches(StringConverter.Convert(ForgeFolder2NameReader.Get(folderItem)), StringConverter.Convert(TargetName));
            }
        }

        /// <summary>
        /// Carries one page's listing, its included subset, the collected ids and the filter, so
        /// the bound predicates below can share them.
        /// </summary>
        sealed class FolderContext
        {
            public FolderListing2 ItemIds;
            public List<StorageItem> Entries;
            public List<string> SeenNames;
            public ProjectDataClient.FilterState Filter;
            /// <summary>
            /// Narrows the listing to entries passing IsFolderEntry, then reports whether any of
            /// them passes HasKey for the given key.
            /// </summary>
            internal bool HasMatchingEntry(string key)
            {
                ProjectDataClient.TypeLookupState lookup = new ProjectDataClient.TypeLookupState();
                lookup.Key = key;
                return System.Linq.Enumerable.FirstOrDefault<StorageItem>(System.Linq.Enumerable.Where<StorageItem>(System.Linq.Enumerable.ToList<StorageItem>(System.Linq.Enumerable.Where<StorageItem>(UmberHolder2.GetItems(ItemIds), ProjectDataClient.DelegateCache.IsFolderEntryFunc ??= ProjectDataClient.DelegateCache.Instance.IsFolderEntry)), lookup.HasKey)) != null;
            }

            /// <summary>
            /// Without IncludeAll, an item is kept only when its display name passes
            /// IsSpecialFolderName; with IncludeAll, it is kept when HasMatchingEntry finds a
            /// related entry for that name.
            /// </summary>
            internal bool ShouldInclude(StorageItem item)  
            {
                if (!Filter.IncludeAll)
                    return ProjectDataClient.IsSpecialFolderName(StorageItemDisplayNameReader.GetValue(item));
                return HasMatchingEntry(StorageItemDisplayNameReader.GetValue(item));
            }

            /// <summary>
            /// Encodes membership in Entries as 0 or 1 and compares it with a flag value.
            /// </summary>
            internal bool IsNewEntry(StorageItem entry)  {
                    return (ListMembershipChecker.Contains(Entries, entry) ? 1 : 0) == FeatureFlags.Get(89344); }

            /// <summary>
            /// Tests SeenNames by entry id, the same value SyncFolderItems stored there.
            /// </summary>
            internal bool IsUnseenName(StorageItem entry)  {
                    return (StringListLookup.Contains(SeenNames, ResponseIdReader.GetId(entry)) ? 1 : 0) == FeatureFlags.Get(89348); }
        }

        /// <summary>
        /// Both matchers take their StringComparison value from a flag rather than a fixed enum
        /// member.
        /// </summary>
        sealed class InvariantStringMatcher
        {
            public string Pattern;
            internal bool MatchesInvariant(string candidate) { return StringEquality.Matches(Pattern, candidate, (System.StringComparison)FeatureFlags.Get(89352)); }
        }

        sealed class OrdinalStringMatcher
        {
            public string Pattern;
            internal bool MatchesOrdinal(string candidate) { return StringEquality.Matches(Pattern, candidate, (System.StringComparison)FeatureFlags.Get(89356)); }
        }

        sealed class TypeLookupState
        {
            public string Key;
            /// <summary>
            /// If the display name equals Key and is non-null, the result comes from SuffixMatcher.
            /// If it differs from Key, the flag value decides, so with a nonzero flag every
            /// candidate counts as a match.
            /// </summary>
            internal bool HasKey(StorageItem item)  {
                    if (FlagChecker.AreEqual(StorageItemDisplayNameReader.GetValue(item), Key))  {
                        if (StorageItemDisplayNameReader.GetValue(item) != null)  {
                            return SuffixMatcher.Matches(StorageItemDisplayNameReader.GetValue(item), Key); }
                    }

                    return FeatureFlags.Get(89360) != 0; }
        }

        /// <summary>
        /// Links version records to one listing entry: a version matches when its link target id
        /// equals the entry's id.
        /// </summary>
        sealed class ItemRecord
        {
            public StorageItem Entry;
            internal bool IsRecordMatch(FileMetadata2 item) {
                return FlagChecker.AreEqual(ResourceLinkIdReader.GetId(MetadataItemLinkReader.GetTarget(item)), ResponseIdReader.GetId(Entry));
            }
        }

        /// <summary>
        /// Links batch results to one listing entry by comparing the record's item URN value with
        /// the entry id.
        /// </summary>
        sealed class PendingItemRecord
        {
            public StorageItem Entry;
            internal bool IsPendingMatch(DocumentRecord2 item)
            { return FlagChecker.AreEqual(DocumentRecord2ItemUrnReader.GetId(item), ResponseIdReader.GetId(Entry)); }
        }
    }
}
