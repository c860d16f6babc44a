/*
 * Resolves a key to a name or id from the handler's current Forge data, choosing the source by the
 * value from HandlerConnectionTypeReader. GetString handles type zero itself by working through
 * the current folder, and hands every other type to ResolveString. ResolveString has four
 * flag-selected branches and a folder fallback, and each follows the same steps: short-circuit on
 * FlagChecker, load the current item through RefreshFolder when it is null, return that item's
 * value if its name matches the key, and otherwise search its children or build or look up a
 * replacement. FindEntries serves the RFI branch by filling the shared PendingChanges list and
 * turning it into ordered rule entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace App
{
    abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Returns a name for the key from whichever source HandlerConnectionTypeReader selects; zero takes the
        /// folder path below, any other value goes through ResolveString.
        /// </summary>
        public string GetString(string key, bool firstOption = false, bool secondOption = false)
            {
                // GetString tests against a literal zero, while ResolveString compares the same
                // reader against FeatureFlags values.
                if (HandlerConnectionTypeReader.Invoke((this)) == 0)
                {
                    var folder = CurrentForgeFolderReader.Invoke((this));
                    // Unlike ResolveString, this path never calls RefreshFolder, so a handler with
                    // no current folder yields an empty string.
                    if (folder == null)
                        return "";
                    try
                    {
                        // When SuffixMatcher accepts the current folder's id for the key, the
                        // folder is swapped for a fresh lookup under the project container id. A
                        // found folder whose FolderStateHolder reports true yields an empty
                        // string.
                        if (SuffixMatcher.Invoke(folder != null ? ForgeFolderIdReader.Invoke(folder) : null, key))
                        {
                            folder = IssueQueryBuilder.Invoke((this)).FindNode(ForgeProjectContainerIdReader.Access(AttachmentHandlerProjectReader.Invoke((this))), key);
                            if ((folder != null && FolderStateHolder.Invoke(folder)))
                                return "";
                        }
                        // The name is read for the swapped folder when the branch above ran,
                        // otherwise for the current folder.
                        var sourceName = IssueQueryBuilder.Invoke((this)).GetSourceName(AttachmentHandlerProjectReader.Invoke((this)), folder);
                        // The second argument to NormalizePath is a flag value cast to char.
                        return NormalizePath(sourceName, (char)FeatureFlags.Get(13740));
                    }
                    catch (System.Exception ex)
                    {
                        throw ExceptionUnwrapper.Unwrap(ex);
                    }
                }
                else
                {
                    // The project container id is passed as parentKey; both option flags are
                    // forwarded unchanged.
                    return ResolveString(key, ForgeProjectContainerIdReader.Access(AttachmentHandlerProjectReader.Invoke((this))), firstOption, secondOption);
                }
            }

        public string ResolveString(string key, string parentKey = null, bool firstOption = false, bool secondOption = false)
        {
            // The key serves as the extension for the child-matching predicates HasExtension,
            // HasFileExtension and HasDirectoryExtension in the branches below.
            var filter = new ExtensionFilter { Extension = key };
            try
            {
                // HandlerConnectionTypeReader is compared against flag values, so which source a given number
                // selects depends on FeatureFlags at run time.
                if ((int)HandlerConnectionTypeReader.Invoke((this)) == FeatureFlags.Get(13744))
                {
                    // A FlagChecker match returns a fixed table string before any cache is read or
                    // loaded.
                    if (FlagChecker.Invoke(key, ForgeProjectContainerIdReader.Access(AttachmentHandlerProjectReader.Invoke((this)))))
                        return StringTable2.Get(73479);
                    {
                        // PageCacheHolder is read again right after this, so the page comparison
                        // relies on RefreshFolder having filled it.
                        if (PageCacheHolder.Invoke((this)) == null)
                            RefreshFolder(key, FeatureFlags.Get(13748) != 0);
                    }
                    if (PathComparer.Invoke(FolderNode2NameReader.Access(PageCacheHolder.Invoke((this))), key, FeatureFlags.Get(13752) != 0))
                        return FolderNode2IdReader.Access(PageCacheHolder.Invoke((this)));
                    // On a name mismatch a page is built for the key and its id is returned; the
                    // cache is not searched further.
                    return FolderNode2IdReader.Access(BuildPage(key, FeatureFlags.Get(13756) != 0));
                }
                else if ((int)HandlerConnectionTypeReader.Invoke((this)) == FeatureFlags.Get(13760))
                {
                    if (FlagChecker.Invoke(key, ForgeProjectContainerIdReader.Access(AttachmentHandlerProjectReader.Invoke((this)))))
                        return StringTable2.Get(73492);
                    {
                        if (CurrentForgeRfiFolderReader.Invoke((this)) == null)
                            RefreshFolder(key, FeatureFlags.Get(13764) != 0);
                    }
                    if (PathComparer.Invoke(ConflictPolicyNameReader.Access(CurrentForgeRfiFolderReader.Invoke((this))), key, FeatureFlags.Get(13768) != 0))
                        return PolicyValueHolder.Access(CurrentForgeRfiFolderReader.Invoke((this)));
                    // The first child policy whose extension matches the key wins. If there is
                    // none, or the folder has no child list, FindEntries supplies the policy.
                    var policy = ConflictPolicyChildFoldersReader.Access(CurrentForgeRfiFolderReader.Invoke((this)))?.FirstOrDefault(filter.HasExtension);
                    // FindEntries can return null, and that result is handed straight to
                    // PolicyValueHolder.Access.
                    return (policy != null ? PolicyValueHolder.Invoke((policy)) : null) ?? PolicyValueHolder.Access(FindEntries(key));
                }
                else if ((int)HandlerConnectionTypeReader.Invoke((this)) == FeatureFlags.Get(13772))
                {
                    if (FlagChecker.Invoke(key, ForgeProjectContainerIdReader.Access(AttachmentHandlerProjectReader.Invoke((this)))))
                        return StringTable2.Get(73501);
                    {
                        if (CurrentForgeSubmittalFolderReader.Invoke((this)) == null)
                            RefreshFolder(key, FeatureFlags.Get(13776) != 0);
                    }
                    if (PathComparer.Invoke(GroupSourceHolder.Access(CurrentForgeSubmittalFolderReader.Invoke((this))), key, FeatureFlags.Get(13780) != 0))
                        return SubmittalFolderIdReader.Call(CurrentForgeSubmittalFolderReader.Invoke((this)));
                    // Same child-then-fallback order as the RFI branch, using CollectRecords when
                    // no group matches.
                    var group = GroupListHolder.Access(CurrentForgeSubmittalFolderReader.Invoke((this)))?.FirstOrDefault(filter.HasFileExtension);
                    return (group != null ? SubmittalFolderIdReader.Call((group)) : null) ?? SubmittalFolderIdReader.Call(CollectRecords(key));
                }
                else if ((int)HandlerConnectionTypeReader.Invoke((this)) == FeatureFlags.Get(13784))
                {
                    if (FlagChecker.Invoke(key, ForgeProjectContainerIdReader.Access(AttachmentHandlerProjectReader.Invoke((this)))))
                        return StringTable2.Get(73522);
                    {
                        if (CurrentForgeSheetsReader.Invoke((this)) == null)
                            RefreshFolder(key, FeatureFlags.Get(13788) != 0);
                    }
                    if (PathComparer.Invoke(ReportSourceHolder.Access(CurrentForgeSheetsReader.Invoke((this))), key, FeatureFlags.Get(13792) != 0))
                        return ReportValueHolder.Access(CurrentForgeSheetsReader.Invoke((this)));
                    // Sheets have no child search: a name mismatch goes directly to BuildReport.
                    return ReportValueHolder.Access(BuildReport(key));
                }
                {
                    // This fallback is reached for any connection type that none of the four flag
                    // values matched.
                    if (CurrentForgeFolderReader.Invoke((this)) == null)
                        RefreshFolder(key, FeatureFlags.Get(13796) != 0);
                }
                if (PathComparer.Invoke(ForgeFolderIdReader.Access(CurrentForgeFolderReader.Invoke((this))), key, FeatureFlags.Get(13800) != 0))
                    return NormalizeName(ForgeFolder2NameReader.Access(CurrentForgeFolderReader.Invoke((this))));
                // The folder's own hierarchy is searched first; a project-wide FindNode lookup
                // runs only when no child matches.
                var folder = (ForgeFolder2ProjectHierarchyReader.Access(CurrentForgeFolderReader.Invoke((this))))?.FirstOrDefault(filter.HasDirectoryExtension) ?? IssueQueryBuilder.Invoke((this)).FindNode(ForgeProjectContainerIdReader.Access(AttachmentHandlerProjectReader.Invoke((this))), key);
                return NormalizeName(ForgeFolder2NameReader.Access(folder));
            }
            catch (System.Exception ex)
            {
                throw ExceptionUnwrapper.Unwrap(ex);
            }
        }
        /// <summary>
        /// Loads items once while ListItemCountReader reports zero for the list, then orders them
        /// into rule entries.
        /// </summary>
        private ConflictPolicy FindEntries(string key)
        {
            // The evaluator carries this handler as its rule source and the key as its extension,
            // and backs the date filter, the ordering, the entry creation and the final match.
            var evaluator = new DateRuleEvaluator { Rules = this, Extension = key };
            // Items load only while the pending list reports zero items, so later calls reuse the
            // stored list. A load that returns nothing is attempted again on the next call.
            if (ListItemCountReader.Access(PendingChangesReader.Invoke((this))) == 0)
            {
                var itemFilter = new App.ItemFilter();
                // The filter's statuses, assignees and responses-only setting come from three
                // handler-held values.
                FilterStatusesSetter.Access(itemFilter, FilterSegmentHolder.Invoke((this)));
                ItemFilterAssigneesSetter.Access(itemFilter, FilterRangeHolder.Invoke((this)));
                ItemFilterResponsesOnlySetter.Access(itemFilter, FilterScopeHolder.Invoke((this)));
                // The loaded items replace PendingChanges, and the date filter below then narrows
                // that same shared list.
                PendingChangesSetter.Invoke((this), IssueQueryBuilder.Invoke((this)).LoadItems(AttachmentHandlerProjectReader.Invoke((this)), LoadOptionHolder.Invoke((this)), itemFilter));
                var cutoff = CutoffDateHolder.Invoke((this));
                // The date filter is applied only when NullablePresenceChecker accepts the cutoff; otherwise
                // every loaded item is kept.
                if (NullablePresenceChecker.Invoke(ref cutoff))
                    PendingChangesSetter.Invoke((this), (PendingChangesReader.Invoke((this))).Where(evaluator.IsWithinDateRange).ToList());
            }
            // Entries are sorted by rule order first, then by display name using the comparer from
            // OrdinalIgnoreCaseComparerReader.
            var entries = (PendingChangesReader.Invoke((this))).OrderBy(evaluator.GetRuleOrder).ThenBy(Selectors.Instance.ResolveDisplayName, (IComparer<string>)OrdinalIgnoreCaseComparerReader.Invoke()).ToList().Select(evaluator.CreateRuleEntry).ToList();
            // A FlagChecker match wraps every entry as a subfolder of a new root policy instead of
            // choosing one entry.
            if (FlagChecker.Invoke(key, ForgeProjectContainerIdReader.Access(AttachmentHandlerProjectReader.Invoke((this)))))
            {
                var root = new ConflictPolicy();
                ConflictPolicyNameSetter.Invoke(root, key);
                SubfolderSetter.Invoke(root, entries);
                // A second name setter applies the same table string that ResolveString returns
                // for this key case.
                ConflictPolicyNameSetter.Access(root, StringTable2.Get(73492));
                ConflictPolicyChildItemsSetter.Access(root, ObjectListFactory.Invoke());
                return root;
            }
            // A top-level entry with the rule extension is preferred; otherwise the first matching
            // parent item across all entries is used. The result is null when nothing matches.
            var dr = (entries).Where(evaluator.HasRuleExtension).FirstOrDefault() ?? (entries).SelectMany(Selectors.Instance.GetParentItems).FirstOrDefault(evaluator.HasRuleExtensionMatch);
            return dr;
        }
    }
}
