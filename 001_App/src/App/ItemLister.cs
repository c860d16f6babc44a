/*
 * Retrieves a list of items from a paged endpoint by posting a JSON query and following cursors
 * page by page. FetchPages builds one QueryOptions object holding the filter, include list, limit
 * and sort, and sends it with every request, changing only cursorState between pages. Each
 * response is deserialized into PagedResult<T>, its results are appended to one list, and the next
 * cursor is taken from its pagination links. FetchItems formats a URL from a resource id and
 * delegates to FetchPages with FileMetadata4 as the item type.
 */
using System.Collections.Generic;
using System.Linq;

namespace App {
    internal sealed class ItemLister : ForgeClientBase {
        public ItemLister(ForgeSession session) : base(session) { }

        /// <summary>
        /// Collects the results of every page into one list in arrival order, or only those of the
        /// first page when firstPageOnly is true.
        /// </summary>
        public System.Collections.Generic.List<T> FetchPages<T>(string url, System.Collections.Generic.List<global::Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes> mediaTypes = null, bool firstPageOnly = false) {
            ItemLister.QueryOptions query = new ItemLister.QueryOptions();
            // The first request starts from DefaultPath.Value, the same value that later stands in
            // when a response yields no cursor.
            query.cursorState = DefaultPath.Value;
            ItemLister.ItemFilter filter = new ItemLister.ItemFilter();
            System.Collections.Generic.List<string> list;
            // Only a null argument falls back to the four defaults below. An empty list stays
            // empty, so the filter is sent with no media types.
            if (mediaTypes == null) {
                list = null;
            } else {
                // Each enum value is sent by its ToString name.
                list = mediaTypes.Select<global::Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes, string>(mediaType => mediaType.ToString()).ToList<string>();
            }
            if (list == null) {
                // The default values come from FeatureFlags and are cast to MediaTypes, so the
                // JSON carries their enum names rather than the numbers.
                list = StringListFactory.Wrap();
                list.Add(((global::Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes)FeatureFlags.Get(71452)).ToString());
                list.Add(((global::Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes)FeatureFlags.Get(71456)).ToString());
                list.Add(((global::Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes)FeatureFlags.Get(71460)).ToString());
                list.Add(((global::Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes)FeatureFlags.Get(71464)).ToString());
            }
            filter.mediaType = list;
            query.filter = filter;
            System.Collections.Generic.List<string> include = StringListFactory.Wrap();
            include.Add(StringTable2.Get(274146));
            query.include = include;
            query.limit = FeatureFlags.Get(71468);
            System.Collections.Generic.List<string> sort = StringListFactory.Wrap();
            sort.Add(StringTable2.Get(258507));
            sort.Add(StringTable2.Get(274167));
            query.sort = sort;
            System.Collections.Generic.List<T> results = new System.Collections.Generic.List<T>();
            // Each page gets its own HttpWebRequest because a .NET HttpWebRequest instance can be
            // sent only once.
            System.Net.HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), url, null, null, StringTable2.Get(113697), null, FeatureFlags.Get(71472) != 0);
            HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71476) != 0);
            Newtonsoft.Json.JsonSerializerSettings settings = SerializerSettingsFactory.Wrap();
            // The null handling chosen here decides whether unset members such as filter.createdBy
            // appear in the JSON as nulls or are left out.
            settings.NullValueHandling = (Newtonsoft.Json.NullValueHandling)FeatureFlags.Get(71480);
            string requestJson = Newtonsoft.Json.JsonConvert.SerializeObject(query, settings);
            // ReadResponse receives the serialized query together with the request and returns the
            // body text that is deserialized here.
            PagedResult<T> page = Newtonsoft.Json.JsonConvert.DeserializeObject<PagedResult<T>>(this.ReadResponse(httpWebRequest, requestJson));
            Pagination pagination = MeadowCanyon.Invoke(page.Pagination);
            string nextCursor;
            // Any null along the chain of pagination, links and next link leaves nextCursor null.
            // The check after the chain then replaces it with DefaultPath.Value.
            if (pagination == null) {
                nextCursor = null;
            } else {
                CursorInfo links = LinkExtractor.Wrap(pagination);
                if (links == null) {
                    nextCursor = null;
                } else {
                    string nextLink = CursorInfoNextReader.Wrap(links);
                    if (nextLink == null) {
                        nextCursor = null;
                    } else {
                        nextCursor = ServiceHolder077.Invoke(nextLink);
                    }
                }
            }
            if (nextCursor == null) {
                nextCursor = DefaultPath.Value;
            }
            string cursor = nextCursor;
            // The first page's results are added before the firstPageOnly check, so a single-page
            // call still returns them.
            results.AddRange(page.Results);
            if (firstPageOnly) {
                return results;
            }
            // Repeats the first-page steps with the cursor from the previous response. It stops
            // only once a cursor comes out null.
            while (cursor != null) {
                System.Net.HttpWebRequest nextRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), url, null, null, StringTable2.Get(113697), null, FeatureFlags.Get(71484) != 0);
                HttpRequestExtensions.ApplyRequestOptions(nextRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71488) != 0);
                // Only cursorState changes between pages. Filter, include, limit and sort are
                // serialized unchanged on every request.
                query.cursorState = cursor;
                Newtonsoft.Json.JsonSerializerSettings nextSettings = SerializerSettingsFactory.Wrap();
                nextSettings.NullValueHandling = (Newtonsoft.Json.NullValueHandling)FeatureFlags.Get(71492);
                string nextRequestJson = Newtonsoft.Json.JsonConvert.SerializeObject(query, nextSettings);
                PagedResult<T> nextPage = Newtonsoft.Json.JsonConvert.DeserializeObject<PagedResult<T>>(this.ReadResponse(nextRequest, nextRequestJson));
                Pagination nextPagination = MeadowCanyon.Invoke(nextPage.Pagination);
                string followingCursor;
                if (nextPagination == null) {
                    followingCursor = null;
                } else {
                    CursorInfo nextLinks = LinkExtractor.Wrap(nextPagination);
                    if (nextLinks == null) {
                        followingCursor = null;
                    } else {
                        string followingLink = CursorInfoNextReader.Wrap(nextLinks);
                        if (followingLink == null) {
                            followingCursor = null;
                        } else {
                            followingCursor = ServiceHolder077.Invoke(followingLink);
                        }
                    }
                }
                if (followingCursor == null) {
                    followingCursor = DefaultPath.Value;
                }
                // The cursor taken from this page drives the next loop test, and this page's
                // results are appended afterwards.
                cursor = followingCursor;
                results.AddRange(nextPage.Results);
            }
            return results;
        }

        public System.Collections.Generic.List<FileMetadata4> FetchItems(string resourceId, System.Collections.Generic.List<global::Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes> mediaTypes = null, bool firstPageOnly = false) {
            // The URL is built by placing resourceId into a format string taken from StringTable2.
            string url = OneValueFormatter.Wrap(StringTable2.Get(274174), resourceId);
            // ToList copies the list that FetchPages returns into a new List<FileMetadata4>.
            return this.FetchPages<FileMetadata4>(url, mediaTypes, firstPageOnly).ToList<FileMetadata4>();
        }

        /// <summary>
        /// Filter body of the query. Its lowercase property names are the member names the
        /// serializer works from when it writes the JSON. FetchPages sets only mediaType, so
        /// createdBy stays null.
        /// </summary>
        private sealed class ItemFilter {
            public System.Collections.Generic.List<string> createdBy {
                get {
                    return this.createdByValue;
                }
                set {
                    this.createdByValue = value;
                }
            }

            public System.Collections.Generic.List<string> mediaType {
                get {
                    return this.mediaTypeValue;
                }
                set {
                    this.mediaTypeValue = value;
                }
            }

            private System.Collections.Generic.List<string> createdByValue;

            private System.Collections.Generic.List<string> mediaTypeValue;
        }

        /// <summary>
        /// Request body sent on every page. FetchPages creates a single instance and updates only
        /// cursorState as paging advances.
        /// </summary>
        private sealed class QueryOptions {
            public string cursorState {
                get {
                    return this.cursorStateValue;
                }
                set {
                    this.cursorStateValue = value;
                }
            }

            public ItemLister.ItemFilter filter {
                get {
                    return this.filterValue;
                }
                set {
                    this.filterValue = value;
                }
            }

            public System.Collections.Generic.List<string> include {
                get {
                    return this.includeValue;
                }
                set {
                    this.includeValue = value;
                }
            }

            /// <summary>
            /// Comes from FeatureFlags and is the same on every page request.
            /// </summary>
            public int limit {
                get {
                    return this.limitValue;
                }
                set {
                    this.limitValue = value;
                }
            }

            public System.Collections.Generic.List<string> sort {
                get {
                    return this.sortValue;
                }
                set {
                    this.sortValue = value;
                }
            }

            private string cursorStateValue;

            private ItemLister.ItemFilter filterValue;

            private System.Collections.Generic.List<string> includeValue;

            private int limitValue;

            private System.Collections.Generic.List<string> sortValue;
        }
    }
}
