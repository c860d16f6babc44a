/*
 * Fetches listings from a remote API and turns them into dictionaries or typed lists. Every method
 * builds an HttpWebRequest through ApiClient4, applies the session read from this client with
 * ApplyRequestOptions, and reads the body with ReadResponse. ReadGroupedItems, GetProjectFiles and
 * GetProjectFolders repeat one paging loop: request at the current offset, read a paging block
 * from the JSON to decide whether to continue, advance the offset, then require a data block
 * before parsing the page and appending its records. GetFolders and GetHubProjects make a single
 * request and project the parsed records into a dictionary whose key and value selectors depend on
 * byName. Selector delegates are assigned to DelegateCache fields on first use and reused on later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Talnelia.Bim360.Forge;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        /// <summary>
        /// Gathers every page of items for projectId into sink.Items, keeps those passing
        /// IsItemIncluded, groups them by GetLeafName and publishes each item through sink.Publish.
        /// It then returns a dictionary built from the grouped items, keyed by GetLeafText with
        /// GetLeafLabel as the value. If any page lacks the data block, the method returns null
        /// instead.
        /// </summary>
        public Dictionary<string, string> ReadGroupedItems(string projectId)
        {
            // sink holds the accumulated items and the publish callback; OnAdded stays unset until
            // the grouping loop assigns it.
            var sink = new ForgeProjectSync.ItemSink
            {
                Items = ItemAttributeListFactory.Invoke()
            };
            // Both the starting offset and the step come from configured values. If the flag read
            // on the next line is zero, the loop never runs and the result is built from an empty
            // list.
            int offset = FeatureFlags.Get(70368);
            bool hasMore = FeatureFlags.Get(70372) != 0;
            // Declared outside the loop because the ref-based lookups write into them on every
            // pass.
            object jsonBlock = null;
            string pagingValue = null;
            while (hasMore)
            {
                // Each pass builds a fresh request carrying the current offset as a query value.
                HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), OneValueFormatter.Invoke(StringTable2.Get(265422), projectId), SingletonHolder0849.Invoke(string.Empty, OneValueFormatter.Invoke(StringTable2.Get(268552), offset)), null, null, null, FeatureFlags.Get(70376) != 0);
                HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70380) != 0);
                // The same body string is deserialised twice below, once for the paging block and
                // once for the data block.
                string responseText = ReadResponse(request, DefaultPath.Value);
                // Read the paging block into jsonBlock first; the loop condition below depends on the
                // value pulled out of it.
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(responseText), StringTable2.Get(268593), ref jsonBlock);
                DictionaryValueTryGetter.Invoke(JsonHelper.Deserialize<Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(jsonBlock)), StringTable2.Get(269162), ref pagingValue);
                // The loop only continues while the emptiness test on pagingValue matches the configured
                // flag, so the paging block decides when fetching stops.
                hasMore = (StringNullOrEmptyChecker.Invoke(pagingValue) ? 1 : 0) == FeatureFlags.Get(70384);
                // The offset grows by a fixed configured step, whatever number of items the page
                // actually returned.
                offset += FeatureFlags.Get(70388);
                // This reuses jsonBlock for the data block, which replaces the paging block read above. A
                // response without that block ends the whole call with null, and any items
                // gathered from earlier pages are dropped.
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(responseText), StringTable2.Get(121212), ref jsonBlock);
                if (jsonBlock == null)
                {
                    return null;
                }
                // Parsing happens only after the data block check passes, and each page's records
                // are appended to sink.Items in page order.
                var page = new ResponseItem();
                page.Load(responseText);
                ListRangeAppender.Invoke(sink.Items, ResponseItemReader.Invoke(page));
            }
            List<ItemAttribute> groupedItems = ItemAttributeListFactory.Invoke();
            // The filter runs before grouping, and ToList materialises the groups so the
            // enumerator walks a fixed list. GroupBy keeps groups in the order each name first
            // appears.
            var groups = EnumeratorProvider.Invoke(
                sink.Items.Where(ForgeProjectSync.DelegateCache.ItemPredicate ??= new Func<ItemAttribute, bool>(ForgeProjectSync.DelegateCache.Instance.IsItemIncluded)).GroupBy(ForgeProjectSync.DelegateCache.ItemNameSelector ??= new Func<ItemAttribute, string>(ForgeProjectSync.DelegateCache.Instance.GetLeafName)).ToList()
            );
            try
            {
                // The enumerator is stepped manually through ref helpers, and the finally block
                // disposes it even if a Publish callback throws.
                while (ListEnumeratorStepper.Invoke(ref groups))
                {
                    IGrouping<string, ItemAttribute> group = AttributeGroupEnumeratorCurrentReader.Invoke(ref groups);
                    // The group is materialised twice, once for the publish callback and once to
                    // append to groupedItems, so each callback sees its own list.
                    ListForEachRunner.Invoke(group.ToList<ItemAttribute>(), sink.OnAdded ??= new Action<ItemAttribute>(sink.Publish));
                    // groupedItems ends up ordered group by group, so items sharing a name sit
                    // together.
                    ListRangeAppender.Invoke(groupedItems, group.ToList<ItemAttribute>());
                }
            }
            finally
            {
                groups.Dispose();
            }
            // Only items for which HasLeafLabel holds are kept. ToDictionary throws if two kept
            // items produce the same GetLeafText key, or if a key is null.
            return groupedItems.Where(ForgeProjectSync.DelegateCache.ItemIsEnabled ??= new Func<ItemAttribute, bool>(ForgeProjectSync.DelegateCache.Instance.HasLeafLabel)).ToDictionary(ForgeProjectSync.DelegateCache.ItemLabelSelector ??= new Func<ItemAttribute, string>(ForgeProjectSync.DelegateCache.Instance.GetLeafText), ForgeProjectSync.DelegateCache.ItemTextSelector ??= new Func<ItemAttribute, string>(ForgeProjectSync.DelegateCache.Instance.GetLeafLabel));
        }
        /// <summary>
        /// Fetches one listing for a route formatted from scopeId and entityId. Without byName the
        /// result maps GetChildKey to GetChildType; with byName it maps GetChildName to
        /// GetChildCaption. Duplicate keys make ToDictionary throw.
        /// </summary>
        public Dictionary<string, string> GetFolders(string scopeId, string entityId, bool byName = false)
        {
            List<FolderRecord> folders = FolderRecordListFactory.Invoke();
            HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(269177), scopeId, entityId), null, null, null, null, FeatureFlags.Get(70392) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70396) != 0);
            string responseText = ReadResponse(request, DefaultPath.Value);
            // A null body is the only early exit; any other body goes straight to Load.
            if (responseText == null)
            {
                return null;
            }
            var listing = new FolderItem4();
            listing.Load(responseText);
            ListRangeAdder.AddRange(folders, FolderItemReader.Invoke(listing));
            if (byName)
            {
                return folders.ToDictionary(ForgeProjectSync.DelegateCache.ChildNameSelector ??= new Func<FolderRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetChildName), ForgeProjectSync.DelegateCache.ChildTypeSelector ??= new Func<FolderRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetChildCaption));
            }
            return folders.ToDictionary(ForgeProjectSync.DelegateCache.ChildValueSelector ??= new Func<FolderRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetChildKey), ForgeProjectSync.DelegateCache.ChildKeySelector ??= new Func<FolderRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetChildType));
        }
        /// <summary>
        /// Same single-request pattern as GetFolders, for project records. With byName the result
        /// maps GetTokenName to GetTokenValue; otherwise it maps GetTokenText to GetTokenType.
        /// Duplicate keys make ToDictionary throw.
        /// </summary>
        public Dictionary<string, string> GetHubProjects(string scopeId, string entityId, bool byName = false)
        {
            List<ProjectRecord> projects = ProjectListFactory.Invoke();
            HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(269270), scopeId, entityId), null, null, null, null, FeatureFlags.Get(70400) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70404) != 0);
            string responseText = ReadResponse(request, DefaultPath.Value);
            if (responseText == null)
            {
                return null;
            }
            var listing = new FileItem2();
            listing.Load(responseText);
            ListRangeAdder.AddRange(projects, FileItemReader.Invoke(listing));
            if (byName)
            {
                return projects.ToDictionary(ForgeProjectSync.DelegateCache.LeafNameSelector ??= new Func<ProjectRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetTokenName), ForgeProjectSync.DelegateCache.LeafTypeSelector ??= new Func<ProjectRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetTokenValue));
            }
            return projects.ToDictionary(ForgeProjectSync.DelegateCache.LeafValueSelector ??= new Func<ProjectRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetTokenText), ForgeProjectSync.DelegateCache.LeafKeySelector ??= new Func<ProjectRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetTokenType));
        }
        /// <summary>
        /// Pages through field definitions and appends each page's results to fields. entityId is
        /// normalised once before the loop and used only by the entity route. The total read from
        /// each page's paging block decides when to stop. Returns null if any page lacks the data
        /// block, so pages already read are lost.
        /// </summary>
        public List<FieldDefinition> GetProjectFiles(string projectId, string entityId, ProjectPlatform platform)
        {
            List<FieldDefinition> fields = FieldDefinitionListFactory.Invoke();
            int offset = FeatureFlags.Get(70408);
            bool hasMore = FeatureFlags.Get(70412) != 0;
            string normalizedEntityId = NormalizeValue(entityId);
            object jsonBlock = null;
            string total = null;
            while (hasMore)
            {
                string route;
                // The route is chosen on every pass but depends only on the arguments, so all
                // pages use the same route. The entity route is used when platform's integer value
                // equals the configured flag, and the project route otherwise.
                if ((int)platform == FeatureFlags.Get(70416))
                {
                    route = OneValueFormatter.Invoke(StringTable2.Get(269353), normalizedEntityId);
                }
                else
                {
                    route = OneValueFormatter.Invoke(StringTable2.Get(269480), projectId);
                }
                HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), route, OneValueFormatter.Invoke(StringTable2.Get(268552), offset), null, null, null, FeatureFlags.Get(70420) != 0);
                HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70424) != 0);
                string responseText = ReadResponse(request, DefaultPath.Value);
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(responseText), StringTable2.Get(268593), ref jsonBlock);
                DictionaryValueTryGetter.Invoke(JsonHelper.Deserialize<Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(jsonBlock)), StringTable2.Get(268614), ref total);
                // For example, with a start of 0, a step of 50 and a total of 120, requests go out
                // at offsets 0, 50 and 100. After the third the offset becomes 150 and the loop
                // ends. A null total converts to 0 and stops after the first page, while a
                // non-numeric total makes Convert.ToInt32 throw FormatException.
                offset += FeatureFlags.Get(70428);
                // The stop test runs after the increment and compares offset with the numeric value of
                // total, which comes from the paging block.
                hasMore = offset < Convert.ToInt32(total);
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(responseText), StringTable2.Get(121212), ref jsonBlock);
                if (jsonBlock == null)
                {
                    return null;
                }
                // FieldLoader parses the same body text that was checked above, and FieldReader's
                // results are appended in page order.
                var loader = new FieldLoader();
                loader.ParseJsonResponse(responseText);
                ListRangeAppender.Invoke(fields, FieldReader.Invoke(loader));
            }
            return fields;
        }
        /// <summary>
        /// Mirrors GetProjectFiles, with different routes, and collects attribute mappings instead
        /// of field definitions. It has the same null result when any page lacks the data block.
        /// </summary>
        public List<CustomAttributeMapping> GetProjectFolders(string projectId, string entityId, ProjectPlatform platform)
        {
            List<CustomAttributeMapping> mappings = MappingListFactory.Invoke();
            int offset = FeatureFlags.Get(70432);
            bool hasMore = FeatureFlags.Get(70436) != 0;
            string normalizedEntityId = NormalizeValue(entityId);
            object jsonBlock = null;
            string total = null;
            while (hasMore)
            {
                string route;
                // The route choice works the same way as in GetProjectFiles: the normalised
                // entityId when platform matches the configured flag, projectId otherwise.
                if ((int)platform == FeatureFlags.Get(70440))
                {
                    route = OneValueFormatter.Invoke(StringTable2.Get(269585), normalizedEntityId);
                }
                else
                {
                    route = OneValueFormatter.Invoke(StringTable2.Get(269706), projectId);
                }
                HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), route, OneValueFormatter.Invoke(StringTable2.Get(268552), offset), null, null, null, FeatureFlags.Get(70444) != 0);
                HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70448) != 0);
                string responseText = ReadResponse(request, DefaultPath.Value);
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(responseText), StringTable2.Get(268593), ref jsonBlock);
                DictionaryValueTryGetter.Invoke(JsonHelper.Deserialize<Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(jsonBlock)), StringTable2.Get(268614), ref total);
                offset += FeatureFlags.Get(70452);
                // The same offset-versus-total rule as in GetProjectFiles: fetching stops once offset
                // is no longer below the total.
                hasMore = offset < Convert.ToInt32(total);
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(responseText), StringTable2.Get(121212), ref jsonBlock);
                if (jsonBlock == null)
                {
                    return null;
                }
                // Each page's mappings are parsed from the same body text and added to mappings in
                // page order.
                var response = new AttributeMappingResponse();
                response.Load(responseText);
                ListRangeAdder.AddRange(mappings, MappingReader.Invoke(response));
            }
            return mappings;
        }
    }
}
