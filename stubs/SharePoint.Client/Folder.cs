// Stand-in for SharePoint CSOM: folders and files of a document library, read and written in the
// local site folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.SharePoint.Client
{
    public class Folder : ClientObject
    {
        internal Folder(ClientRuntimeContext context, string serverRelativeUrl) : base(context)
        {
            ServerRelativeUrl = serverRelativeUrl.TrimEnd('/');
        }

        private string LocalPath => Context.LocalPath(ServerRelativeUrl);

        private bool IsSiteRoot => string.Equals(ServerRelativeUrl, Context.SiteRelativeUrl, StringComparison.OrdinalIgnoreCase);

        private string ParentUrl => ServerRelativeUrl.Substring(0, Math.Max(0, ServerRelativeUrl.LastIndexOf('/')));

        public string ServerRelativeUrl { get; private set; }

        public string Name => ServerRelativeUrl.Substring(ServerRelativeUrl.LastIndexOf('/') + 1);

        public bool Exists => Directory.Exists(LocalPath);

        public Guid UniqueId => LocalStore.IdOf(Context, ServerRelativeUrl);

        public int ItemCount => Directory.GetFileSystemEntries(LocalPath).Length;

        public Folder ParentFolder => IsSiteRoot ? null : new Folder(Context, ParentUrl);

        public FolderCollection Folders => new FolderCollection(Context, this);

        public FileCollection Files => new FileCollection(Context, this);

        /// <summary>The list item of the folder; a library root or the site root has none.</summary>
        public ListItem ListItemAllFields
        {
            get
            {
                string libraryUrl = ServerRelativeUrl;
                while (libraryUrl.Length > Context.SiteRelativeUrl.Length + 1 && libraryUrl.LastIndexOf('/') > Context.SiteRelativeUrl.Length)
                {
                    libraryUrl = libraryUrl.Substring(0, libraryUrl.LastIndexOf('/'));
                }
                bool noItem = IsSiteRoot || string.Equals(libraryUrl, ServerRelativeUrl, StringComparison.OrdinalIgnoreCase);
                return new ListItem(Context, ServerRelativeUrl, new List(Context, libraryUrl), noItem);
            }
        }

        public void MoveTo(string newUrl)
        {
            LocalStore.Move(Context, ServerRelativeUrl, newUrl);
            ServerRelativeUrl = newUrl.TrimEnd('/');
        }

        public void DeleteObject() => Directory.Delete(LocalPath, true);
    }

    public class FolderCollection : ClientObject, IEnumerable<Folder>
    {
        private readonly Folder parent;

        internal FolderCollection(ClientRuntimeContext context, Folder parent) : base(context)
        {
            this.parent = parent;
        }

        /// <summary>Creates a folder given by name (under the parent) or by server-relative URL.</summary>
        public Folder Add(string url)
        {
            var folder = new Folder(Context, url.StartsWith("/") ? url : parent.ServerRelativeUrl + "/" + url);
            Directory.CreateDirectory(Context.LocalPath(folder.ServerRelativeUrl));
            return folder;
        }

        public IEnumerator<Folder> GetEnumerator()
            => Directory.GetDirectories(Context.LocalPath(parent.ServerRelativeUrl)).Select(Path.GetFileName)
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .Select(n => new Folder(Context, parent.ServerRelativeUrl + "/" + n)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class File : ClientObject
    {
        internal File(ClientRuntimeContext context, string serverRelativeUrl) : base(context)
        {
            ServerRelativeUrl = serverRelativeUrl;
        }

        private string LocalPath => Context.LocalPath(ServerRelativeUrl);

        public string ServerRelativeUrl { get; }

        public string Name => ServerRelativeUrl.Substring(ServerRelativeUrl.LastIndexOf('/') + 1);

        public bool Exists => System.IO.File.Exists(LocalPath);

        public Guid UniqueId => LocalStore.IdOf(Context, ServerRelativeUrl);

        public long Length => new FileInfo(LocalPath).Length;

        public DateTime TimeLastModified => new FileInfo(LocalPath).LastWriteTimeUtc;

        /// <summary>"1.0" for a new file, one major version more for each update of its list item.</summary>
        public string UIVersionLabel => VersionLabel(Context, ServerRelativeUrl);

        internal static string VersionLabel(ClientRuntimeContext context, string url)
            => (LocalStore.ValuesOf(LocalStore.IdOf(context, url)).TryGetValue("_version", out object v) ? (int)v : 1) + ".0";

        /// <summary>Nothing checks a file out here.</summary>
        public CheckOutType CheckOutType => CheckOutType.None;

        public ClientResult<Stream> OpenBinaryStream() => new ClientResult<Stream>(new MemoryStream(System.IO.File.ReadAllBytes(LocalPath)));

        public void DeleteObject() => System.IO.File.Delete(LocalPath);
    }

    public class FileCollection : ClientObject, IEnumerable<File>
    {
        private readonly Folder parent;

        internal FileCollection(ClientRuntimeContext context, Folder parent) : base(context)
        {
            this.parent = parent;
        }

        public IEnumerator<File> GetEnumerator()
            => Directory.GetFiles(Context.LocalPath(parent.ServerRelativeUrl)).Select(Path.GetFileName)
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .Select(n => new File(Context, parent.ServerRelativeUrl + "/" + n)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
