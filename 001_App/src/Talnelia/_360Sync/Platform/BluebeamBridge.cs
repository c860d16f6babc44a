/*
 * Exposes a single user's view of Bluebeam projects and folders as anonymous key/value objects for
 * a picker, with each public query run against a cached BluebeamConnection. UpsertConnection and
 * ResetConnection sign in with the connection's settings and store the connection in the shared
 * map under its connection id. ResetConnection also clears the token cache first. Each query goes
 * through WithBluebeamClientService, which hands BridgeUtil.WithConnection the map plus
 * UpsertConnection as the way to build a missing connection. Every result carries an
 * enableDetections flag, which GetFolder alone can set true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia._360Sync.Platform.DataSources;

namespace Talnelia._360Sync.Platform
{
    public class BluebeamBridge
    {
        /// <summary>
        /// Connections cached per connection id; shared by every call on this bridge instance, and
        /// filled only through BridgeUtil.UpsertConnection.
        /// </summary>
        Dictionary<string, BluebeamConnection> map;

        public BluebeamBridge()
        {
            this.map = new Dictionary<string, BluebeamConnection>();
        }

        public UpsertConnectionResult UpsertConnection(BluebeamConnectionSettings settings)
        {
            var dataSource = BluebeamDataSource.FromSettings(settings);

            // A failed desktop login returns a failed result without touching the map, so no stale
            // connection is added.
            if (!dataSource.Login(KnownClientId.Desktop, null, out string error))
            {
                var undefined = UpsertConnectionResult.Failed();
                // The extra information records only whether an error message came back, not the
                // message itself, which goes to DoNotAttemptReason.
                undefined.WithExtraInformation("error", error != null);
                undefined.DoNotAttemptReason = error;
                return undefined;
            }

            // The connection is built lazily from the invitation host of the signed-in user, keyed
            // in the map by the connection id, the key WithConnection looks it up by.
            return BridgeUtil.UpsertConnection(map, settings.ConnectionId, (string token) => new BluebeamConnection(dataSource._userInfo.invitation.hostUrl, token), dataSource._isUserInvalid);
        }

        public UpsertConnectionResult ResetConnection(BluebeamConnectionSettings settings)
        {
            var dataSource = BluebeamDataSource.FromSettings(settings);

            if (!dataSource.Login(KnownClientId.Desktop, null, out string error))
            {
                var undefined = UpsertConnectionResult.Failed();
                undefined.WithExtraInformation("error", error != null);
                undefined.DoNotAttemptReason = error;
                return undefined;
            }

            // Clearing the token cache after a successful login and before the upsert is the only
            // difference from UpsertConnection.
            dataSource.ClearTokenCache();

            return BridgeUtil.UpsertConnection(map, settings.ConnectionId, (string token) => new BluebeamConnection(dataSource._userInfo.invitation.hostUrl, token), dataSource._isUserInvalid);
        }

        public object GetProjects(BluebeamConnectionSettings settings)
        {
            return WithBluebeamClientService(settings, (BluebeamConnection service) =>
            {
                var projects = service.GetProjects();

                // Projects are sorted by name and flattened to key (id) and value (name) pairs;
                // detections stay disabled at project level.
                return new
                {
                    enableDetections = false,
                    projects = (from project in projects
                                orderby project.name
                                select new
                                {
                                    key = project.id,
                                    value = project.name,
                                }).ToList()
                };
            });
        }

        public class GetFolderInput
        {
            public BluebeamConnectionSettings Settings { get; set; }
            public string ProjectId { get; set; }
            public long? FolderId { get; set; }
        }

        public object GetFolder(GetFolderInput input)
        {
            return WithBluebeamClientService(input.Settings, (BluebeamConnection service) =>
            {
                // FolderId must be set, since .Value on an empty nullable throws
                // InvalidOperationException.
                var folder = service.GetFolder(input.ProjectId, input.FolderId.Value);

                return new
                {
                    enableDetections = !folder.secure,
                    folder = new
                    {
                        key = folder.id,
                        value = folder.name
                    }
                };
            });
        }

        public class GetSubFoldersInput
        {
            public BluebeamConnectionSettings Settings { get; set; }
            public string ProjectId { get; set; }
            public long? ParentFolderId { get; set; }
            public long? SelectedFolderId { get; set; }
        }

        /// <summary>
        /// Returns the ids of the selected folder's ancestors, nearest first, excluding the folder
        /// itself, or null when nothing is selected or any lookup throws.
        /// </summary>
        List<string> GetPathToFolder(BluebeamConnection client, string projectId, long? selectedFolderId)
        {
            if (selectedFolderId is null)
            {
                return null;   
            }

            try
            {
                var folder = client.GetFolder(projectId, selectedFolderId.Value);
                var path = new List<string> {};
                // A parentFolderId of 0 ends the walk, e.g. selected 7 with parent 5, whose parent
                // 3 has parent 0, yields ["5","3"].
                while (folder.parentFolderId != 0) {
                    folder = client.GetFolder(projectId, folder.parentFolderId);
                    // A missing ancestor stops the walk early and the partial path is still
                    // returned.
                    if (folder == null)
                    {
                        break;
                    }
                    path.Add(folder.id.ToString());
                }

                return path;
            }
            catch
            {
                return null;
            }
        }   

        public object GetSubFolders(GetSubFoldersInput input)
        {
            return WithBluebeamClientService(input.Settings, (BluebeamConnection service) =>
            {
                // An unset parent falls back to 0, the same value GetPathToFolder treats as having
                // no parent.
                var parentId = input.ParentFolderId ?? 0;
                // The path is computed independently of the listed parent, so the selection may
                // lie outside the listed folder.
                var selectedPath = GetPathToFolder(service, input.ProjectId, input.SelectedFolderId);
                var subFolders = service.GetFolderItems(input.ProjectId, parentId);

                return new
                {
                    enableDetections = false,
                    path = selectedPath,
                    subFolders = (from folder in subFolders
                                  orderby folder.name
                                  select new
                                  {
                                      key = folder.id,
                                      value = folder.name
                                  }).ToList()
                };
            });
        }

        public class CreateFolderInput : GetSubFoldersInput {
            public string Name { get; set; }
        }

        public object CreateFolder(CreateFolderInput input)
        {
            return WithBluebeamClientService(input.Settings, (BluebeamConnection service) =>
            {
                var parentId = input.ParentFolderId ?? 0;

                // A null result from GetOrCreateFolder is turned into an exception, which surfaces
                // as this message to the caller.
                if (service.GetOrCreateFolder(input.ProjectId, input.Name, "", parentId) is null)
                {
                    throw new Exception("Folder already exists.");
                }
                
                return new
                {
                    enableDetections = false,
                };
            });
        }

        object WithBluebeamClientService(BluebeamConnectionSettings settings, Func<BluebeamConnection, object> callback)
        {
            // UpsertConnection is passed as the factory, so a call for an uncached connection id
            // can trigger a login.
            return BridgeUtil.WithConnection(map, settings, UpsertConnection, callback, false);
        }
    }
}
