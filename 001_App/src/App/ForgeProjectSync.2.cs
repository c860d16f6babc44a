using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Talnelia.Bim360.Forge;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        public Dictionary<string, string> ReadGroupedItems(string projectId)
        {
            // The sink collects every page's items, and its Publish callback is handed to each
            // group further down.
            var a = new ForgeProjectSync.ItemSink
            {
                Items = SingletonHolder1003.Invoke()
            };
            int b = FeatureFlags.Get(70368);
            bool c = FeatureFlags.Get(70372) != 0;
            object l = null;
            string o = null;
            while (c)
            {
                string e = string.Empty;
                // Each pass builds a fresh request carrying the current offset b as a query value.
                HttpWebRequest f = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1199.Invoke(StringTable2.Get(265422), projectId), SingletonHolder0849.Invoke(e, InstanceHolder1199.Invoke(StringTable2.Get(268552), b)), null, null, null, FeatureFlags.Get(70376) != 0);
                HttpRequestExtensions.ApplyRequestOptions(f, SingletonHolder0135.Invoke(this), FeatureFlags.Get(70380) != 0);
                string i = ReadResponse(f, DefaultPath.Value);
                // Read the paging block into l first; the loop condition below depends on the
                // value pulled out of it.
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(i), StringTable2.Get(268593), ref l);
                StaticHolder001.Invoke(JsonHelper.Deserialize<Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(l)), StringTable2.Get(269162), ref o);
                // The loop only continues while the emptiness test on o matches the configured
                // flag, so the paging block decides when fetching stops.
                c = (InstanceHolder0527.Invoke(o) ? 1 : 0) == FeatureFlags.Get(70384);
                // Advance the offset before the data check, so the next request asks for the
                // following page.
                b += FeatureFlags.Get(70388);
                // This reuses l for the data block, which replaces the paging block read above. A
                // response without that block ends the whole call with null, and any items
                // gathered from earlier pages are dropped.
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(i), StringTable2.Get(121212), ref l);
                if (l == null)
                {
                    return null;
                }
                var r = new ResponseItem();
                r.Load(i);
                InstanceHolder0079.Invoke(a.Items, ResponseItemReader.Invoke(r));
            }
            List<ItemAttribute> s = SingletonHolder1003.Invoke();
            // Only items that pass IsItemIncluded are grouped, and they are grouped by leaf name.
            // The grouped list is walked by hand and must be disposed.
            var t = InstanceHolder0912.Invoke(
                a.Items.Where(ForgeProjectSync.DelegateCache.ItemPredicate ??= new Func<ItemAttribute, bool>(ForgeProjectSync.DelegateCache.Instance.IsItemIncluded)).GroupBy(ForgeProjectSync.DelegateCache.ItemNameSelector ??= new Func<ItemAttribute, string>(ForgeProjectSync.DelegateCache.Instance.GetLeafName)).ToList()
            );
            try
            {
                while (GroupEnumeratorMover.Invoke(ref t))
                {
                    IGrouping<string, ItemAttribute> x = InstanceHolder0148.Invoke(ref t);
                    // The group is materialised twice, once for the publish callback and once to
                    // append to s, so each callback sees its own list.
                    SingletonHolder11711.Invoke(x.ToList<ItemAttribute>(), a.OnAdded ??= new Action<ItemAttribute>(a.Publish));
                    InstanceHolder0079.Invoke(s, x.ToList<ItemAttribute>());
                }
            }
            finally
            {
                // Dispose the enumerator even when a callback throws partway through the groups.
                t.Dispose();
            }
            // ToDictionary throws if two enabled items share the same leaf text. Items without a
            // leaf label are filtered out first, so they never become keys.
            return s.Where(ForgeProjectSync.DelegateCache.ItemIsEnabled ??= new Func<ItemAttribute, bool>(ForgeProjectSync.DelegateCache.Instance.HasLeafLabel)).ToDictionary(ForgeProjectSync.DelegateCache.ItemLabelSelector ??= new Func<ItemAttribute, string>(ForgeProjectSync.DelegateCache.Instance.GetLeafText), ForgeProjectSync.DelegateCache.ItemTextSelector ??= new Func<ItemAttribute, string>(ForgeProjectSync.DelegateCache.Instance.GetLeafLabel));
        }
        /// <summary>
        /// Fetches a single response with no paging. If no response comes back it returns null
        /// instead of an empty map.
        /// </summary>
        public Dictionary<string, string> GetFolders(string scopeId, string entityId, bool byName = false)
        {
            List<FolderRecord> a = SharedHolder136.Invoke();
            HttpWebRequest b = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(269177), scopeId, entityId), null, null, null, null, FeatureFlags.Get(70392) != 0);
            HttpRequestExtensions.ApplyRequestOptions(b, SingletonHolder0135.Invoke(this), FeatureFlags.Get(70396) != 0);
            string c = ReadResponse(b, DefaultPath.Value);
            if (c == null)
            {
                return null;
            }
            var e = new FolderItem4();
            e.Load(c);
            FolderListAppender.Invoke(a, FolderItemReader.Invoke(e));
            // byName picks which pair of fields becomes the key and value. Keys in either mode
            // must be unique, or ToDictionary throws.
            if (byName)
            {
                return a.ToDictionary(ForgeProjectSync.DelegateCache.ChildNameSelector ??= new Func<FolderRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetChildName), ForgeProjectSync.DelegateCache.ChildTypeSelector ??= new Func<FolderRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetChildCaption));
            }
            return a.ToDictionary(ForgeProjectSync.DelegateCache.ChildValueSelector ??= new Func<FolderRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetChildKey), ForgeProjectSync.DelegateCache.ChildKeySelector ??= new Func<FolderRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetChildType));
        }
        /// <summary>
        /// This follows the same single-request pattern as GetFolders, applied to project records.
        /// </summary>
        public Dictionary<string, string> GetHubProjects(string scopeId, string entityId, bool byName = false)
        {
            List<ProjectRecord> a = ProjectListFactory.Invoke();
            HttpWebRequest b = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(269270), scopeId, entityId), null, null, null, null, FeatureFlags.Get(70400) != 0);
            HttpRequestExtensions.ApplyRequestOptions(b, SingletonHolder0135.Invoke(this), FeatureFlags.Get(70404) != 0);
            string c = ReadResponse(b, DefaultPath.Value);
            if (c == null)
            {
                return null;
            }
            var e = new FileItem2();
            e.Load(c);
            ProjectListAppender.Invoke(a, FileItemReader.Invoke(e));
            if (byName)
            {
                return a.ToDictionary(ForgeProjectSync.DelegateCache.LeafNameSelector ??= new Func<ProjectRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetTokenName), ForgeProjectSync.DelegateCache.LeafTypeSelector ??= new Func<ProjectRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetTokenValue));
            }
            return a.ToDictionary(ForgeProjectSync.DelegateCache.LeafValueSelector ??= new Func<ProjectRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetTokenText), ForgeProjectSync.DelegateCache.LeafKeySelector ??= new Func<ProjectRecord, string>(ForgeProjectSync.DelegateCache.Instance.GetTokenType));
        }
        /// <summary>
        /// Pages through field definitions by offset until the offset reaches the value read from
        /// the paging block.
        /// </summary>
        public List<FieldDefinition> GetProjectFiles(string projectId, string entityId, ProjectPlatform platform)
        {
            List<FieldDefinition> a = SingletonHolder0478.Invoke();
            int b = FeatureFlags.Get(70408);
            bool c = FeatureFlags.Get(70412) != 0;
            // Normalise the entity id once, outside the loop, because every page reuses it.
            string e = NormalizeValue(entityId);
            object o = null;
            string r = null;
            while (c)
            {
                string f;
                // The platform value decides which route template is used: one is built from the
                // normalised entity id, the other from projectId.
                if ((int)platform == FeatureFlags.Get(70416))
                {
                    f = InstanceHolder1199.Invoke(StringTable2.Get(269353), e);
                }
                else
                {
                    f = InstanceHolder1199.Invoke(StringTable2.Get(269480), projectId);
                }
                HttpWebRequest i = ApiClient4.CreateRequest(StringTable2.Get(218757), f, InstanceHolder1199.Invoke(StringTable2.Get(268552), b), null, null, null, FeatureFlags.Get(70420) != 0);
                HttpRequestExtensions.ApplyRequestOptions(i, SingletonHolder0135.Invoke(this), FeatureFlags.Get(70424) != 0);
                string l = ReadResponse(i, DefaultPath.Value);
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(l), StringTable2.Get(268593), ref o);
                StaticHolder001.Invoke(JsonHelper.Deserialize<Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(o)), StringTable2.Get(268614), ref r);
                b += FeatureFlags.Get(70428);
                // The stop test runs after the increment and compares b with the numeric value of
                // r, which comes from the paging block.
                c = b < Convert.ToInt32(r);
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(l), StringTable2.Get(121212), ref o);
                // A page missing its data block abandons every page already collected and returns
                // null.
                if (o == null)
                {
                    return null;
                }
                var s = new FieldLoader();
                s.ParseJsonResponse(l);
                SingletonHolder031.Invoke(a, FieldReader.Invoke(s));
            }
            return a;
        }
        /// <summary>
        /// This mirrors GetProjectFiles, but parses each page as custom attribute mappings.
        /// </summary>
        public List<CustomAttributeMapping> GetProjectFolders(string projectId, string entityId, ProjectPlatform platform)
        {
            List<CustomAttributeMapping> a = MappingListFactory.Invoke();
            int b = FeatureFlags.Get(70432);
            bool c = FeatureFlags.Get(70436) != 0;
            string e = NormalizeValue(entityId);
            object o = null;
            string r = null;
            while (c)
            {
                string f;
                if ((int)platform == FeatureFlags.Get(70440))
                {
                    f = InstanceHolder1199.Invoke(StringTable2.Get(269585), e);
                }
                else
                {
                    f = InstanceHolder1199.Invoke(StringTable2.Get(269706), projectId);
                }
                HttpWebRequest i = ApiClient4.CreateRequest(StringTable2.Get(218757), f, InstanceHolder1199.Invoke(StringTable2.Get(268552), b), null, null, null, FeatureFlags.Get(70444) != 0);
                HttpRequestExtensions.ApplyRequestOptions(i, SingletonHolder0135.Invoke(this), FeatureFlags.Get(70448) != 0);
                string l = ReadResponse(i, DefaultPath.Value);
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(l), StringTable2.Get(268593), ref o);
                StaticHolder001.Invoke(JsonHelper.Deserialize<Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(o)), StringTable2.Get(268614), ref r);
                b += FeatureFlags.Get(70452);
                // The same offset-versus-total rule as in GetProjectFiles: fetching stops once b
                // is no longer below the total.
                c = b < Convert.ToInt32(r);
                KeyLookup.Invoke(JsonHelper.Deserialize<Dictionary<string, object>>(l), StringTable2.Get(121212), ref o);
                if (o == null)
                {
                    return null;
                }
                var s = new AttributeMappingResponse();
                s.Load(l);
                MappingListAppender.Invoke(a, MappingReader.Invoke(s));
            }
            return a;
        }
    }
}
