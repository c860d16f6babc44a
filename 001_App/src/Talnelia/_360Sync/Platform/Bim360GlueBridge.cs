/*
 * Serves BIM 360 connection, project, folder and item-name requests by logging in with the
 * supplied settings and keeping one client per connection id in a dictionary owned by the
 * instance. Every request method runs its work through WithConnection, which hands that
 * dictionary, the settings and UpsertConnection to BridgeUtil, so login and client storage go
 * through one path. Inside each action the client's project data is fetched by blocking on its
 * task, and the folder tree is searched with GetFolder and MapNameToFolderId. Results come back as
 * anonymous objects whose property names, such as value, text and authenticatePassed, form the
 * shape callers receive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App;
using Talnelia.Bim360.Glue.Dto.Response.V1;

namespace Talnelia._360Sync.Platform
{
    public class Bim360GlueBridge
    {
        /// <summary>
        /// Keyed by settings.ConnectionId in UpsertConnection and held only by this instance, so
        /// separate bridge instances do not share connections.
        /// </summary>
        private readonly Dictionary<string, IBim360Client> _SyncHandlers;

        public Bim360GlueBridge()
        {
            _SyncHandlers = new Dictionary<string, IBim360Client>();
        }

        public UpsertConnectionResult UpsertConnection(Bim360ConnectionSettings settings)
        {
            var led = new Bim360LoginSource(settings);
            // Login reports failure through its return value and an out message; only on success
            // is the integration connection built from the same login source and stored.
            if (!LedAccount.Login(led, Task.CompletedTask, out var loginErrorMessage))
            {
                // Login failed, return the error message.
                var result = new UpsertConnectionResult();
                result.Success = false;
                // The login error is returned as DoNotAttemptReason on a result object rather than
                // thrown.
                result.DoNotAttemptReason = loginErrorMessage;
                return result;
            }
            else
            {
                // One connection is kept for each connection id in _SyncHandlers.
                return BridgeUtil.UpsertConnection(_SyncHandlers, settings.ConnectionId, led.InitializeIntegrationConnection(), false);
            }
        }

        public object GetProjects(Bim360ConnectionSettings settings)
        {
            return WithConnection(settings, sh => {
                // No authenciation since GetProjects is always called after UpsertConnection
                // it should be authenticated already
                var task = sh.GetBim360Projects();
                // Result blocks until the projects arrive; a failed task surfaces as an
                // AggregateException inside the action.
                var projects = task.Result;
                return new {
                    authenticatePassed = true,
                    projects = projects.Select(p => new {
                        value = p.Key,
                        text = p.Value
                    }).ToList()
                };
            });
        }

        public class GetFolderItemsInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public string ProjectId { get; set; }
            /// <summary>FolderId</summary>
            public string ParentFolderId { get; set; }
            public string SelectedFolderId { get; set; }
        }
        public object GetFolderItems(GetFolderItemsInput input)
        {
            return WithConnection(input.Settings, sh => {
                // The boolean returned by Logout for this project is what the response reports as
                // authenticatePassed.
                var authenticatePassed = sh.Logout(input.ProjectId);
                var task = sh.GetBim360ProjectById(input.ProjectId);
                var folders = task.Result.Folders;

                IEnumerable<FolderNode> subFolders;
                var targetFolderId = new List<string>();
                // With no selection, the top-level folders are listed and targetFolderId holds the
                // path to ParentFolderId; with a selection, only that folder's direct folder
                // children are listed and targetFolderId stays empty.
                if (input.SelectedFolderId == null)
                {
                    // Top-level entries whose object_id is exactly "root" are left out, as are
                    // non-folder nodes.
                    subFolders = folders.Where(f => IsFolder(f) && f.object_id != "root");
                    // Fills targetFolderId from the target upward; if ParentFolderId is not in the
                    // tree the list stays empty.
                    MapNameToFolderId(folders, targetFolderId, input.ParentFolderId);
                }
                else
                {
                    // Subfolder that can not be found gives an empty list.
                    subFolders = GetFolder(folders, input.SelectedFolderId)?.folder_contents?.Where(f => IsFolder(f))
                        ?? Enumerable.Empty<FolderNode>();
                }
                return new {
                    authenticatePassed = authenticatePassed,
                    folders = subFolders.Select(f => new {
                        value = f.object_id,
                        text = f.name,
                        hasSubFolder = f.folder_contents != null && f.folder_contents.Any(IsFolder)
                    }).ToList(),
                    targetFolderId = targetFolderId
                };
            });
        }

        public class GetItemNameInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public string ProjectId { get; set; }
            public string ItemId { get; set; }
        }
        public object GetItemName(GetItemNameInput input)
        {
            return WithConnection(input.Settings, sh => {
                var authenticatePassed = sh.Logout(input.ProjectId);
                var task = sh.GetBim360ProjectById(input.ProjectId);
                var projects = task.Result; // For similar connection error handling
                // Only the name from ResolveFolder is used; the second tuple element is discarded.
                var (name, _) = Bim360Integration.ResolveFolder(projects, input.ItemId, false);
                return new
                {
                    success = true,
                    name = name
                };
            });
        }

        public class CreateFolderInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public string ProjectId { get; set; }
            public string Name { get; set; }
            public string ParentFolderId { get; set; }
        }
        public object CreateFolder(CreateFolderInput input)
        {
            return WithConnection(input.Settings, sh => {
                var authenticatePassed = sh.Logout(input.ProjectId);
                var folders = sh.GetBim360ProjectById(input.ProjectId).Result.Folders;
                var parentFolder = GetFolder(folders, input.ParentFolderId);

                // A folder with the same name may already exist under the parent folder
                var existingFolder = parentFolder?.folder_contents?
                    .Where(f => IsFolder(f))
                    .FirstOrDefault(f => f.name == input.Name);
                // Creation is skipped when a same-named folder already exists, so repeating the
                // request adds no duplicate; names compare case-sensitively, so "Docs" and "docs"
                // differ. If the parent id is not found, existingFolder is null and creation is
                // still attempted.
                if (existingFolder == null && sh.CreateFolder(input.ProjectId, input.Name, input.ParentFolderId) == null)
                {
                    // A null result from the client's CreateFolder is treated as failure.
                    throw new Exception("Failed to create folder");
                }
                return new { authenticatePassed = authenticatePassed };
            });
        }

        /// <summary>
        /// Checks every node on one level, ignoring case, before descending into each node's
        /// Children in order, so a match on the current level wins over any deeper one. A null
        /// Children list counts as empty, and null is returned when nothing matches.
        /// </summary>
        private FolderNode GetFolder(List<FolderNode> f, string folderId) {
            foreach (var i in f) {
                if (i.object_id.EqualsIgnoreCase(folderId)) {
                    return i;
                }
            }
            foreach (var i in f) {
                var child = GetFolder(i.Children ?? new List<FolderNode>(), folderId);
                if (child != null) {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches like GetFolder and, while the recursion unwinds, appends each ancestor, so the
        /// list runs from the target up to its top-level folder: for A containing B containing C
        /// and target C it becomes [C, B, A]. The target is added as passed in, not with the node's
        /// stored casing. Returns whether the target was found; nothing is added when it is not.
        /// </summary>
        private bool MapNameToFolderId(List<FolderNode> folders, List<string> itemNames, string targetFolderId) {
            // First pass to match the id in current folders
            foreach (var folder in folders) {
                if (folder.object_id.EqualsIgnoreCase(targetFolderId)) {
                    itemNames.Add(targetFolderId);
                    return true;
                }
            }

            // Second pass to search the children
            foreach (var folder in folders) {
                var folderChildren = folder.Children ?? new List<FolderNode>();
                if (MapNameToFolderId(folderChildren, itemNames, targetFolderId)) {
                    itemNames.Add(folder.object_id);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Whether a tree node is a folder (and not a model), by its type.
        /// </summary>
        private static bool IsFolder(FolderNode node) => Bim360Integration.IsFolderNameValid(node.type);

        private object WithConnection(
            Bim360ConnectionSettings settings,
            Func<IBim360Client, object> action) 
        {
            // UpsertConnection is passed as a delegate alongside the dictionary, so BridgeUtil
            // works with the same login-and-store path the public method uses; the final false
            // matches the flag UpsertConnection passes.
            return BridgeUtil.WithConnection<Bim360ConnectionSettings, IBim360Client>(
                _SyncHandlers, settings, UpsertConnection, action, false);
        }
    }
}
