/*
 * Routes folder and project lookups to a PlangridClient chosen by the settings' connection key.
 * Settings are validated before a client is created or reused, and each public query runs its work
 * through WithConnection. Project pages are cached per connection key, and folder lists are read
 * from a per-project cache. Results are anonymous objects with a Success flag. Calls to
 * GetSubFolders depend on order: after a parent id has been served from the folder cache, asking
 * for that same parent again makes a fresh fetch and clears the record of served parents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    public partial class PlangridBridge
    {
        /// <summary>
        /// Clients keyed by ConnectionKey(); entries are created or replaced through
        /// BridgeUtil.UpsertConnection.
        /// </summary>
        private Dictionary<string, PlangridClient> connections = new Dictionary<string, PlangridClient>();
        /// <summary>
        /// Project pages keyed by connection key; GetProjects fills an entry only after a fetch
        /// succeeds.
        /// </summary>
        private Dictionary<string, CollaborationPage> projectCache;
        /// <summary>
        /// Folder lists keyed by project id; GetSubFolders and GetFolderName read this before
        /// asking the client.
        /// </summary>
        private Dictionary<string, List<FolderRef2>> folderCache = new Dictionary<string, List<FolderRef2>>();
        /// <summary>
        /// Parent folder ids already answered from folderCache since the last fetch; GetSubFolders
        /// empties it on each fetch.
        /// </summary>
        private List<string> folderCacheOrder = new List<string>();

        public PlangridBridge()
        {
            connections = new Dictionary<string, PlangridClient>();
            projectCache = new Dictionary<string, CollaborationPage>();
        }

        /// <summary>
        /// If validation fails, the connection map is left untouched and the result carries the
        /// error code under "code" and the message as DoNotAttemptReason; otherwise the factory
        /// builds a client from these settings.
        /// </summary>
        public UpsertConnectionResult UpsertConnection(PlangridConnectionSettings settings)
        {
            var validationResult = ValidationHelper.ValidateNames(settings);
            if (validationResult.IsValid == false)
            {
                var validationResultConnection = new UpsertConnectionResult();
                validationResultConnection.WithExtraInformation("code", (int)validationResult.ErrorCode);
                validationResultConnection.DoNotAttemptReason = validationResult.ErrorMessage;
                return validationResultConnection;
            }

            return BridgeUtil.UpsertConnection(connections, settings.ConnectionKey(), _ => new PlangridClient(settings));
        }

        public UpsertConnectionResult ResetConnection(PlangridConnectionSettings settings)
        {
            // The integration is built before validation, but its state is saved only after
            // validation passes, just before the client is upserted.
            var integration = new PlangridIntegration(settings);
            var validationResult = ValidationHelper.ValidateNames(settings);
            if (validationResult.IsValid == false)
            {
                var validationResultConnection = new UpsertConnectionResult();
                validationResultConnection.WithExtraInformation("code", (int)validationResult.ErrorCode);
                validationResultConnection.DoNotAttemptReason = validationResult.ErrorMessage;
                return validationResultConnection;
            }

            integration.SaveConnectionState();
            return BridgeUtil.UpsertConnection(connections, settings.ConnectionKey(), _ => new PlangridClient(settings));
        }


        /// <summary>
        /// Gives BridgeUtil the client map, UpsertConnection as the way to connect, and the
        /// DontReset flag, then returns whatever BridgeUtil.WithConnection returns.
        /// </summary>
        private object WithConnection(PlangridConnectionSettings settingsDynamic, Func<PlangridClient, object> action)
        {
            return BridgeUtil.WithConnection(
                connections,
                settingsDynamic,
                _ => this.UpsertConnection(_),
                action,
                settingsDynamic.DontReset);
        }

        /// <summary>
        /// Carries the connection settings that every request type passes to WithConnection.
        /// </summary>
        public abstract class InputBase
        {
            protected InputBase()
            {
            }

            public PlangridConnectionSettings Settings { get; set; }
        }

        public class GetProjectInput : InputBase
        {
            public bool IsRefresh { get; set; }
        }

        public class ValidateDestination : InputBase
        {
            public string ProjectId { get; set; }
        }

        public object GetProjects(GetProjectInput input)
        {
            return this.WithConnection(input.Settings, _ => {

                CollaborationPage projects;
                string key = input.Settings.ConnectionKey();
                // A cached page is reused unless the caller asks for a refresh; a refresh always
                // refetches and overwrites the entry.
                if (!input.IsRefresh && projectCache.ContainsKey(key))
                {
                    projects = projectCache[key];
                }
                else
                {
                    try
                    {
                        projects = _.GetProjects();
                        projectCache[key] = projects;
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message == "")
                        {
                            return new { Success = false, Projects = new List<object>() };
                        }
                        throw;
                    }
                }

                // Only uid and name leave this method, sorted by name.
                var sortedItems = projects.data
                    .OrderBy(x => x.name)
                    .Select(x => new { Id = x.uid, Name = x.name });
                return new { Success = true, Projects = sortedItems };
            });
        }

        public object CheckUserHavingUploadPermissions(ValidateDestination input)
        {
            return this.WithConnection(input.Settings, _ => {
                // The current user is fetched on the same client so the permission check uses that
                // user's id.
                var permission = _.CheckUserHavingUploadPermissions(input.ProjectId, _.GetCurrentUser().Id);
                bool canUpload = permission.Item1;
                string detail = permission.Item2;
                // The message is empty when upload is allowed and otherwise carries the client's
                // detail text.
                string message = canUpload ? string.Empty : string.Concat("", detail, "");
                return new { CanUpload = canUpload, Message = message };
            });
        }

        public class GetSubFoldersInput : InputBase
        {
            public string ProjectId { get; set; }
            public string ParentFolderId { get; set; }
            public string SelectedFolderId { get; set; }
        }

        /// <summary>
        /// Returns the direct children of ParentFolderId together with the ancestor ids of
        /// SelectedFolderId. The cache is used only if it holds the project and this parent has not
        /// yet been served from it. For example, a first call for parent "A" is filtered from the
        /// cache and records "A". A second call for "A" fetches from the client and clears the
        /// record.
        /// </summary>
        public object GetSubFolders(GetSubFoldersInput input)
        {
            return this.WithConnection(input.Settings, _ => {
                List<FolderRef2> folders = null;
                List<string> parentIds = null;
                List<FolderRef2> subFolders = new List<FolderRef2>();
                List<FolderRef2> allFolders = null;
                try
                {
                    folderCache.TryGetValue(input.ProjectId, out folders);

                    if (folders != null && (folderCacheOrder == null || !folderCacheOrder.Contains(input.ParentFolderId)))
                    {
                        subFolders = folders;
                        allFolders = folders;
                        // A null parent keeps the whole list here; the final filter below narrows
                        // it to root folders.
                        if (input.ParentFolderId != null)
                        {
                            subFolders = subFolders
                                .Where(x => x.ParentFolderId == input.ParentFolderId)
                                .ToList();
                        }
                        folderCacheOrder.Add(input.ParentFolderId);
                    }
                    else
                    {
                        FolderPage folderInfo = _.GetFolderInfo(input.ProjectId);
                        // A fresh fetch replaces both the child list and the full list used for
                        // the ancestor walk.
                        subFolders = GetProjectsList(input.ProjectId, folderInfo);
                        allFolders = subFolders;
                        folderCacheOrder.Clear();
                    }

                    // Ancestors are looked up within the project's full folder list, before any
                    // filtering to one parent.
                    parentIds = GetWordFamily(allFolders, input.SelectedFolderId);
                }
                catch (Exception ex)
                {
                    if (ex.Message == "")
                    {
                        return new { Success = false, Projects = new List<object>() };
                    }
                    throw;
                }

                // A null or empty parent id selects folders whose ParentFolderId is "", which are
                // the roots. Any other id selects that folder's direct children.
                var subFolderList = subFolders
                    .Where(x => string.IsNullOrEmpty(input.ParentFolderId)
                        ? x.ParentFolderId == ""
                        : x.ParentFolderId == input.ParentFolderId)
                    .OrderBy(x => x.Name)
                    .Select(x => new { Id = x.Uid, Name = x.Name });

                return new { Success = true, Folders = subFolderList, ParentIds = parentIds };
            });
        }

        public class GetFolderNameInput : InputBase
        {
            public string ProjectId { get; set; }
            public string FolderId { get; set; }
        }

        public object GetFolderName(GetFolderNameInput input)
        {
            return this.WithConnection(input.Settings, _ => {
                List<FolderRef2> folders;
                // Folders are fetched only when the project has no cache entry; the cache is read
                // but not written here.
                if (!(folderCache.TryGetValue(input.ProjectId, out folders)))
                {
                    FolderPage folderInfo = _.GetFolderInfo(input.ProjectId);
                    folders = GetProjectsList(input.ProjectId, folderInfo);
                }
                var filterdFolder = folders.FirstOrDefault(x => x.Uid == input.FolderId);
                // An unknown folder id gives an empty name while Success stays true.
                string folderName = filterdFolder != null ? filterdFolder.Name : string.Empty;
                return new { Success = true, FolderName = folderName };
            });
        }

        public class CreateFolderInput : GetSubFoldersInput
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Collects ancestor uids from the nearest parent outward, not including the folder itself.
        /// For example, with C→B→A and A's ParentFolderId "", a call for C returns [B, A]. The
        /// lookup for "" finds nothing, and that ends the walk. A null id or any exception gives
        /// null.
        /// </summary>
        private List<string> GetWordFamily(List<FolderRef2> folderlist, string folderId)
        {
            if (folderId == null)
            {
                return null;
            }
            try
            {
                // If the selected id is not in the list, folder is null, the loop is skipped and
                // an empty list is returned.
                FolderRef2 folder = folderlist.Where(x => x.Uid == folderId).FirstOrDefault();
                List<string> subFolderList = new List<string>();
                while (folder != null && folder.ParentFolderId != null)
                {
                    folder = folderlist.Where(x => x.Uid == folder.ParentFolderId).FirstOrDefault();
                    if (folder == null)
                    {
                        break;
                    }
                    subFolderList.Add(folder.Uid);
                }
                return subFolderList;
            }
            catch
            {
                return null;
            }
        }
    }
}
