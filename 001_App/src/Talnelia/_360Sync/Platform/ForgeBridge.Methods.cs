using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using App;
using Talnelia.Bim360.Forge;
using Talnelia._360Sync.WindowsSync.DataSources;

namespace Talnelia._360Sync.Platform
{
    public partial class ForgeBridge
    {
        /// <summary>
        /// Separate caches keyed by connection id: integration connections and account connections
        /// never share a client.
        /// </summary>
        private readonly Dictionary<string, DocumentClient3> integrationConnectionCache = new Dictionary<string, DocumentClient3>();
        private readonly Dictionary<string, DocumentClient3> accountConnectionCache = new Dictionary<string, DocumentClient3>();

        /// <summary>
        /// Opens a client for the settings and keeps it under the connection id: an account (team)
        /// connection signs a user in, an integration connection uses the app credentials.
        /// </summary>
        public UpsertConnectionResult UpsertConnection(UpsertConnectionInput input)
        {
            IIntegrationProvider source = input.IsTeam ? (IIntegrationProvider)new Bim360UserSource(input.Settings) : new Bim360ForgeSource(input.Settings);
            return BridgeUtil.UpsertConnection(input.IsTeam ? accountConnectionCache : integrationConnectionCache, input.Settings.ConnectionId, source.InitializeIntegrationConnection());
        }

        /// <summary>
        /// Drops the cached client and opens a new one.
        /// </summary>
        public UpsertConnectionResult ResetConnection(UpsertConnectionInput input)
        {
            (input.IsTeam ? accountConnectionCache : integrationConnectionCache).Remove(input.Settings.ConnectionId);
            return UpsertConnection(input);
        }

        public object GetHubs(GetHubsInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetHubsScope { Input = input }.ListHubs);

        public object GetProjects(GetProjectsInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetProjectsScope { Input = input }.ListProjects);

        public object GetSubItems(GetSubItemsInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetSubItemsScope { Input = input, Bridge = this }.Execute);

        public object GetSheetCollections(GetSheetCollectionsInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetSheetCollectionsScope { Input = input }.Execute);

        /// <summary>
        /// Creates the folder under the parent unless a folder with that name is already there,
        /// and returns the folder's id either way.
        /// </summary>
        public object CreateFolder(CreateFolderInput input)
        {
            var scope = new CreateFolderScope { Input = input };
            return RunWithConnection(input.Settings, input.IsTeam, client =>
            {
                ForgeFolder2 existing = client.FindChildren(input.ProjectId, input.ParentFolderId)?.FirstOrDefault(scope.MatchPredicate ?? (scope.MatchPredicate = scope.IsMatch));
                string id = existing?.Id ?? new ForgeProjectClient2(client.ForgeConnectionData).CreateFolder(input.ProjectId, input.Name, input.ParentFolderId).Id;
                return new Result<bool, string>(true, id);
            });
        }

        public object CreateProject(CreateProjectInput input) => RunWithConnection(input.Settings, input.IsTeam, new CreateProjectScope { Input = input }.Execute);

        public object GetProjectTemplates(GetProjectTemplatesInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetProjectTemplatesScope { Input = input }.Execute);

        public object GetItemName(GetItemNameInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetItemNameScope { Input = input }.Execute);

        public object GetForgeFolderAttributes(GetForgeFolderAttributesInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetForgeFolderAttributesScope { Input = input }.Execute);

        public object GetForgeIssueManagementFilters(GetIssuesConfig input) => RunWithConnection(input.Settings, input.IsTeam, new GetIssueManagementFiltersScope { IssuesConfig = input }.BuildIssuesPayload);

        public object GetRFIs(GetRFIsInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetRFIsScope { RfiInput = input }.BuildRfiResult);

        public object GetRFIStatuses(GetRFIsInput input) => RunWithConnection(input.Settings, input.IsTeam, DelegateCache.Instance.BuildPageList);

        public object GetSubmittalStatuses(GetSubmittalStatusesInput input) => RunWithConnection(input.Settings, input.IsTeam, DelegateCache.Instance.BuildPageListAlternate);

        public object GetSubmittalResponses(GetSubmittalResponsesInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetSubmittalResponsesScope { Input = input }.BuildSubmittalResponses);

        public object GetRFIAssignees(GetRFIsInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetRFIAssigneesScope { Input = input }.BuildRfis);

        public object GetVersionSets(GetVersionSetsInput input) => RunWithConnection(input.Settings, input.IsTeam, new GetVersionSetsScope { Input = input }.BuildVersionSets);

        public object CreateVersionSet(CreateVersionSetInput input) => RunWithConnection(input.Settings, input.IsTeam, new CreateVersionSetScope { Input = input }.GetOrCreateVersionSet);

        public object CheckUserSubmittalPermission(UserPermissionCheck input) => RunWithConnection(input.Settings, input.IsTeam, new CheckSubmittalPermissionScope { Input = input }.CheckCreateAccess);

        /// <summary>
        /// The folder id followed by the display names of its ancestors, nearest first, walking up
        /// until a folder has no parent or no name. A failed lookup ends the walk and keeps what
        /// was gathered; null when no folder id is given or the first lookup fails.
        /// </summary>
        private List<string> CollectPagedValues(DocumentClient3 client, ForgeProject project, string folderId)
        {
            if (folderId == null)
            {
                return null;
            }
            try
            {
                ForgeFolder2 folder = client.FindNode(project.Id, folderId);
                var names = new List<string> { folderId };
                while (folder?.ParentId != null && !string.IsNullOrEmpty(folder.Name))
                {
                    try
                    {
                        folder = client.FindNode(project.Id, folder.ParentId);
                        if (folder == null)
                        {
                            break;
                        }
                        names.Add(folder.DisplayName);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
                return names;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The label a hub is listed under.
        /// </summary>
        private static string GetFolderAttributeText(ForgeItem item) => item.Name;

        internal sealed partial class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            public static Func<ForgeItem, string> ItemNameSelector;
            public static Func<ForgeItem, string> ItemLabelSelector;
            public static Func<ForgeItem, string> ItemKeySelector;
            public static Func<IGrouping<string, ForgeItem>, bool> GroupHasMultipleItems;
            public static Func<IGrouping<string, ForgeItem>, string> GroupKeySelector;
            public static Func<KeyValuePair<string, ForgeItem>, Pair<string, string>> ItemPairSelector;
            public static Func<ForgeProject, string> ProjectNameSelector;
            public static Func<ForgeProject, PlatformItem<string, string, ProjectPlatform>> ProjectPlatformSelector;
            public static Func<Exception, bool> IsRetryableException;
            public static Func<Exception, bool> IsTransientException;
            public static Func<StorageItem, bool> IsRecordValid;
            public static Func<StorageItem, FolderItem2<string, string, bool>> RecordFlagSelector;
            public static Func<Issue5, NameEntry<string>> ItemCollectionSelector;
            public static Func<KeyValuePair<string, string>, Pair<string, string>> PairFifthEntry;
            public static Func<KeyValuePair<string, string>, Pair<string, string>> PairMapperAlternate;
            public static Func<KeyValuePair<string, string>, string> PairFirstKeyText;
            public static Func<KeyValuePair<string, string>, Pair<string, string>> PairFirstKeyEntry;
            public static Func<KeyValuePair<string, string>, string> PairFirstValueText;
            public static Func<KeyValuePair<string, string>, Pair<string, string>> PairFirstValueEntry;
            public static Func<KeyValuePair<string, string>, string> PairSecondKeyText;
            public static Func<KeyValuePair<string, string>, Pair<string, string>> PairSecondKeyEntry;
            public static Func<KeyValuePair<string, string>, string> PairSecondValueText;
            public static Func<KeyValuePair<string, string>, Pair<string, string>> PairSecondValueEntry;
            public static Func<KeyValuePair<string, string>, string> PairThirdNameText;
            public static Func<KeyValuePair<string, string>, Pair<string, string>> PairThirdNameEntry;
            public static Func<KeyValuePair<string, string>, string> PairFourthTitleText;
            public static Func<KeyValuePair<string, string>, Pair<string, string>> PairFourthTitleEntry;

            internal string ItemNameOf(ForgeItem item) => item.Name;

            /// <summary>
            /// Hubs are grouped by their label to find labels more than one hub shares.
            /// </summary>
            internal string ItemLabelOf(ForgeItem item) => GetFolderAttributeText(item);

            internal string ItemKeyOf(ForgeItem item) => item.Id;

            internal bool HasMultipleItems(IGrouping<string, ForgeItem> group) => group.Count() > 1;

            internal string GroupNameOf(IGrouping<string, ForgeItem> group) => group.Key;

            internal Pair<string, string> ToStringPair(KeyValuePair<string, ForgeItem> entry) => new Pair<string, string>(entry.Value.Id, entry.Key);

            internal string ProjectNameOf(ForgeProject project) => project.Name;

            internal PlatformItem<string, string, ProjectPlatform> ToProjectPlatform(ForgeProject project) => new PlatformItem<string, string, ProjectPlatform>(project.Id, project.Name, project.PlatformType);

            /// <summary>
            /// A throttled request (429) is worth another try.
            /// </summary>
            internal bool IsRetryableError(Exception ex) => ex.Message.Contains("429");

            /// <summary>
            /// A timeout, a dropped connection or a server error (5xx) is worth another try.
            /// </summary>
            internal bool IsTransientError(Exception ex)
            {
                var web = ex as WebException;
                if (web != null && web.Status != WebExceptionStatus.ProtocolError)
                {
                    return true;
                }
                return (web?.Response as HttpWebResponse) is HttpWebResponse response && (int)response.StatusCode >= 500;
            }

            internal bool IsValidResponse(StorageItem item) => item != null && !string.IsNullOrEmpty(item.Id);

            internal FolderItem2<string, string, bool> ToFlaggedTriple(StorageItem item) => new FolderItem2<string, string, bool>(item.DisplayName, item.Id, false);
        }
    }
}
