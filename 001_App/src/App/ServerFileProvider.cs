/*
 * Adapts a remote project service to the sync integration interface. TryConnect finds the client
 * among the supplied connections, stores ProjectId and UserId, and points the ServiceCallbacks
 * delegates at that client's methods. Every later delete, download, upload, listing and permission
 * call goes through those delegates with the stored ProjectId, so TryConnect must succeed before
 * any of them runs. Attachment lists are cached per project id in _folderTreeCache and filled on
 * demand by GetFolderItems. Many flag-style members just return entries read from ConstantTable,
 * where any nonzero value means true.
 */
namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Alphaleonis.Win32.Filesystem;
    using Talnelia._360Sync.Platform.Extension;
    using Talnelia._360Sync.WindowsSync;
    using static Talnelia._360Sync.WindowsSync.FileSync;
    using WelvaVia.Logging;
    using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;

    internal sealed partial class ServerFileProvider : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Holds the folderPath argument given to TryConnect, and every callback call below passes
        /// it as the project id.
        /// </summary>
        protected string ProjectId { get; private set; }

        /// <summary>
        /// Taken from the connection whose ConnectionId equals the projectName passed to
        /// TryConnect, and used only for the upload permission check.
        /// </summary>
        protected string UserId { get; private set; }

        public override bool SkipsSubfolders => ConstantTable.Get(12680) != 0;

        /// <summary>
        /// Resolves the type at run time from the handle supplied by ProviderTypeHandle.
        /// </summary>
        public Type ConnectionType2 => Type.GetTypeFromHandle(ProviderTypeHandle.GetTypeHandle());

        public Requirements Requirements => (Requirements)(long)ConstantTable.Get(12684);

        /// <summary>
        /// Reads a different ConstantTable entry from the one Requirements uses, so the name can
        /// describe another requirement value.
        /// </summary>
        public string IntegrationName => RequirementConverter.GetDescription((Requirements)(long)ConstantTable.Get(12688));

        public string[] RequiredFiles => Array.Empty<string>();

        public bool IsConnected => ConstantTable.Get(12692) != 0;

        public Logger Log { get; set; }

        public string DownloadFile_ToCleanup { get; set;  }

        public string[] AdditionalFiles_ToCleanup { get; set; }

        public string[] UnsupportedFileExtensions => Array.Empty<string>();

        /// <summary>
        /// The table value is cut to an unsigned 32-bit number before widening, so the result is
        /// never negative; a value of -1 would become 4294967295.
        /// </summary>
        public long? UnsupportedFileSize => (long)(uint)ConstantTable.Get(12696);

        public long? MinFileSize => (long)ConstantTable.Get(12700);

        /// <summary>
        /// Stays empty until TryConnect assigns its delegates, and calling an unassigned delegate
        /// throws NullReferenceException.
        /// </summary>
        private readonly ServiceCallbacks _ralnoTo = new ServiceCallbacks();

        /// <summary>
        /// Maps a project id to its attachment list; GetFolderItems adds entries and DeleteFile2
        /// removes them.
        /// </summary>
        private readonly Dictionary<string, List<FolderInfo4>> _folderTreeCache = new Dictionary<string, List<FolderInfo4>>();

        public bool TryConnect(IIntegrationConnection[] connections, string folderPath, string siteFolderId, string userId, bool unattended, string projectName, string[] serverPaths, string workingDirectory)
        {
            PlangridClient connection = connections.GetConnection<PlangridClient>(projectName, null);

            // Without a matching client the method logs a warning and returns early, leaving
            // ProjectId, UserId and the callbacks unset.
            if (connection == null)
            {
                Log.WarnFormat(StringTable.Get(63524), IntegrationName);

                return ConstantTable.Get(12708) != 0;
            }

            ProjectId = folderPath;

            // If no connection has this ConnectionId, FirstOrDefault yields null and reading
            // UserId throws.
            UserId = connections.FirstOrDefault(c => c.ConnectionId == projectName).UserId;

            // Each lambda captures this connection, so the callbacks keep using it until
            // TryConnect runs again; GetFolder and GetFiles are never assigned here.
            _ralnoTo.GetProjects = () => connection.GetProjects();
            _ralnoTo.GetAttachments = projectId => connection.GetDownloads(projectId);
            _ralnoTo.DownloadFile = (downloadUrl, filePath) => connection.DownloadFile(downloadUrl, filePath);
            // Passes the captured folderPath, which equals the ProjectId set above, instead of the
            // delegate's own projectId argument.
            _ralnoTo.UploadFile = (projectId, filePath, folderName) => connection.UploadFile(folderPath, filePath, folderName);
            _ralnoTo.DeleteFolder = (projectId, folderId) => connection.DeleteFolder(projectId, folderId);
            _ralnoTo.DeleteFile = (projectId, fileId) => connection.DeleteFile(projectId, fileId);
            _ralnoTo.CheckUserHavingUploadPermissions = (projectId, user) => connection.CheckUserHavingUploadPermissions(projectId, user);

            return ConstantTable.Get(12712) != 0;
        }

        public bool IsSupportedPath(string folderId)
        {
            return ConstantTable.Get(12716) != 0;
        }

        public void SyncFiles(SyncContext context, FileSync.FolderInfo folder, SyncOptions result, bool unattended)
        {
            // Takes over the source's invalid name characters, only when unsupported characters
            // are to be replaced.
            if (context.Configuration.ReplaceUnsupportedChars)
                InvalidNameCharacters = folder.Source.InvalidNameCharacters;
        }

        public string ResolvePath(string folderId, string remoteLocation, bool unattended)
        {
            // Joins folderId, a separator string from StringTable and remoteLocation in that
            // order.
            return ThreeStringConcatenator.Call(folderId, StringTable.Get(33653), remoteLocation);
        }

        public void MarkForDeletion(FileEntry4 entry, bool unattended = false)
        {
            // The entry must come from GetFileItems, whose Source holds a FolderInfo4; any other
            // Source type makes the cast throw InvalidCastException.
            FolderInfo4 item = (FolderInfo4)entry.Source;

            // The boolean result of the delete is discarded.
            _ralnoTo.DeleteFolder(ProjectId, item.uid);
        }

        public void DeleteFile2(string fileId, bool unattended = false)
        {
            bool deleted = _ralnoTo.DeleteFile(ProjectId, fileId);

            // The cache is keyed by project id, so this removes a cached list only when fileId
            // matches one of those keys.
            if (deleted)
                _folderTreeCache.Remove(fileId);

            Log.Debug(deleted ? StringTable.Get(67606) : StringTable.Get(67549), fileId);
        }

        public string UploadFile2(FileEntry4 entry, string targetFolder, string projectId = null, bool unattended = false)
        {
            // Despite its name this method downloads: it fetches the item's url into targetFolder
            // under the entry's file name.
            FolderInfo4 item = (FolderInfo4)entry.Source;

            EnsureInsideFolder(targetFolder, entry.FileName);

            // The path is recorded before the download starts, so it is set for cleanup even if
            // the download throws.
            DownloadFile_ToCleanup = Path.Combine(targetFolder, entry.FileName);

            _ralnoTo.DownloadFile(item.url, DownloadFile_ToCleanup);

            return DownloadFile_ToCleanup;
        }

        /// <summary>
        /// Throws unless name, joined to folder and fully resolved, stays inside folder; an empty
        /// or null folder means the current directory.
        /// </summary>
        private static void EnsureInsideFolder(string folder, string name)
        {
            string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, name));
            // The trailing separator keeps a sibling folder from passing: for base C:\data,
            // C:\data2\x.txt fails against the prefix C:\data\.
            string prefix = basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)
                ? basePath
                : basePath + System.IO.Path.DirectorySeparatorChar;

            // The comparison ignores case; for folder C:\data and name ..\x.txt the full path is
            // C:\x.txt, which lacks the prefix, so the call throws.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("The file name resolves to a location outside the target folder: " + name);
        }

        public bool HasChanges()
        {
            return ConstantTable.Get(12748) != 0;
        }

        public bool FileExists(string fileId, bool includeHidden = false, bool unattended = false)
        {
            return ConstantTable.Get(12752) != 0;
        }

        public FileEntry4[] GetFileItems(string folderId, ConfigFileSyncMapping configFileSyncMapping, bool includeHidden = false, bool unattended = false)
        {
            // With includeHidden the filter keeps top-level items whose parentFolderId is null
            // instead of the children of folderId; Source keeps the raw item so MarkForDeletion
            // and UploadFile2 can cast it back.
            return GetFolderItems(ProjectId, ConstantTable.Get(12756) != 0)
                .Where(item => includeHidden ? item.parentFolderId == null : item.parentFolderId == folderId)
                .Select(item => new FileEntry4
                {
                    FileName = DecodeName(item.name),
                    SourceFileId = item.uid.ToString(),
                    Source = item
                })
                .ToArray();
        }

        public string ReadFileText(string folderId, bool includeHidden = false, bool unattended = false)
        {
            FolderRef2 folder = GetFolderRefs(ProjectId, ConstantTable.Get(12760) != 0)
                .Where(f => f.Uid != null ? f.Uid == folderId : ConstantTable.Get(78120) != 0)
                .FirstOrDefault();

            string name = folder?.Name;

            // When no ref matches, the folderId itself is normalized and returned as the name.
            return NormalizeName(name ?? folderId);
        }

        public string DownloadFile2(string projectId, string folderPath = null, bool includeHidden = false, bool unattended = false)
        {
            // With includeHidden the id is looked up among the service's projects rather than
            // among folder refs.
            if (includeHidden)
            {
                List<Collaboration> collaborations = _ralnoTo.GetProjects().data;

                Collaboration collaboration = collaborations
                    .Where(c => c.uid != null ? c.uid == projectId : ConstantTable.Get(78124) != 0)
                    .FirstOrDefault();

                string collaborationName = collaboration?.name;

                return NormalizeName(collaborationName);
            }

            FolderRef2 folder = GetFolderRefs(ProjectId, ConstantTable.Get(12764) != 0)
                .Where(f => f.Uid != null ? f.Uid == projectId : ConstantTable.Get(78128) != 0)
                .FirstOrDefault();

            string name = folder?.Name;

            return NormalizeName(name ?? projectId);
        }

        public string[] ListFileNames(string folderId, string projectId = null, bool includeHidden = false, bool unattended = false)
        {
            // With includeHidden only refs whose ParentFolderId is an empty string are kept;
            // otherwise only the children of folderId are kept.
            IEnumerable<FolderRef2> folders = GetFolderRefs(ProjectId, ConstantTable.Get(12768) != 0)
                .Where(f => f.Uid != null
                    ? (includeHidden ? f.ParentFolderId == "" : f.ParentFolderId == folderId)
                    : ConstantTable.Get(78132) != 0);

            // Results are ordered by folder name, but the ids are returned rather than the names.
            return folders
                .OrderBy(f => f.Name)
                .Select(f => f.Uid.ToString())
                .ToList()
                .ToArray();
        }

        public ChildItem[] GetEntries(string extension)
        {
            // Keeps only the projects whose uid equals the argument, then returns them as id and
            // name pairs sorted by name.
            IEnumerable<Collaboration> collaborations = _ralnoTo.GetProjects().data
                .Where(c => c.uid == extension);

            return collaborations
                .OrderBy(c => c.name)
                .Select(c => new ChildItem
                {
                    Id = c.uid.ToString(),
                    Name = c.name.ToString()
                })
                .ToList()
                .ToArray();
        }

        public ChildItem[] GetAllEntries(string parentId = null)
        {
            return null;
        }

        public string GetFolderPath(string projectId = null)
        {
            return null;
        }

        public void RemoveFile(string projectId)
        {
        }

        public bool IsFolderItem(FileEntry4 entry)
        {
            return ConstantTable.Get(12772) != 0;
        }

        public bool IsSupportedExtension(string fileId)
        {
            return ConstantTable.Get(12776) != 0;
        }

        public void RefreshFolder(string folderId, bool unattended = false)
        {
        }

        public string EncodeName(string name)
        {
            return name;
        }

        public bool ShouldSkipItem(bool unattended, FileEntry4 local, FileEntry4 remote)
        {
            // The extension is taken from the local entry's file name only; the remote entry is
            // not examined.
            FileInfo file = new FileInfo(local.FileName.ToString());

            // Contains uses ordinal, case-sensitive string equality, so an extension that differs
            // only in case from a listed one counts as unsupported.
            if (!SupportedExtensions.Contains(file.Extension))
            {
                Log.WarnFormat(StringTable.Get(67671), local.FileName);

                return ConstantTable.Get(12780) != 0;
            }

            return ConstantTable.Get(12784) != 0;
        }

        public bool IsValidName(string name)
        {
            return ConstantTable.Get(12788) != 0;
        }

        /// <summary>
        /// A new array is built from StringTable on every access.
        /// </summary>
        private string[] SupportedExtensions => new[]
        {
            StringTable.Get(67734),
            StringTable.Get(67743),
            StringTable.Get(67752),
            StringTable.Get(67763),
            StringTable.Get(67772),
            StringTable.Get(67781),
            StringTable.Get(67790),
            StringTable.Get(67799),
            StringTable.Get(67808),
            StringTable.Get(67817),
            StringTable.Get(67826),
            StringTable.Get(67837),
            StringTable.Get(67846),
            StringTable.Get(67855),
            StringTable.Get(67864),
            StringTable.Get(67873),
            StringTable.Get(67884),
            StringTable.Get(67893),
            StringTable.Get(67904),
            StringTable.Get(57932),
            StringTable.Get(67913),
            StringTable.Get(67922),
            StringTable.Get(67931),
            StringTable.Get(67940),
            StringTable.Get(67949),
            StringTable.Get(67958),
            StringTable.Get(67967),
            StringTable.Get(67976),
            StringTable.Get(67987)
        };

        public string BuildDestinationPath(string folderName, string filePath, FileSyncInfo syncInfo, FileEntry4 remote, bool unattended = false)
        {
            // Uploads filePath into folderName through the service and returns the string the
            // service gives back.
            return _ralnoTo.UploadFile(ProjectId, filePath, folderName);
        }

        public (bool, string) CheckUploadPermission()
        {
            return _ralnoTo.CheckUserHavingUploadPermissions(ProjectId, UserId);
        }

        private List<FolderInfo4> GetFolderItems(string projectId, bool forceReload = false)
        {
            // A null or empty argument falls back to ProjectId; if both are null, the dictionary
            // lookup throws ArgumentNullException.
            projectId = string.IsNullOrEmpty(projectId) ? ProjectId : projectId;

            List<FolderInfo4> folderTree;

            // On a cache miss the project's attachment list is fetched once and stored under that
            // project id.
            if (!_folderTreeCache.TryGetValue(projectId, out folderTree))
            {
                folderTree = _ralnoTo.GetAttachments(projectId).data;

                _folderTreeCache.Add(projectId, folderTree);
            }

            // A forced reload drops the entry and fetches again, so with a cold cache and
            // forceReload set the service is called twice.
            if (forceReload)
            {
                _folderTreeCache.Remove(projectId);

                folderTree = _ralnoTo.GetAttachments(projectId).data;

                _folderTreeCache.Add(projectId, folderTree);
            }

            return folderTree;
        }

        /// <summary>
        /// Holds one delegate per remote operation, letting the provider call the client without
        /// referring to its type; only seven of the nine are assigned in TryConnect.
        /// </summary>
        private sealed class ServiceCallbacks
        {
            public GetFolderHandler GetFolder { get; set; }

            public GetAttachmentsHandler GetAttachments { get; set; }

            public DeleteFolderHandler DeleteFolder { get; set; }

            public DeleteFileHandler DeleteFile { get; set; }

            public GetFilesHandler GetFiles { get; set; }

            public DownloadFileHandler DownloadFile { get; set; }

            public UploadFileHandler UploadFile { get; set; }

            public GetProjectsHandler GetProjects { get; set; }

            public CheckUploadPermissionsHandler CheckUserHavingUploadPermissions { get; set; }

            public delegate bool DeleteFolderHandler(string projectId, string folderId);

            public delegate bool DeleteFileHandler(string projectId, string fileId);

            public delegate CollaborationPage GetProjectsHandler();

            public delegate string UploadFileHandler(string projectId, string filePath, string folderName);

            public delegate FolderPage GetFilesHandler(string projectId, string folderId);

            public delegate void DownloadFileHandler(string downloadUrl, string filePath);

            public delegate (bool, string) CheckUploadPermissionsHandler(string projectId, string userId);

            public delegate FolderPage GetAttachmentsHandler(string projectId);

            public delegate FolderInfo4 GetFolderHandler(string projectId, string folderId);
        }
    }
}
