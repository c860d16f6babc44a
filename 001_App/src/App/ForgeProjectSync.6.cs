/*
 * Turns a project key and access token into a filled ForgeImportData that is either pushed to the
 * platform (BuildPackage), returned for download (CreateManifest), or used only to read the issue
 * list (ReadEntries). Each path first resolves a location link with GetAuthToken, and its
 * container id drives most later fetches. The subtype loops, assignee merge and platform branches
 * run in the same order in the first two methods, and each later step receives the data object the
 * earlier steps have filled. Platform-specific steps are chosen by comparing the platform argument
 * with values held in FeatureFlags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        public (bool, IssueSummary) BuildPackage(string projectKey, string accessToken, List<Dictionary<string, string>> issueRows, Talnelia.Bim360.Forge.ProjectPlatform platform, Action progressCallback)
        {
            // Fresh data per call, so no state carries over between imports; the spreadsheet rows
            // are stored before any fetch.
            ForgeImportData data = new ForgeImportData();
            IssuesFromExcelSetter.Call(data, issueRows);
            ForgeImportDataContainerIdSetter.Call(data, GetAuthToken(projectKey, accessToken));
            ForgeImportDataForgeCustomAttributeDefinitionsSetter.Call(data, GetProjectFiles(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), accessToken, platform));
            ForgeImportDataIssueTypesSetter.Call(data, ListProjects(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), accessToken, platform));
            ForgeImportDataIssueSubTypesSetter.Call(data, StringMapFactory.Invoke());
            SubTypeMappingSetter.Call(data, StringMapFactory.Invoke());
            // For every issue type and each of its subtypes, two maps keyed by subtype id are
            // filled: one to the parent type's key and one to a display label. The label joins
            // type title, a separator string and subtype title, with an extra suffix only when the
            // type is not active.
            List<IssueType2>.Enumerator typeEnumerator = EnumeratorProvider.Call(ForgeImportDataIssueTypesReader.Call(data));
            try
            {
                while (ListEnumeratorStepper.Invoke(ref typeEnumerator))
                {
                    IssueType2 issueType = ListEnumeratorCurrentReader.Invoke(ref typeEnumerator);
                    List<IssueSubtype>.Enumerator subtypeEnumerator = EnumeratorProvider.Call(IssueType2SubtypesReader.Call(issueType));
                    try
                    {
                        while (ListEnumeratorStepper.Invoke(ref subtypeEnumerator))
                        {
                            IssueSubtype subtype = ListEnumeratorCurrentReader.Invoke(ref subtypeEnumerator);
                            DictionaryWriter2.Call(SubtypeParentMap.Call(data), IssueSubtypeIdReader.Call(subtype), IssueTypeKey.Call(issueType));
                            DictionaryWriter2.Call(IssueSubTypesReader.Call(data), IssueSubtypeIdReader.Call(subtype), FourStringConcatenator.Invoke(IssueType2TitleReader.Call(issueType), StringTable2.Get(33653), IssueSubtypeTitleReader.Call(subtype), IssueTypeActiveCheck.Call(issueType) ? "" : StringTable2.Get(270603)));
                        }
                    }
                    finally
                    {
                        subtypeEnumerator.Dispose();
                    }
                }
            }
            finally
            {
                typeEnumerator.Dispose();
            }

            // Root causes come from ListProjectProperties when the platform matches the configured
            // value and from GetProjectDetails otherwise.
            if (FeatureFlags.Get(70784) == (int)platform)
            {
                RootCausesSetter.Call(data, ListProjectProperties(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), accessToken, platform));
            }
            else
            {
                RootCausesSetter.Call(data, GetProjectDetails(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), accessToken, platform));
            }

            LocationsSetter.Call(data, ReadGroupedItems(ProjectKeyGetter.Call(ForgeImportDataContainerIdReader.Call(data))));
            string keyText = projectKey;
            // A one-character separator array is built, the key is split on it, and one configured
            // segment of the split is passed to GetFolders; if the key holds fewer segments than
            // that index, the lookup throws.
            char[] separators = CharArrayFactory.CreateArray(FeatureFlags.Get(70788));
            separators[FeatureFlags.Get(70792)] = (char)FeatureFlags.Get(70796);
            Dictionary<string, string> folders = GetFolders(StringSplitter.Call(keyText, separators)[FeatureFlags.Get(70800)], accessToken, FeatureFlags.Get(70804) != 0);
            ForgeImportDataProjectUsersSetter.Call(data, GetItemMap(accessToken, FeatureFlags.Get(70808) != 0));
            // Union drops only pairs equal in both key and value, so the same key with two
            // different values survives it, and ToDictionary then throws ArgumentException on the
            // duplicate key.
            ForgeImportDataAssigneesSetter.Call(data, ProjectUsersOrEmptyReader.Call(data).Union(folders).ToDictionary(ForgeProjectSync.DelegateCache.PairTextSelector ?? (ForgeProjectSync.DelegateCache.PairTextSelector = new Func<KeyValuePair<string, string>, string>(ForgeProjectSync.DelegateCache.Instance.GetPairLabel)), ForgeProjectSync.DelegateCache.PairLabelSelector ?? (ForgeProjectSync.DelegateCache.PairLabelSelector = new Func<KeyValuePair<string, string>, string>(ForgeProjectSync.DelegateCache.Instance.GetPairText))));
            // BuildSettings runs only after types, subtypes, root causes, locations and assignees
            // are in place, so it receives data with all of them set.
            ForgeImportDataPropertyMappingsSetter.Call(data, BuildSettings(data, platform));
            ForgeImportDataForgeCustomAttributeMappingsSetter.Call(data, GetProjectFolders(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), accessToken, platform));
            // LoadSheets returns the converted issues plus two message lists; info messages go to
            // WarningLogger and warnings to ObjectWarningLogger.
            List<Issue2> entries = LoadSheets(data, platform, out List<string> infos, out List<string> warnings);
            foreach (string message in infos)
            {
                // The logger is fetched again for each message, and a message is silently dropped
                // when the session has no logger.
                WelvaVia.Logging.Logger logger = QueryBuilder2.Call(ForgeClientSessionReader.Invoke(this));
                if (logger != null)
                {
                    WarningLogger.Invoke(logger, message);
                }
            }
            foreach (string message in warnings)
            {
                WelvaVia.Logging.Logger logger = QueryBuilder2.Call(ForgeClientSessionReader.Invoke(this));
                if (logger != null)
                {
                    ObjectWarningLogger.Invoke(logger, message);
                }
            }
            // Entries are stored before the sync call, which receives the count of the formatted
            // issue list as its total for progress.
            EntryWriter.Call(data, entries);
            if (FeatureFlags.Get(70812) == (int)platform)
            {
                // SyncPages is used for the matching platform and SyncItems otherwise; either
                // result becomes the method's return value.
                return SyncPages(data, accessToken, platform, progressCallback, Issue2ListCounter.Call(FormattedIssuesReader.Call(data)));
            }
            return SyncItems(data, accessToken, platform, progressCallback, Issue2ListCounter.Call(FormattedIssuesReader.Call(data)));
        }
        /// <summary>
        /// Builds the same kind of data as BuildPackage but returns it instead of syncing, with
        /// issues fetched from the platform rather than read from spreadsheet rows.
        /// </summary>
        public ForgeImportData CreateManifest(string projectKey, string accessToken, Dictionary<string, string> filters, Talnelia.Bim360.Forge.ProjectPlatform platform)
        {
            ForgeImportData data = new ForgeImportData();
            ForgeImportDataContainerIdSetter.Call(data, GetAuthToken(projectKey, accessToken));
            ForgeImportDataProjectPlatformSetter.Call(data, platform);
            ForgeImportDataForgeCustomAttributeDefinitionsSetter.Call(data, GetProjectFiles(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), accessToken, platform));
            ForgeImportDataIssueTypesSetter.Call(data, ListProjects(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), accessToken, platform));
            ForgeImportDataIssueSubTypesSetter.Call(data, StringMapFactory.Invoke());
            // Here each type gets a two-slot range over the subtype label map instead of a
            // subtype-to-parent map.
            SubtypeRangeSetter.Call(data, SubtypeRangeMapFactory.Invoke());
            List<IssueType2>.Enumerator typeEnumerator = EnumeratorProvider.Call(ForgeImportDataIssueTypesReader.Call(data));
            try
            {
                while (ListEnumeratorStepper.Invoke(ref typeEnumerator))
                {
                    IssueType2 issueType = ListEnumeratorCurrentReader.Invoke(ref typeEnumerator);
                    int[] range = IntArrayFactory.CreateArray(FeatureFlags.Get(70816));
                    // The first slot is the label count before this type's subtypes are added, the
                    // second the count after them minus a configured offset; for example with 5
                    // labels already present and 3 subtypes added, the slots become 5 and 8 minus
                    // that offset.
                    range[FeatureFlags.Get(70820)] = DictionaryEntryCounter.Call(IssueSubTypesReader.Call(data));
                    List<IssueSubtype>.Enumerator subtypeEnumerator = EnumeratorProvider.Call(IssueType2SubtypesReader.Call(issueType));
                    try
                    {
                        while (ListEnumeratorStepper.Invoke(ref subtypeEnumerator))
                        {
                            IssueSubtype subtype = ListEnumeratorCurrentReader.Invoke(ref subtypeEnumerator);
                            DictionaryWriter2.Call(IssueSubTypesReader.Call(data), IssueSubtypeIdReader.Call(subtype), FourStringConcatenator.Invoke(IssueType2TitleReader.Call(issueType), StringTable2.Get(33653), IssueSubtypeTitleReader.Call(subtype), IssueTypeActiveCheck.Call(issueType) ? "" : StringTable2.Get(270603)));
                        }
                    }
                    finally
                    {
                        subtypeEnumerator.Dispose();
                    }
                    range[FeatureFlags.Get(70824)] = DictionaryEntryCounter.Call(IssueSubTypesReader.Call(data)) - FeatureFlags.Get(70828);
                    RangeMapAdder.Call(ForgeImportDataSubTypeRangeMappingReader.Call(data), IssueTypeKey.Call(issueType), range);
                }
            }
            finally
            {
                typeEnumerator.Dispose();
            }
            LocationsSetter.Call(data, ReadGroupedItems(ProjectKeyGetter.Call(ForgeImportDataContainerIdReader.Call(data))));
            string keyText = projectKey;
            char[] separators = CharArrayFactory.CreateArray(FeatureFlags.Get(70832));
            separators[FeatureFlags.Get(70836)] = (char)FeatureFlags.Get(70840);
            Dictionary<string, string> folders = GetFolders(StringSplitter.Call(keyText, separators)[FeatureFlags.Get(70844)], accessToken, FeatureFlags.Get(70848) != 0);
            ForgeImportDataProjectUsersSetter.Call(data, GetItemMap(accessToken, FeatureFlags.Get(70852) != 0));
            ForgeImportDataAssigneesSetter.Call(data, ProjectUsersOrEmptyReader.Call(data).Union(folders).ToDictionary(ForgeProjectSync.DelegateCache.PairNameSelector ?? (ForgeProjectSync.DelegateCache.PairNameSelector = new Func<KeyValuePair<string, string>, string>(ForgeProjectSync.DelegateCache.Instance.GetPairName)), ForgeProjectSync.DelegateCache.PairCaptionSelector ?? (ForgeProjectSync.DelegateCache.PairCaptionSelector = new Func<KeyValuePair<string, string>, string>(ForgeProjectSync.DelegateCache.Instance.GetPairCaption))));
            // Platform picks both root causes and issue source: a filtered fetch by access token,
            // or a fetch by container id.
            if (FeatureFlags.Get(70856) == (int)platform)
            {
                RootCausesSetter.Call(data, ListProjectProperties(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), accessToken, platform));
                EntryWriter.Call(data, FetchFilteredItems(accessToken, filters));
            }
            else
            {
                RootCausesSetter.Call(data, GetProjectDetails(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), accessToken, platform));
                EntryWriter.Call(data, FetchItems(IssueLocationLinkIssueContainerIdReader.Call(ForgeImportDataContainerIdReader.Call(data)), filters));
            }
            // Unlike BuildPackage, settings are built after the entries are stored, so
            // BuildSettings receives data that already holds them.
            ForgeImportDataPropertyMappingsSetter.Call(data, BuildSettings(data, platform));
            // The extracted per-issue property maps become the download list on the returned data.
            List<Dictionary<string, FieldOption2>> properties = ExtractProperties(data, platform);
            IssuesListForDownloadSetter.Call(data, properties);
            return data;
        }
        public List<Issue2> ReadEntries(string projectKey, string accessToken, Dictionary<string, string> filters, Talnelia.Bim360.Forge.ProjectPlatform platform)
        {
            // The empty list is replaced in both branches; it only fixes the declared type.
            List<Issue2> entries = Issue2ListFactory.Invoke();
            // The link is resolved first in every case, though only the non-matching platform
            // branch uses its container id.
            IssueLocationLink link = GetAuthToken(projectKey, accessToken);
            if (FeatureFlags.Get(70860) == (int)platform)
            {
                entries = FetchFilteredItems(accessToken, filters);
            }
            else
            {
                entries = FetchItems(IssueLocationLinkIssueContainerIdReader.Call(link), filters);
            }
            return entries;
        }
    }
}
