using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.SharePoint.Client;
using Talnelia._360Sync.Platform;
using Talnelia.Microsoft.SharePoint.Dto;
using WelvaVia.Logging;

namespace Talnelia.Microsoft.SharePoint
{
    /// <summary>
    /// One signed-in SharePoint connection: the sign-in options, the client context of the current
    /// site and the folder and file operations the connector, the bridge and the library browser use.
    /// </summary>
    public class Connection
    {
        private readonly App.ConnectionOptions options;
        private readonly Logger logger;

        /// <summary>User sign-in or app credentials, chosen by whether a client id is set.</summary>
        public Connection(SharePointConnectionSettings settings, bool ignoreCustomAssemblies)
        {
            options = string.IsNullOrEmpty(settings.ClientId)
                ? new App.ConnectionOptions(settings.ConnectionId, settings.ServerUrl, settings.UserName)
                : new App.ConnectionOptions(settings.ConnectionId, settings.ServerUrl, settings.ClientId, settings.TenantId, settings.UserName);
            WebLookupQuery = settings.WebLookupQuery;
            LoadWeb(settings.ServerUrl);
        }

        /// <summary>App credentials (client id and secret) of a tenant in the cloud numbered portal, for the site at url.</summary>
        public Connection(string url, string tenantId, string clientId, string clientSecret, string userName, int portal, Logger log)
        {
            logger = log;
            options = new App.ConnectionOptions(url, url, clientId, tenantId, userName, (global::PnP.Framework.AzureEnvironment)portal);
            LoadWeb(url);
        }

        /// <summary>The user's own sign-in for the site at url.</summary>
        public Connection(string url, string tenantId, string userName, bool interactive, Logger log)
        {
            logger = log;
            options = new App.ConnectionOptions(url, url, userName);
            LoadWeb(url);
        }

        public string WebLookupQuery { get; set; }

        public ClientContext Context { get; private set; }

        public Web Web { get; private set; }

        /// <summary>The connection's values by name, for GetMetadataValue.</summary>
        public Dictionary<string, string> Metadata => new Dictionary<string, string>
        {
            { nameof(options.SiteURL), options.SiteURL },
            { nameof(options.Username), options.Username },
            { nameof(options.ClientId), options.ClientId },
            { nameof(options.TenantId), options.TenantId }
        };

        /// <summary>Opens the site at url; it becomes the current web.</summary>
        public void LoadWeb(string url)
        {
            Context = new ClientContext(url);
            Web = Context.Web;
            Load(Web, Context);
            logger?.Debug("SharePoint site loaded: " + Web.Url);
        }

        /// <summary>Loads the web, with its lists and their root folders when asked.</summary>
        public void LoadWeb(Web web, bool withLists, bool withRootFolders)
        {
            Context.Load(web);
            if (withLists) Context.Load(web.Lists);
            if (withRootFolders) foreach (List list in web.Lists) Context.Load(list.RootFolder);
            Context.ExecuteQuery();
        }

        public void SetWeb(string url) => LoadWeb(url);

        /// <summary>Makes the site with this key (its URL) the current one.</summary>
        public void SetContext(string siteId) => LoadWeb(siteId);

        /// <summary>Sites this connection reaches, URL to title.</summary>
        public Dictionary<string, string> GetSites() => new Dictionary<string, string> { { Web.Url, Web.Title } };

        public Dictionary<string, string> GetWebsites() => GetSites();

        /// <summary>The site at url, URL to title; empty when it cannot be opened.</summary>
        public Dictionary<string, string> GetSiteByUrl(string url)
        {
            try
            {
                var context = new ClientContext(url);
                Load(context.Web, context);
                return new Dictionary<string, string> { { context.Web.Url, context.Web.Title } };
            }
            catch (Exception ex)
            {
                logger?.Warn("SharePoint site not found: " + url, ex);
                return new Dictionary<string, string>();
            }
        }

        public IEnumerable<List> GetLists()
        {
            Load(Web.Lists, Context);
            return Web.Lists;
        }

        /// <summary>Creates a site collection; returns its URL.</summary>
        public string CreateSite(RegionalSettings language, SharePointTenant tenant, string name)
        {
            var info = new global::PnP.Framework.Sites.CommunicationSiteCollectionCreationInformation
            {
                Url = new Uri(new Uri(Web.Url), "/sites/" + name).ToString(),
                Title = name,
                Lcid = (uint)language
            };
            using (ClientContext site = global::PnP.Framework.Sites.SiteCollection.Create(Context, info))
            {
                return site.Url;
            }
        }

        public static void Load<T>(T clientObject, ClientRuntimeContext context) where T : ClientObject
        {
            context.Load(clientObject);
            context.ExecuteQuery();
        }

        /// <summary>Loads each folder with its subfolders.</summary>
        public static void LoadFolders(IEnumerable<Folder> folders, ClientRuntimeContext context)
        {
            foreach (Folder folder in folders)
            {
                context.Load(folder);
                context.Load(folder.Folders);
            }
            context.ExecuteQuery();
        }

        /// <summary>What the library browser loads of each folder it shows.</summary>
        public Expression<Func<Folder, object>>[] TreeBrowserFolderCollection()
            => new Expression<Func<Folder, object>>[] { f => f.Name, f => f.UniqueId, f => f.ServerRelativeUrl, f => f.ItemCount };

        /// <summary>Loads a folder, and its subfolders and files when asked; false when it cannot be loaded.</summary>
        public bool LoadFolder(Folder folder, Expression<Func<Folder, object>>[] retrievals, bool withFolders, bool withFiles)
        {
            Context.Load(folder, retrievals);
            return LoadContents(folder, Context, withFolders, withFiles);
        }

        public bool TestAndLoadFolder(Folder folder, ClientRuntimeContext context) => LoadContents(folder, context, false, false);

        /// <summary>Loads a folder with its subfolders and/or files; false when it cannot be loaded.</summary>
        public bool LoadContents(Folder folder, ClientRuntimeContext context, bool withFolders, bool withFiles)
        {
            try
            {
                context.Load(folder);
                if (withFolders) context.Load(folder.Folders);
                if (withFiles) context.Load(folder.Files);
                context.ExecuteQuery();
                return folder.Exists;
            }
            catch (Exception ex)
            {
                logger?.Warn("SharePoint folder not loaded", ex);
                return false;
            }
        }

        public void LoadContents(IEnumerable<Folder> folders, ClientRuntimeContext context)
        {
            foreach (Folder folder in folders)
            {
                context.Load(folder);
                context.Load(folder.Folders);
                context.Load(folder.Files);
            }
            context.ExecuteQuery();
        }

        /// <summary>The subfolder of parent with this name, created when missing.</summary>
        public Folder GetFolder(Folder parent, string name)
        {
            Folder folder = parent.Folders.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? parent.Folders.Add(name);
            Load(folder, Context);
            return folder;
        }

        /// <summary>Like GetFolder for a folder listed by rows: the id of the row with this name.</summary>
        public string GetFileUrl(Folder parent, string name, List<ListRow> rows)
        {
            ListRow row = rows.FirstOrDefault(r => string.Equals(r.LinkFilename, name, StringComparison.OrdinalIgnoreCase));
            return row?.UniqueId ?? GetFolder(parent, name).UniqueId.ToString();
        }

        public Folder CreateFolder(Folder parent, string name)
        {
            Folder folder = parent.Folders.Add(name);
            Load(folder, Context);
            return folder;
        }

        /// <summary>The file of folder with this name; null when missing, unless it must exist.</summary>
        public global::Microsoft.SharePoint.Client.File GetFile(Folder folder, string name, bool mustExist)
        {
            var file = Web.GetFileByServerRelativeUrl(folder.ServerRelativeUrl + "/" + name);
            if (!file.Exists)
            {
                if (mustExist) throw new FileNotFoundException(name);
                return null;
            }
            Load(file, Context);
            return file;
        }

        public void DownloadFile(global::Microsoft.SharePoint.Client.File file, string localPath)
        {
            ClientResult<Stream> data = file.OpenBinaryStream();
            Context.ExecuteQuery();
            using (Stream source = data.Value)
            using (FileStream target = System.IO.File.Create(localPath))
            {
                source.CopyTo(target);
            }
        }

        public void DeleteObject(Folder folder)
        {
            folder.DeleteObject();
            Context.ExecuteQuery();
        }

        public void DeleteObject(global::Microsoft.SharePoint.Client.File file)
        {
            file.DeleteObject();
            Context.ExecuteQuery();
        }

        /// <summary>A large folder as rows: its subfolders and its files (the flags say what is loaded first).</summary>
        public CustomCurrentFolder GetCustomCurrentFolder(Folder folder, ClientRuntimeContext context, bool withFolders, bool withFiles)
        {
            LoadContents(folder, context, withFolders, withFiles);
            return new CustomCurrentFolder
            {
                Folders = folder.Folders.Select(FolderRow).ToList(),
                Files = folder.Files.Select(FileRow).ToList()
            };
        }

        /// <summary>The subfolders of folder as rows.</summary>
        public IEnumerable<ListRow> GetFoldersByFolder(Folder folder, ClientRuntimeContext context, bool withFolders, bool withFiles)
        {
            LoadContents(folder, context, withFolders, withFiles);
            return folder.Folders.Select(FolderRow);
        }
    
        internal static ListRow FolderRow(Folder folder) => new ListRow
        {
            ID = folder.UniqueId.ToString(),
            UniqueId = folder.UniqueId.ToString(),
            Title = folder.Name,
            LinkFilename = folder.Name,
            FileRef = folder.ServerRelativeUrl,
            Hidden = folder.IsSystemFolder()
        };

        internal static ListRow FileRow(global::Microsoft.SharePoint.Client.File file) => new ListRow
        {
            ID = file.UniqueId.ToString(),
            UniqueId = file.UniqueId.ToString(),
            Title = file.Name,
            LinkFilename = file.Name,
            FileName = file.Name,
            FileRef = file.ServerRelativeUrl,
            FileSize = file.Length.ToString(),
            VersionId = file.UIVersionLabel,
            Modified = file.TimeLastModified,
            IsCheckedOut = file.IsCheckedOut()
        };
    }
}
