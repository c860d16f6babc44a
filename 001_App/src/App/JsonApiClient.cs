/*
 * Wraps a set of JSON HTTP calls that run on the session passed to the base class. Most methods
 * build a request with ApiClient4.CreateRequest, attach this client's connection data with
 * HttpRequestExtensions.ApplyRequestOptions, send it through ReadResponse and turn the response
 * text into model objects. Methods with a body serialize it first and pass the same text both to
 * CreateRequest and to the read call. ListByQuery and ListAll hand paging to the base class's
 * GetAllPages, while FetchAll walks pages itself with a growing offset. Nothing is stored between
 * calls beyond what the base class holds.
 */
namespace App
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Net;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Each public method is one remote operation; none of them caches results, so every call goes
    /// back to the server.
    /// </summary>
    internal sealed class JsonApiClient : ForgeClientBase
    {
        public JsonApiClient(ForgeSession session) : base(session)
        {
        }

        /// <summary>
        /// Looks up hub users by a search value and returns the first match, or null when the
        /// parsed response yields no items. The URL is formatted from the server region code and
        /// the hub id after ConfigReader.Convert has processed it. The encoded search value is the
        /// third CreateRequest argument.
        /// </summary>
        public HubUserInfo FetchFirst(string hubId, string searchValue)
        {
            HttpWebRequest request = ApiClient4.CreateRequest(
                StringTable2.Get(218757),
                InstanceHolder1332.Format(StringTable2.Get(279268), GetServerRegionCode(), ConfigReader.Convert(hubId, FeatureFlags.Get(71976))),
                OneValueFormatter.Format(StringTable2.Get(279337), ValueEncoder.Encode(searchValue)),
                null,
                null,
                null,
                FeatureFlags.Get(71980) != 0
            );

            // Options are applied after the request is built and before ReadResponse sends it, so
            // the connection data from this client is already on the request when it goes out.
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71984) != 0);

            // DefaultPath.Value stands in for the body argument on requests that carry none.
            string responseText = ReadResponse(request, DefaultPath.Value);

            Collector collector = new Collector();
            // Collector parses the whole response itself; ItemSource then exposes the parsed items
            // for the FirstOrDefault below.
            collector.PopulateFromJson(responseText);

            return ItemSource.Get(collector).FirstOrDefault();
        }

        /// <summary>
        /// Builds the query from the account id alone and leaves fetching and joining every page to
        /// GetAllPages.
        /// </summary>
        public List<CompanyInfo> ListByQuery(string accountId)
        {
            string query = OneValueFormatter.Format(
                StringTable2.Get(279372),
                accountId
            );

            return GetAllPages<CompanyInfo>(query, "", FeatureFlags.Get(71988) != 0);
        }

        /// <summary>
        /// Sends a single request with no paging. When deserialization yields null, the factory
        /// supplies a fresh list, so callers get a list rather than null in that case.
        /// </summary>
        public List<CompanyInfo> ListByFilter(string accountId, string projectId)
        {
            string query = InstanceHolder1332.Format(
                StringTable2.Get(279461),
                accountId,
                projectId
            );

            var httpRequest = ApiClient4.CreateRequest(
                StringTable2.Get(218757),
                query,
                null,
                null,
                null,
                null,
                FeatureFlags.Get(71992) != 0
            );

            HttpRequestExtensions.ApplyRequestOptions(httpRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71996) != 0);

            string responseText = ReadResponse(httpRequest, DefaultPath.Value);

            return JsonConvert.DeserializeObject<List<CompanyInfo>>(responseText) ?? CompanyInfoListFactory.Create();
        }

        /// <summary>
        /// Reads one page only. The paged wrapper is deserialized and its results are taken out,
        /// and a null from the reader is replaced with a new list from ContactListFactory.
        /// </summary>
        public List<Contact> ListForKey(string projectId)
        {
            string query = OneValueFormatter.Format(
                StringTable2.Get(279544),
                projectId
            );

            var httpRequest = ApiClient4.CreateRequest(
                StringTable2.Get(218757),
                query,
                null,
                null,
                null,
                null,
                FeatureFlags.Get(72000) != 0
            );

            HttpRequestExtensions.ApplyRequestOptions(httpRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(72004) != 0);

            string responseText = ReadResponse(httpRequest, DefaultPath.Value);

            return ContactPageResultsReader.Get(JsonConvert.DeserializeObject<PagedResult<Contact>>(responseText)) ?? ContactListFactory.Create();
        }

        /// <summary>
        /// Round-trips the payload through JSON into a VendorProfile, so any object whose property
        /// names line up can be passed. The account id is checked before any request is sent.
        /// Returns null when ReadResponse returns null, otherwise a CompanyInfo filled from the
        /// response.
        /// </summary>
        public CompanyInfo Create(object payload)
        {
            VendorProfile profile = JsonConvert.DeserializeObject<VendorProfile>(
                JsonSerializer3.Serialize(payload)
            );

            // An empty or missing account id throws InvalidOperation here, before the URL is built
            // around it.
            if (StringNullOrEmptyChecker.IsEmpty(VendorProfileAccountIdReader.Get(profile)))
            {
                throw InvalidOperationFactory.Create(StringTable2.Get(279625));
            }

            // The URL is a fixed prefix, then the account id, then a fixed suffix, joined in that
            // order.
            string url = ThreeStringConcatenator.Combine(
                StringTable2.Get(279698),
                VendorProfileAccountIdReader.Get(profile),
                StringTable2.Get(279729)
            );

            // BusinessAddress takes its values by position: name, trade, address, city, phone.
            // Reordering these arguments changes which JSON field each value lands in.
            var postData = JsonSerializer3.Serialize(new BusinessAddress<string, string, string, string, string>(
                VendorNameReader.Get(profile),
                VendorProfileTradeReader.Get(profile),
                VendorProfileAddressReader.Get(profile),
                VendorProfileCityReader.Get(profile),
                VendorPhoneReader.Get(profile)
            ));

            HttpWebRequest request = ApiClient4.CreateRequest(
                StringTable2.Get(133338),
                url,
                null,
                null,
                StringTable2.Get(113697),
                postData,
                FeatureFlags.Get(72008) != 0
            );

            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(72012) != 0);

            string responseText = ReadResponse(request, postData);

            if (responseText == null)
            {
                return null;
            }

            var company = new CompanyInfo();

            company.PopulateFromJson(responseText);

            return company;
        }

        /// <summary>
        /// Posts a member record for a project. The URL is the same one GetDetails reads from. The
        /// body is a dictionary holding the email, the product list and, when present, the job
        /// title. The contact's user id also travels in a request header.
        /// </summary>
        public MemberInfo2 SaveRecord(string projectId, Contact contact)
        {
            string url = ThreeStringConcatenator.Combine(
                StringTable2.Get(279750),
                projectId,
                StringTable2.Get(274646)
            );

            string role = ContactJobTitleReader.Get(contact);

            Dictionary<string, object> requestBody = DictionaryFactory.Create();

            DictionaryWriter.Set(
                requestBody,
                StringTable2.Get(262565),
                ContactEmailReader.Get(contact)
            );

            List<ProductAccess> products = ProductListReader.Get(contact);

            object productList;
            // A null product list is replaced by the shared ObjectHolder.Value placeholder.
            // Otherwise each product becomes a key/access pair, so the server receives only those
            // two fields per product.
            if (products == null)
            {
                productList = ObjectHolder.Value;
            }
            else
            {
                productList = products.Select(x => new KeyAccessPair<string, string>(
                    PairKeyAccessor.Get(x),
                    ProductAccessValueReader.Get(x)
                )).ToList();
            }

            DictionaryWriter.Set(requestBody, StringTable2.Get(274497), productList);

            // The role entry is left out of the body entirely when the job title is null or empty;
            // it is not sent as an empty value.
            if (!StringNullOrEmptyChecker.IsEmpty(role))
            {
                DictionaryWriter.Set(
                    requestBody,
                    StringTable2.Get(262576),
                    role
                );
            }

            // The JSON formatting mode comes from a flag cast to Newtonsoft's Formatting enum.
            string postData = JsonSerializer2.Serialize(requestBody, (Formatting)FeatureFlags.Get(72016));
            HttpWebRequest request = ApiClient4.CreateRequest(
                StringTable2.Get(133338),
                url,
                null,
                null,
                StringTable2.Get(113697),
                postData,
                FeatureFlags.Get(72020) != 0
            );

            // The header is written before ApplyRequestOptions runs here; Update writes the same
            // header name after it.
            FormFieldWriter.Set(HttpWebRequestHeadersReader.Get(request), StringTable2.Get(279813), ContactUserIdReader.Get(contact));
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(72024) != 0);

            string responseText = ReadResponse(request, postData);

            if (responseText == null)
            {
                return null;
            }

            var response = new MemberInfo2();
            response.PopulateFromJson(responseText);

            return response;
        }

        /// <summary>
        /// Posts the contact's details under the account. ContactDetails takes seven values by
        /// position, with the phone as a PhoneDetails object rather than a string. The response
        /// text is discarded, so the caller learns nothing back from this method.
        /// </summary>
        public void Submit(string accountId, Contact contact)
        {
            string url = ThreeStringConcatenator.Combine(
                StringTable2.Get(279698),
                accountId,
                StringTable2.Get(274646)
            );

            var postData = JsonSerializer3.Serialize(new ContactDetails<string, string, string, string, string, PhoneDetails, string>(
                ContactEmailReader.Get(contact),
                ContactFirstNameReader.Get(contact),
                ContactLastNameReader.Get(contact),
                ContactCityReader.Get(contact),
                ContactCountryReader.Get(contact),
                ContactPhoneReader.Get(contact),
                ContactJobTitleReader.Get(contact)
            ));

            HttpWebRequest request = ApiClient4.CreateRequest(
                StringTable2.Get(133338),
                url,
                null,
                null,
                StringTable2.Get(113697),
                postData,
                FeatureFlags.Get(72028) != 0
            );

            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(72032) != 0);

            ReadResponse(request, postData);
        }

        /// <summary>
        /// Sends the value wrapped in CompanyKey to a URL formatted from the project and user ids.
        /// It reads the reply through ApiClient4.ReadResponse with this client's wrapper instead of
        /// the base ReadResponse. The body is serialized once for the request and again for the
        /// read call.
        /// </summary>
        public bool Verify(string projectId, string userId, string value)
        {
            string baseUrl = InstanceHolder1332.Format(
                StringTable2.Get(279828),
                projectId,
                userId
            );

            var bodyObject = new CompanyKey<string>(value);

            HttpWebRequest request = ApiClient4.CreateRequest(
                StringTable2.Get(227406),
                baseUrl,
                null,
                null,
                StringTable2.Get(113697),
                JsonSerializer3.Serialize(bodyObject),
                FeatureFlags.Get(72036) != 0
            );

            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(72040) != 0);

            string responseText = ApiClient4.ReadResponse(ForgeClientBaseForgeConnectionDataReader.Wrap(this), request, JsonSerializer3.Serialize(bodyObject));

            // An empty response maps to 1 and any other text to 0, and that number is compared
            // with a flag. For example, if the flag holds 1, an empty reply returns true and any
            // text returns false.
            return (StringNullOrEmptyChecker.IsEmpty(responseText) ? 1 : 0) == FeatureFlags.Get(72044);
        }

        /// <summary>
        /// Collects all hub users for an account by paging with an offset. The offset starts at a
        /// flag value and advances by each page's item count. The loop stops at the first empty
        /// page.
        /// </summary>
        public List<HubUserInfo> FetchAll(string accountId)
        {
            string apiUrl = OneValueFormatter.Format(
                StringTable2.Get(279917),
                accountId
            );

            List<HubUserInfo> allItems = HubUserInfoListFactory.Create();
            int offset = FeatureFlags.Get(72048);

            while (true)
            {
                // A paging argument is formatted from the offset only when the offset exceeds a
                // flag threshold; otherwise none is sent. Starting from offset s, pages of 100 and
                // 40 items followed by an empty page give requests at s, s+100 and s+140 and a
                // total of 140 items.
                var httpRequest = ApiClient4.CreateRequest(
                    StringTable2.Get(218757),
                    apiUrl,
                    offset > FeatureFlags.Get(72052) ? OneValueFormatter.Format(StringTable2.Get(279966), offset) : null,
                    null,
                    null,
                    null,
                    FeatureFlags.Get(72056) != 0
                );

                HttpRequestExtensions.ApplyRequestOptions(httpRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(72060) != 0);

                string responseText = ReadResponse(httpRequest, DefaultPath.Value);

                // A null deserialization becomes an empty list, which ends the loop.
                var result = JsonConvert.DeserializeObject<List<HubUserInfo>>(responseText) ?? HubUserInfoListFactory.Create();
                if (CountReader.Invoke(result) == 0)
                {
                    break;
                }

                ListAppender.Append(allItems, result);
                offset += CountReader.Invoke(result);
            }

            return allItems;
        }

        /// <summary>
        /// Reads the member entry for a project. It takes an array property from the response
        /// object and returns null when the response, the array or its contents are missing. It
        /// then reads an id and a product list from the selected element, falling back to defaults
        /// when either property is absent.
        /// </summary>
        public UserProducts GetDetails(string projectId)
        {
            string url = ThreeStringConcatenator.Combine(
                StringTable2.Get(279750),
                projectId,
                StringTable2.Get(274646)
            );

            var httpRequest = ApiClient4.CreateRequest(
                StringTable2.Get(218757),
                url,
                null,
                null,
                null,
                null,
                FeatureFlags.Get(72064) != 0
            );

            HttpRequestExtensions.ApplyRequestOptions(httpRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(72068) != 0);

            string responseText = ReadResponse(httpRequest, DefaultPath.Value);

            if (responseText == null)
            {
                return null;
            }

            JArray items = JArrayCaster.Cast(JObjectPropertyReader.GetValue(
                JObjectTextParser.Parse(responseText),
                StringTable2.Get(121212)
            ));

            if (items == null || JArrayCounter.GetCount(items) == 0)
            {
                return null;
            }

            // The element index comes from a flag, not a literal zero.
            JObject firstItem = JObjectParser.Parse(JArrayItemSelector.Get(items, FeatureFlags.Get(72072)));

            // DefaultPath.Value is kept as the id when the element or its id property is missing.
            string detailId = DefaultPath.Value;
            if (firstItem != null)
            {
                JToken idToken = JObjectPropertyReader.GetToken(firstItem, StringTable2.Get(111219));
                if (idToken != null)
                {
                    detailId = ServiceHolder077.Get(idToken);
                }
            }

            // Without a products property, the result receives the list held by
            // TaskItemListHolder.TaskItems.
            List<ProductAccess> products = TaskItemListHolder.TaskItems;
            if (firstItem != null)
            {
                JToken productsToken = JObjectPropertyReader.GetToken(firstItem, StringTable2.Get(274497));
                if (productsToken != null)
                {
                    // ToObject maps every entry of the JSON products array into ProductAccess
                    // through Newtonsoft's default conversion.
                    products = productsToken.ToObject<List<ProductAccess>>();
                }
            }

            UserProducts result = new UserProducts();

            DetailIdSetter.Set(result, detailId);
            DetailFieldsSetter.Set(result, products);
            return result;
        }

        /// <summary>
        /// Sends the value to a URL made of a prefix, the project id, a middle segment and the user
        /// id. The user id is also set as a header after the shared options have been applied. The
        /// response is discarded.
        /// </summary>
        public void Update(string projectId, string userId, string value)
        {
            string url = FourStringConcatenator.Combine(
                StringTable2.Get(279750),
                projectId,
                StringTable2.Get(279987),
                userId
            );

            string postData = JsonSerializer2.Serialize(new CompanyKey<string>(value), (Formatting)FeatureFlags.Get(72076));

            HttpWebRequest request = ApiClient4.CreateRequest(
                StringTable2.Get(227406),
                url,
                null,
                null,
                StringTable2.Get(113697),
                postData,
                FeatureFlags.Get(72080) != 0
            );

            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(72084) != 0);
            FormFieldWriter.Set(HttpWebRequestHeadersReader.Get(request), StringTable2.Get(279813), userId);

            ReadResponse(request, postData);
        }

        /// <summary>
        /// Uses the same query template as ListForKey but lets GetAllPages fetch every page as
        /// User2 objects.
        /// </summary>
        public List<User2> ListAll(string projectId)
        {
            string query = OneValueFormatter.Format(
                StringTable2.Get(279544),
                projectId
            );

            return GetAllPages<User2>(query, "", FeatureFlags.Get(72088) != 0);
        }
    }
}
