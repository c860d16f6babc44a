/*
 * Loads a project's issues and fills each one with linked attachment rows, location names and a
 * readable assignee name. LoadItems builds one pattern string from the filter's statuses and
 * assignees and fetches the issues through a captured delegate. It then narrows them for
 * responses-only filters and looks up user names once for the whole list. Each issue then gets its
 * rows from BuildFilterRows, which gathers attachments from relationship links and from keyed
 * folder entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    public sealed partial class DocumentClient3
    {
        public List<Issue5> LoadItems(ForgeProject project, bool includeDetails = false, ItemFilter filter = null)
        {
            // Shared by every loop pass as the lookup target, so it is only read right after a
            // successful lookup sets it.
            string assigneeName = null;
            // The capture object carries this client, the project and the joined pattern string
            // for the delegates that SafeInvoke runs later, so its fields must be set before those
            // calls.
            var locals = new DocumentClient3.FolderSourceCapture();
            locals.owner = this;
            locals.folder = project;

            var patterns = StringListFactory.Call();
            ForgeProjectContainerIdSetter.Invoke(locals.folder, StringNullOrEmptyChecker.Call(ForgeProjectContainerIdReader.Invoke(locals.folder))
                ? StringReplacer.Invoke(ForgeProjectContainerIdReader.Invoke(locals.folder), StringTable.Get(259704), "")
                : ForgeProjectContainerIdReader.Invoke(locals.folder));
            if (filter != null && ItemFilterStatusesReader.Call(filter) != null)
            {
                if (ItemFilterStatusesReader.Invoke(filter).Any())
                {
                    // Each status is wrapped by a cached static delegate, which is created on
                    // first use and then reused by later calls.
                    ListRangeAppender
                        .Invoke(patterns, ItemFilterStatusesReader.Invoke(filter).Select(DocumentClient3.DelegateCache.TextTransform ??= DocumentClient3.DelegateCache.Instance.WrapWithPrefix));
                }
            }
            if (filter != null && ItemFilterAssigneesReader.Call(filter) != null)
            {
                if (ItemFilterAssigneesReader.Invoke(filter).Any())
                {
                    // Assignee values go into the same pattern list as statuses, after them.
                    ListRangeAppender
                        .Invoke(patterns, ItemFilterAssigneesReader.Invoke(filter).Select(DocumentClient3.DelegateCache.TextNormalizer ??= DocumentClient3.DelegateCache.Instance.WrapWithSuffix));
                }
            }

            // With two statuses and one assignee, the three wrapped strings become one string
            // joined by the table separator. An empty or absent filter gives an empty string.
            locals.folderUrn = patterns.Any()
                ? StringSequenceJoiner.Call(StringTable.Get(79750), patterns) ?? ""
                : string.Empty;
            var issues = this.SafeInvoke(locals.LoadFolderItems);
            // A responses-only filter keeps only issues that pass HasSupportedExtension.
            if (filter != null && ItemFilterResponsesOnlyReader.Call(filter))
            {
                issues = issues.Where(DocumentClient3.DelegateCache.SupportedFileFilter ??= DocumentClient3.DelegateCache.Instance.HasSupportedExtension)
                    .ToList();
            }
            // An empty result is only logged; the method still goes on and returns the empty list.
            if (ListItemCountReader.Invoke(issues) == 0)
            {
                InfoLogger.Invoke(QueryBuilder2.Invoke(ClientAccessor.Call(this)), StringTable.Get(244256));
            }
            // The default lookup stays in place unless the user list loads and its count passes
            // the threshold. Any exception from listing is swallowed, so a failed lookup leaves
            // the defaults.
            System.Collections.Generic.Dictionary<string, string> userNames = LookupDefaults.Names;
            try
            {
                var users = ListObjects(ForgeProjectContainerIdReader.Invoke(locals.folder));
                if (users != null && UserCounter.Invoke(users) > ConstantTable.Get(68880))
                {
                    userNames = ToLookupDictionary(users);
                }
            }
            catch
            {
                // ignored
            }
            var enumerator = EnumeratorProvider.Call(issues);
            try
            {
                DocumentClient3.ItemEntry entry;
                while (ListEnumeratorStepper.Invoke(ref enumerator))
                {
                    // A fresh entry is made on each pass so that MatchesItem compares against that
                    // issue only.
                    entry = new DocumentClient3.ItemEntry();
                    entry.item = ListEnumeratorCurrentReader.Invoke(ref enumerator);
                    // Rows are rebuilt for every issue, which calls BuildFilterRows and its
                    // service requests once per issue.
                    IssueItemsSetter.Invoke(entry.item, BuildFilterRows(entry.item, locals.folder, includeDetails));
                    if (ListCountReader.Invoke(Issue5LbsIdsReader.Invoke(entry.item)) > ConstantTable.Get(68884))
                    {
                        IssueNamesSetter
                            .Invoke(entry.item, StringListFactory.Call());
                        // The folder loader delegate is cached on the capture object, but
                        // SafeInvoke still runs it for each issue that passes the id-count check.
                        var attributes = this.SafeInvoke(locals.sourceFactory ??= locals.LoadFolders);
                        ListRangeAppender
                            .Invoke(Issue5LocationsReader.Invoke(entry.item), attributes.Where(new Func<ItemAttribute, bool>(entry.MatchesItem)).Select(DocumentClient3.DelegateCache.NameSelector ??= DocumentClient3.DelegateCache.Instance.NameOf).ToList());
                    }
                    // A non-empty assignee that is found in userNames is replaced by the mapped
                    // name. Otherwise the stored value is kept.
                    Issue5AssignedToSetter.Invoke(entry.item, !StringNullOrEmptyChecker.Call(Issue5AssignedToReader.Invoke(entry.item)) && userNames != null && DictionaryValueTryGetter.Invoke(userNames, Issue5AssignedToReader.Invoke(entry.item), ref assigneeName)
                        ? assigneeName
                        : Issue5AssignedToReader
                            .Invoke(entry.item));
                }
            }
            finally
            {
                // Disposed in finally so the enumerator is released even when a row build throws.
                enumerator.Dispose();
            }
            return issues;
        }

        public List<CachedItem> BuildFilterRows(Issue5 issue, ForgeProject project, bool includeDetails = false)
        {
            var locals = new DocumentClient3.AttachmentListContext();
            locals.Service = this;
            locals.ProjectId = project;
            locals.FolderId = issue;
            // Relationship nodes are flattened, and only link nodes are kept. Their labels are
            // then resolved to storage items through FindItemByUrn.
            var relationships = this.SafeInvoke(locals.GetAttachmentItems);
            var linkedItems = relationships.SelectMany(DocumentClient3.DelegateCache.NodeExpander ??= DocumentClient3.DelegateCache.Instance.ExpandNodes)
                .Where(DocumentClient3.DelegateCache.LinkNodeFilter ??= DocumentClient3.DelegateCache.Instance.IsLinkNode)
                .Select(DocumentClient3.DelegateCache.LabelSelector ??= DocumentClient3.DelegateCache.Instance.LabelOf)
                .Select(new Func<string, StorageItem>(locals.FindItemByUrn))
                .ToList();
            locals.Attachments = CachedItemListFactory.Call();
            // The first batch of attachments comes from relationship links. Version-based ones are
            // appended after them.
            ListRangeAdder.AddRange(locals.Attachments, linkedItems.Select(new Func<StorageItem, CachedItem>(locals.CreateAttachment)).ToList());
            var folderEntries = this.SafeInvoke(locals.GetFolderItems);
            // Only folder entries that have a key are resolved through FindFolderItem.
            var versionItems = folderEntries.Where(DocumentClient3.DelegateCache.KeyedValueFilter ??= DocumentClient3.DelegateCache.Instance.HasKey)
                .Select(DocumentClient3.DelegateCache.KeyedValueSelector ??= DocumentClient3.DelegateCache.Instance.KeyOf)
                .ToList().Select(new Func<string, StorageItem>(locals.FindFolderItem))
                .ToList();
            if (folderEntries.Any())
            {
                ListRangeAdder.AddRange(
                    locals.Attachments,
                    versionItems.Where(new Func<StorageItem, bool>(locals.HasAttachment))
                        .ToList()
                        .Select(new Func<StorageItem, CachedItem>(locals.CreateAttachmentFromVersion))
                        .ToList());
            }

            if (FlagChecker.Invoke(Issue5StatusReader.Invoke(locals.FolderId), ((Talnelia.Bim360.Forge.HelperClasses.ForgeRFIStatuses)ConstantTable.Get(68888)).ToString()))
            {
                folderEntries.Where(DocumentClient3.DelegateCache.NumericValueFilter ??= DocumentClient3.DelegateCache.Instance.HasNumericValue)
                    .Select(DocumentClient3.DelegateCache.NumericValueSelector ??= DocumentClient3.DelegateCache.Instance.ValueOf)
                    .ToList();
            }
            // Only attachments that have matching children are returned, whichever of the two
            // sources they came from.
            return locals.Attachments.Where(DocumentClient3.DelegateCache.MatchingChildFilter ??= DocumentClient3.DelegateCache.Instance.HasMatchingChildren)
                .ToList();
        }
    }
}
