/*
 * Each public method here packs its arguments, together with this client as Owner, into a small
 * closure object, then runs one of that object's methods through SafeInvoke and returns what it
 * gives back. The closure fields are set before the delegate is created, so the work behind
 * SafeInvoke sees them all. Because every call builds a fresh closure, calls share no state
 * through these objects, and only the Owner reference links them back to the client. IsTrustedHost
 * is the exception: it computes its answer directly from FeatureFlags and StringTable2 lookups.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using HtmlAgilityPack;

namespace App
{
    public sealed partial class DocumentClient3
    {
        public System.Collections.Generic.List<Document2> SearchEntries(ForgeProject project, string keyword = "", bool includeDeleted = false)
        {
            var searchClosure = new SearchClosure();
            searchClosure.Owner = this;
            searchClosure.ProjectRef = project;
            searchClosure.IncludeDeleted = includeDeleted;
            // ItemId is the caller's keyword unless FlagChecker.Matches reports a match between
            // the keyword and the project's container id, in which case a fixed string-table entry
            // is used instead. The default keyword "" still goes through this check.
            searchClosure.ItemId = !FlagChecker.Matches(keyword, ForgeProjectContainerIdReader.Invoke(searchClosure.ProjectRef)) ? keyword : StringTable2.Get(18627);
            // Runs ListVersions through SafeInvoke, so what the caller sees when the listing fails
            // depends on SafeInvoke.
            return this.SafeInvoke(new System.Func<System.Collections.Generic.List<Document2>>(searchClosure.ListVersions));
        }

        public System.Collections.Generic.List<Document2> LoadEntries(ForgeProject project, string itemName, string folderId = null)
        {
            var itemVersionsContext = new ItemVersionsContext();
            itemVersionsContext.Owner = this;
            itemVersionsContext.ProjectRef = project;
            itemVersionsContext.ItemName = itemName;
            // A null folderId is passed to the closure unchanged, because it is the parameter's
            // default.
            itemVersionsContext.FolderId = folderId;
            return this.SafeInvoke(new System.Func<System.Collections.Generic.List<Document2>>(itemVersionsContext.ListItemVersions));
        }

        public static string NormalizeKey(string key)
        {
            // Delegates wholly to TextCodec.NormalizeKey, so callers can normalize keys without a
            // client instance.
            return TextCodec.NormalizeKey(key);
        }

        public System.Collections.Generic.List<Document2> ListEntries(ForgeProject project)
        {
            var listClosure = new ListClosure();
            listClosure.Owner = this;
            listClosure.ProjectRef = project;
            return this.SafeInvoke(new System.Func<System.Collections.Generic.List<Document2>>(listClosure.ListProjectFolders));
        }

        public System.Collections.Generic.List<AuditedRecord> ListGroups(ForgeProject project)
        {
            var groupClosure = new GroupClosure();
            groupClosure.Owner = this;
            groupClosure.ProjectRef = project;
            return this.SafeInvoke(new System.Func<System.Collections.Generic.List<AuditedRecord>>(groupClosure.ListTopFolders));
        }

        public UrnReference FindOwner(Folder3 folder, string path)
        {
            var ownerClosure = new OwnerClosure();
            ownerClosure.RawPath = path;
            ownerClosure.Owner = this;
            ownerClosure.Resolver = folder;
            // The path and the Folder3 resolver are stored on the closure, and ResolvePath works
            // from those fields rather than from arguments.
            return this.SafeInvoke(new System.Func<UrnReference>(ownerClosure.ResolvePath));
        }

        public VersionRecord CreateRecord(string fieldName, System.Collections.Generic.List<FieldValue> filters, string fieldValue)
        {
            var queryContext = new QueryContext();
            queryContext.Owner = this;
            queryContext.Filters = filters;
            queryContext.FieldName = fieldName;
            queryContext.FieldValue = fieldValue;
            return this.SafeInvoke(new System.Func<VersionRecord>(queryContext.BuildQuery));
        }

        public DocumentSheet UpdateRecord(string parentId, string keyword, string filter, string sortField, string sortOrder)
        {
            var searchRequestContext = new SearchRequestContext();
            searchRequestContext.Owner = this;
            searchRequestContext.ParentId = parentId;
            searchRequestContext.Keyword = keyword;
            searchRequestContext.Filter = filter;
            searchRequestContext.SortField = sortField;
            searchRequestContext.SortOrder = sortOrder;
            return this.SafeInvoke(new System.Func<DocumentSheet>(searchRequestContext.BuildSearch));
        }

        public object ReadValue(string parentId, string key)
        {
            var readClosure = new ReadClosure();
            readClosure.Owner = this;
            readClosure.ParentId = parentId;
            readClosure.Key = key;
            return this.SafeInvoke(new System.Func<object>(readClosure.ReadValue));
        }

        public bool HasEntry(Document2 entry, string path, string parentId)
        {
            var hasEntryClosure = new HasEntryClosure();
            hasEntryClosure.Owner = this;
            hasEntryClosure.ParentId = parentId;
            hasEntryClosure.Entry = entry;
            hasEntryClosure.Path = path;
            // The bool that HasEntry returns is the result of the closure's SaveEntry method.
            return this.SafeInvoke(new System.Func<bool>(hasEntryClosure.SaveEntry));
        }

        public bool IsTrustedHost(string host, bool validate = true)
        {
            // With validate false, the host is not examined at all, and the answer comes from a
            // single flag value.
            if (!validate)
            {
                return FeatureFlags.Get(69032) != 0;
            }
            var normalizedHost = StringConverter.Invoke(PathPartsCombiner.Normalize(host));
            // The array length and the slot indexes below all come from FeatureFlags. The indexes
            // must fall inside that length, or the assignments throw.
            var knownHosts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(69036));
            knownHosts[FeatureFlags.Get(69040)] = StringTable2.Get(67837);
            knownHosts[FeatureFlags.Get(69044)] = StringTable2.Get(67826);
            knownHosts[FeatureFlags.Get(69048)] = StringTable2.Get(67846);
            // A host counts as a match if FlagChecker.Invoke accepts it against one table string
            // or if it equals any of the three listed entries. The two outcomes then return
            // different flag values, each converted to bool by comparing it with zero.
            if (FlagChecker.Invoke(normalizedHost, StringTable2.Get(57932)) || System.Linq.Enumerable.Contains<string>(knownHosts, normalizedHost))
            {
                return FeatureFlags.Get(69052) != 0;
            }
            return FeatureFlags.Get(69056) != 0;
        }

        private void ReadIntoResult(FileMetadata2 result, string key)
        {
            var dispatchClosure = new DispatchClosure();
            dispatchClosure.Key = key;
            dispatchClosure.Result = result;
            dispatchClosure.Owner = this;
            // The value SafeInvoke returns is discarded, so this call has an effect only through
            // what the closure does with the result object and key it holds.
            this.SafeInvoke(new System.Func<object>(dispatchClosure.ReadValue));
        }

        public SubmittalSettings GetSnapshot(string name)
        {
            var pathResolver = new PathResolver();
            pathResolver.Owner = this;
            pathResolver.Name = name;
            // The name is stored on a new PathResolver, and its Resolve method produces the
            // SubmittalSettings that is returned.
            return this.SafeInvoke(new System.Func<SubmittalSettings>(pathResolver.Resolve));
        }
    }
}
