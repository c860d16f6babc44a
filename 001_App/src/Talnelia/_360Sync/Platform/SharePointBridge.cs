/*
 * Exposes SharePoint lookups and creation calls as methods that return anonymous objects with a
 * Success flag plus Data, Name or Ancestors. Most public methods go through WithConnection, which
 * passes the shared _connections dictionary, the settings and UpsertConnection to
 * BridgeUtil.WithConnection and runs a callback against the resulting Connection. Connections are
 * keyed by BridgeUtil.GetConnectionKey, so calls whose settings produce the same key can reuse one
 * cached Connection within a bridge instance. Folder lookups set the connection's site context
 * before touching Web, while GetSharePointTenantRegions and GetFoldersWithStreaming bypass
 * WithConnection entirely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvaVia;
using WelvaVia.Logging;
using Talnelia.Microsoft.SharePoint;
using Talnelia.Microsoft.SharePoint.Dto;

namespace Talnelia._360Sync.Platform
{
    public class SharePointBridge
    {
        private static readonly Logger Logger = LogFactory.GetLogger(typeof(SharePointBridge));

        // constructor keeps connections per settings
        private Dictionary<string, Connection> _connections;

        public SharePointBridge()
        {
            _connections = new Dictionary<string, Connection>();
        }

        /// <summary>
        /// A factory is passed instead of a built Connection, so BridgeUtil only constructs one
        /// when it needs to for that key. A null IgnoreCustomAssemblies or EnableConnectionTests is
        /// treated as true.
        /// </summary>
        public UpsertConnectionResult UpsertConnection(SharePointConnectionSettings settings)
        {
            return BridgeUtil.UpsertConnection(_connections,
                BridgeUtil.GetConnectionKey(settings),
                () => new Connection(settings, settings.IgnoreCustomAssemblies ?? true),
                settings.EnableConnectionTests ?? true);
        }

        public object GetSites(SharePointConnectionSettings input)
        {
            return WithConnection(input, connection =>
            {
                var success = true;
                var sites = connection.GetSites();
                // Sorting happens on the display value before projection, and entries with a null
                // or empty value are then dropped. For example, {a:"Beta", b:"", c:"Alpha"} yields
                // c/Alpha followed by a/Beta.
                var data = sites
                    .OrderBy(site => site.Value)
                    .Select(site => new
                    {
                        key = site.Key,
                        value = site.Value
                    })
                    .Where(site => !string.IsNullOrEmpty(site.value))
                    .ToList();

                return new
                {
                    Success = success,
                    Data = data
                };
            });
        }

        public object GetSiteById(GetSiteByIdInput input)
        {
            return WithConnection(input.Settings, connection =>
            {
                var sites = connection.GetSiteByUrl(input.SiteUrl);
                // Takes the first entry with a non-empty key from GetSiteByUrl's result. Only that
                // key is returned, as the id inside a one-item Data list.
                var site = sites
                    .Where(entry => !string.IsNullOrEmpty(entry.Key))
                    .Select(entry => new
                    {
                        key = entry.Key,
                        value = entry.Value
                    })
                    .FirstOrDefault();

                var success = true;
                var data = new List<object>();
                data.Add(new
                {
                    id = site.key
                });
                return new
                {
                    Success = success,
                    Data = data
                };
            });
        }

        public object GetSharePointTenantRegions()
        {
            var success = true;
            // No connection is needed here, and regions keep the order
            // SharePointTenantRegions.GetRegions returns them in.
            var regions = SharePointTenantRegions.GetRegions();
            var data = regions
                .Select(region => new
                {
                    key = region.Key,
                    value = region.Value
                })
                .ToList();

            return new
            {
                Success = success,
                Data = data
            };
        }

        public object GetFolderName(GetFolderNameRequest input)
        {
            return WithConnection(input.Settings, connection =>
            {
                // SetContext has to run before Web is read, so the folder is resolved inside the
                // requested site. new Guid throws FormatException if FolderId is not a GUID
                // string.
                connection.SetContext(input.SiteId);

                var folder = connection.Web.GetFolderById(new Guid(input.FolderId));
                Connection.Load(folder, connection.Context);
                Connection.LoadFolders(new[] { folder }, connection.Context);

                return new
                {
                    Success = true,
                    Name = folder.Name
                };
            });
        }

        private List<string> GetFolderParentIds(Connection connection, string folderId)
        {
            // A null id returns null rather than an empty list, and callers pass that value
            // straight through as Ancestors.
            if (folderId == null) return null;

            try
            {
                var folder = connection.Web.GetFolderById(new Guid(folderId));
                Connection.Load(folder, connection.Context);

                var ancestorIds = new List<string>();
                // Walks upward, loading each parent before reading it, and stops if a parent's
                // UniqueId equals the current folder's. Ids are collected from the nearest parent
                // outward, so starting at c in a/b/c adds b before a.
                while (folder.ParentFolder != null)
                {
                    Connection.Load(folder.ParentFolder, connection.Context);
                    if (folder.UniqueId == folder.ParentFolder.UniqueId) break;
                    folder = folder.ParentFolder;
                    ancestorIds.Add(folder.UniqueId.ToString());
                }
                return ancestorIds;
            } catch (Exception e)
            {
                // Any exception, such as a malformed GUID or a failed load, yields null, the same
                // result as having no selected folder.
                return null;
            }
        }

        public object GetFolders(GetFoldersRequest input)
        {
            return WithConnection(input.Settings, (connection) =>
            {
                var currentFolder = new CustomCurrentFolder();
                var ancestorIds = new List<string>();
                // Lists whose ID equals SelectedFolderId are excluded and the rest are sorted by
                // title. The next step also drops hidden lists.
                var rows = connection.GetLists()
                    .TestAndLoadTitle(connection.Context)
                    .Where(row => input.SelectedFolderId == null || row.ID != input.SelectedFolderId)
                    .OrderBy(row => row.Title)
                    .ToList();

                // Each entry is a two-element [Title, ID] array rather than the key/value objects
                // used elsewhere, and Ancestors stays an empty list.
                var folders = rows.Where(row => !row.Hidden
                    && (input.SelectedFolderId == null || row.ID != input.SelectedFolderId)
                    )
                   .Select(row => new[] {
                        row.Title,
                        row.ID
                    }).ToList();

                return new
                {
                    Success = true,
                    Data = folders,
                    Ancestors = ancestorIds,
                };
            });
        }

        /// <summary>
        /// Works on a Connection and folder supplied by the caller instead of settings, so no
        /// cached connection is looked up or created here. Ancestors is always null in the result.
        /// </summary>
        public object GetFoldersWithStreaming(GetFoldersRequest input, Connection connection, global::Microsoft.SharePoint.Client.Folder folder)
        {
            var currentFolder = new CustomCurrentFolder();
            List<string> ancestorIds = null;
            var rows = connection.GetFoldersByFolder(folder, connection.Context, true, true)
                .ToList();
            // Hidden folders are kept when SelectedFolderId is null and filtered out otherwise.
            // Sorting by Title happens before that filter.
            var folders = rows
                .OrderBy(row => row.Title)
                .Where(row => input.SelectedFolderId == null || !row.IsHidden())
                .Select(row => new
                {
                    key = row.ID,
                    value = row.Title
                })
                .ToList();

            return new
            {
                Success = true,
                Data = folders,
                Ancestors = ancestorIds
            };
        }

        private object GetFoldersWithFolderScripting(GetFoldersRequest input, Connection connection)
        {
            Logger.Info("GetFoldersWithFolderScripting");

            connection.LoadWeb(connection.Web, true, true);
            // Collects the root folders of non-hidden lists whose BaseType reads DocumentLibrary,
            // keeping only those that TestAndLoadFolder accepts.
            var prejectFolder = connection.Web.Lists.Where(
                l => !l.Hidden
                    && l.BaseType.ToString() == "DocumentLibrary"
            ).Select(
                l => l.RootFolder
            ).Where(
                l => connection.TestAndLoadFolder(l, connection.Context)
            ).ToList();

            var ancestorIds = GetFolderParentIds(connection, input.SelectedFolderId);

            // The folders are loaded in one call after the ancestor lookup, so the ordering and
            // filtering below read loaded Name, UniqueId and existence data.
            Connection.LoadFolders(prejectFolder, connection.Context);

            // Hidden folders are always excluded. When a folder is selected, only folders for
            // which FolderExists holds remain, and they are ordered by Name.
            var folders = prejectFolder.OrderBy(
                row => row.Name
            ).Where(
                row => (input.SelectedFolderId == null || row.FolderExists()) && !row.IsHidden()
            ).Select(
                row => new
                {
                    key = row.UniqueId,
                    value = row.Name
                }
            ).ToList();
            return new
            {
                Success = true,
                Data = folders,
                Ancestors = ancestorIds
            };
        }

        public object CreateFolder(CreateFolderInput input)
        {
            return WithConnection(input.Settings, connection =>
            {
                // Only the site context is taken from the input here, and the result carries just
                // the Success flag.
                connection.SetContext(input.SiteId);

                return new
                {
                    Success = true
                };
            });
        }

        public object CreateProject(CreateProjectInput input)
        {
            return WithConnection(input.Settings, connection =>
            {
                // The language value is converted through its string form and SiteRegions is
                // parsed by name. A name that is not in the target enum makes Enum.Parse throw
                // ArgumentException before CreateSite is called, and the returned value is placed
                // as name in a one-item Data list.
                var createTask = connection.CreateSite((RegionalSettings)Enum.Parse(typeof(RegionalSettings), input.Settings.testVersionLanguages.ToString()), (SharePointTenant)Enum.Parse(typeof(SharePointTenant), input.Settings.SiteRegions), input.SiteName);

                var data = new List<object>();
                data.Add(new
                {
                    name = createTask
                });
                return new
                {
                    Success = true,
                    Data = data
                };
            });
        }

        /// <summary>
        /// Every connection-backed public method funnels through here, so the cache lookup, the
        /// upsert and the callback invocation all happen in BridgeUtil.WithConnection.
        /// </summary>
        private object WithConnection(SharePointConnectionSettings settings, Func<Connection, object> func)
        {
            return BridgeUtil.WithConnection(_connections, settings, UpsertConnection,
                func, true);
        }

        public class GetSiteByIdInput
        {
            public SharePointConnectionSettings Settings { get; set; }
            public string SiteUrl { get; set; }
        }

        public class GetFoldersRequest
        {
            public SharePointConnectionSettings Settings { get; set; }
            public string SiteId { get; set; }
            public string ParentFolderId { get; set; }

            public string SelectedFolderId { get; set; }

        }

        /// <summary>
        /// Inherits Settings, SiteId, ParentFolderId and SelectedFolderId from GetFoldersRequest,
        /// then adds Name.
        /// </summary>
        public class CreateFolderInput : GetFoldersRequest
        {
            public string Name { get; set; }
        }

        public class CreateProjectInput
        {
            public SharePointConnectionSettings Settings { get; set; }
            public string SiteName { get; set; }
        }

        public class GetFolderNameRequest
        {
            public SharePointConnectionSettings Settings { get; set; }
            public string SiteId { get; set; }
            public string FolderId { get; set; }
        }

        public class GetSitesByPageRequest
        {
            public SharePointConnectionSettings Settings { get; set; }
            public int PageIndex { get; set; }
        }
    }
}
