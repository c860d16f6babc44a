/*
 * Adapts a remote folder-and-file connection to the sync integration interface, so that sync code
 * can list, read, create, upload, download and delete items by numeric id. Paths and ids arrive as
 * strings, which IdParser turns into longs, and results go back out as strings through
 * ExpiryWrapper. TryConnect must run first: it binds every entry of the nested Callbacks holder to
 * closures over the chosen connection and root path, and every other remote operation calls
 * through those delegates. Folder reads for names and paths are cached per object, and the
 * downloaded local file is tracked so that Cleanup can remove it.
 */
using Talnelia._360Sync;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;
using System.Collections.Generic;
using System.Linq;
using System;

namespace App
{
    internal sealed class CloudFileIntegration : PathNormalizerBase, IIntegrationSource
    {

        private Logger logger;
        private string downloadFileToCleanup;
        private string[] additionalFilesToCleanup;
        /// <summary>
        /// Starts with all nine delegates null and is filled only by TryConnect, so calling any
        /// remote method before a successful connect invokes a null delegate and throws
        /// NullReferenceException.
        /// </summary>
        private Callbacks callbacks = new Callbacks();

        public System.Type ConnectionType2
        {
            get
            {
                return TypeResolver2.Call(BluebeamDataSourceHandle.GetTypeHandle());
            }
        }

        public Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements Requirements
        {
            get
            {
                return (Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements)FeatureFlags.Get(12324);
            }
        }

        public string IntegrationName
        {
            get
            {
                return RequirementConverter.Call((Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements)FeatureFlags.Get(12328));
            }
        }

        public string[] RequiredFiles
        {
            get
            {
                // The array's length comes from one flag value and only the slot at another flag's
                // index is filled, so any other slots stay null.
                string[] array = StringArrayFactory.CreateStringArray(FeatureFlags.Get(12332));
                array[FeatureFlags.Get(12336)] = StringTable2.Get(65158);
                return array;
            }
        }

        public bool IsConnected
        {
            get
            {
                return FeatureFlags.Get(12340) != 0;
            }
        }

        public Logger Log
        {
            get
            {
                return logger;
            }
            set
            {
                logger = value;
            }
        }

        public string DownloadFile_ToCleanup
        {
            get
            {
                return downloadFileToCleanup;
            }
            set
            {
                downloadFileToCleanup = value;
            }
        }

        public string[] AdditionalFiles_ToCleanup
        {
            get
            {
                return additionalFilesToCleanup;
            }
            set
            {
                additionalFilesToCleanup = value;
            }
        }

        public string[] UnsupportedFileExtensions
        {
            get
            {
                return System.Array.Empty<string>();
            }
        }

        public long? UnsupportedFileSize
        {
            get
            {
                // Narrowing to an unsigned 32-bit value before widening to long means the reported
                // size limit is never negative.
                return new long?((uint)FeatureFlags.Get(12348));
            }
        }

        public long? MinFileSize
        {
            get
            {
                // Starts as null and is passed by reference, so the resetter alone decides whether
                // a value or null comes back.
                long? @null = default;
                NullableLongResetter.ResetNullableLong(ref @null);
                return @null;
            }
        }

        /// <summary>
        /// Keyed by folder id and filled only by GetCachedFolder; nothing in this class removes
        /// entries, so a folder read once is served from here for the rest of the object's life,
        /// even after DeleteFile2.
        /// </summary>
        private System.Collections.Generic.Dictionary<long, BluebeamFolder> folderCache;

        public CloudFileIntegration()
        {
            this.folderCache = new System.Collections.Generic.Dictionary<long, BluebeamFolder>();
        }

        public bool IsSupportedPath(string path)
        {
            return FeatureFlags.Get(12352) != 0;
        }

        public void SyncFiles(SyncContext context, Talnelia._360Sync.WindowsSync.FileSync.FolderInfo folderInfo, Talnelia._360Sync.WindowsSync.FileSync.SyncOptions options, bool flag)
        {
            // Invalid-character replacement is switched on only when the sync configuration asks
            // for it, and the characters then come from the destination's own invalid-name set;
            // otherwise the base normalizer is left as it was.
            if (ConfigFileSyncReplaceUnsupportedCharsReader.Invoke(SyncConfigurationReader.Invoke(context)))
            {
                PathNormalizerBaseCharsToReplaceSetter.Invoke(this, FolderInfoDestinationReader.Invoke(folderInfo).InvalidNameCharacters);
            }
        }

        public string ResolvePath(string parentId, string name, bool createIfMissing)
        {
            // The parent path is parsed as a folder id, and the callback gets or creates the named
            // child under it; the child's id, not its name, is what the caller receives as the
            // resolved path.
            long folderId = BluebeamFolderIdReader.Invoke(this.callbacks.CreateFolder(IdParser.Call(parentId), name));
            return ExpiryWrapper.Call(ref folderId);
        }

        public void MarkForDeletion(FileEntry4 entry, bool force = false)
        {
            // The entry's stored source is cast back to the raw folder entry so that its service
            // id can be passed to the file-delete callback.
            FolderEntry folderEntry = OpaqueCastF.Cast(FileIdReader.Invoke(entry));
            bool deleted = this.callbacks.DeleteFile(EntryIdReader.Invoke(folderEntry));
        }

        public void DeleteFile2(string path, bool force = false)
        {
            // The path is taken to be a folder id, so this removes a whole remote folder rather
            // than a single file.
            bool deleted = this.callbacks.DeleteFolder(IdParser.Call(path));
        }

        public string UploadFile2(FileEntry4 entry, string targetDirectory, string rootPath = null, bool force = false)
        {
            FolderEntry folderEntry = OpaqueCastF.Cast(FileIdReader.Invoke(entry));
            // Builds a local path from the target directory and the entry's file name; the slot
            // indexes come from flag values.
            var sourcePath = StringArrayFactory.CreateStringArray(FeatureFlags.Get(12356));
            sourcePath[FeatureFlags.Get(12360)] = targetDirectory;
            sourcePath[FeatureFlags.Get(12364)] = FileEntry4FileNameReader.Invoke(entry);
            // The combined path must be stored before the download, because the download and the
            // return value both read it back from the same place.
            CleanupFileSetter.Call(this, PathPartsCombiner.Concat(sourcePath));

            this.callbacks.DownloadFile(CleanupFileReader.Call(this), EntryIdReader.Invoke(folderEntry));

            return CleanupFileReader.Call(this);
        }

        public void Cleanup()
        {
            // Removes the file recorded by the last UploadFile2, then resets the record to the
            // default path.
            Talnelia._360Sync.WindowsSync.FileSync.RemoveFile(CleanupFileReader.Call(this), FeatureFlags.Get(12368) != 0);
            CleanupFileSetter.Call(this, DefaultPath.Value);
        }

        /// <summary>
        /// Whether the folder with this id can be read from the service.
        /// </summary>
        public bool FileExists(string path, bool recursive = false, bool force = false)
        {
            return this.callbacks.GetFolder(IdParser.Call(path)) != null;
        }

        public bool HasChanges()
        {
            return FeatureFlags.Get(12372) != 0;
        }

        /// <summary>
        /// Each remote file becomes a FileEntry4 through ToFileEntry, and ToArray runs the
        /// connection query at once rather than deferring it.
        /// </summary>
        public FileEntry4[] GetFileItems(string path, Talnelia._360Sync.WindowsSync.ConfigFileSyncMapping mapping, bool recursive = false, bool force = false)
        {
            var folderId = IdParser.Call(path);

            var allFiles = this.callbacks.GetFiles(folderId);
            var retVal = allFiles.Select(ToFileEntry).ToArray();

            return retVal;
        }

        public string ReadFileText(string path, bool recursive = false, bool force = false)
        {
            // Returns the folder's normalized path; both this and DownloadFile2 go through the
            // cache, so repeated calls for the same id reach the connection only once.
            var retVal = this.GetCachedFolder(path);
            return this.NormalizeName(BluebeamFolderPathReader.Invoke(retVal));
        }

        public string DownloadFile2(string path, string rootPath = null, bool recursive = false, bool force = false)
        {
            var retVal = this.GetCachedFolder(path);
            // Returns the folder's normalized name, not a local file path.
            return this.NormalizeName(FolderNameReader.Invoke(retVal));
        }

        public string[] ListFileNames(string path, string rootPath = null, bool recursive = false, bool force = false)
        {
            var folderId = IdParser.Call(path);
            var folders = this.callbacks.GetSubFolders(folderId);
            // Yields each sub-folder's id as a string, so callers get ids they can pass back into
            // the other methods, not display names.
            return folders.Select(folder =>
            {
                long id = BluebeamFolderIdReader.Invoke(folder);
                return ExpiryWrapper.Call(ref id);
            }).ToArray();
        }

        public bool IsFolderItem(FileEntry4 entry)
        {
            FolderEntry folderEntry = OpaqueCastF.Cast(FileIdReader.Invoke(entry));
            // When the entry-state check is false, the locked flag is turned into 0 or 1 and
            // compared with a flag value; otherwise the result is taken straight from another
            // flag.
            if (!EntryStateReader.Invoke(folderEntry))
            {
                return (FolderEntryLockedReader.Invoke(folderEntry) ? 1 : 0) == FeatureFlags.Get(12376);
            }
            return FeatureFlags.Get(12380) != 0;
        }

        public bool IsSupportedExtension(string path)
        {
            return FeatureFlags.Get(12384) != 0;
        }

        public bool TryConnect(Talnelia._360Sync.Platform.Extension.IIntegrationConnection[] connections, string rootPath, string path, string targetPath, bool flag, string connectionName, string[] settings, string scope = null)
        {
            // Picks the connection whose name matches connectionName from the supplied list.
            var connection = Talnelia._360Sync.Platform.Extension.IntegrationExtensions.GetConnection<BluebeamConnection>(connections, connectionName, null);

            // With no matching connection the failure is logged with this integration's name and
            // no callbacks are touched, so any earlier binding, or none, stays in place.
            if (connection == null)
            {
                ErrorReporter.Invoke(CloudFileIntegrationLogReader.Call(this),
                    StringTable2.Get(63524), this.IntegrationName);
                return FeatureFlags.Get(12388) != 0;
            }

            // Each closure captures both the connection and rootPath, so every later remote call
            // works under the root given here; calling TryConnect again replaces all nine
            // bindings.
            this.callbacks.GetFolder = folderId =>
            {
                return connection.GetFolder(rootPath, folderId);
            };

            this.callbacks.GetSubFolders = parentFolderId =>
            {
                return connection.GetFolderItems(rootPath, parentFolderId);
            };

            this.callbacks.CreateFolder = (parentFolderId, folderName) =>
            {
                // Get-or-create means an existing folder with that name under the parent is
                // returned instead of a duplicate being made.
                return connection.GetOrCreateFolder(rootPath, folderName, StringTable2.Get(310907), parentFolderId);
            };

            this.callbacks.DeleteFolder = folderId =>
            {
                return connection.DeleteFolder(rootPath, folderId);
            };

            this.callbacks.GetFiles = folderId =>
            {
                return connection.GetFolderFiles(rootPath, folderId);
            };

            this.callbacks.GetFile = fileId =>
            {
                return connection.GetFile(rootPath, fileId);
            };

            this.callbacks.DeleteFile = fileId =>
            {
                return connection.DeleteFile(rootPath, fileId);
            };

            this.callbacks.DownloadFile = (filePath, fileId) =>
            {
                // Adapts the argument order: the callback takes the local path first, while the
                // connection takes the root, then the file id, then the local target path.
                connection.DownloadFile(rootPath, fileId, filePath);
            };

            // The out parameter cannot be assigned from inside the call directly through the
            // lambda's own out, so the id is received in a local and copied out; the remote file
            // name is taken from the local path.
            this.callbacks.UploadFile = (string filePath, long folderId, out long uploadedFileId) =>
            {
                long newFileId;
                bool uploaded = connection.UploadFile(filePath, FileNameExtractor.Call(filePath), rootPath, out newFileId, StringTable2.Get(310958), folderId);
                uploadedFileId = newFileId;
                return uploaded;
            };

            return FeatureFlags.Get(12392) != 0;
        }

        public void RefreshFolder(string path, bool force = false)
        { }

        /// <summary>
        /// Names pass through unchanged on the way out, while ToFileEntry still runs DecodeName on
        /// incoming names.
        /// </summary>
        public string EncodeName(string name)
        {
            return name;
        }

        public bool ShouldSkipItem(bool flag, FileEntry4 source, FileEntry4 target)
        {
            return FeatureFlags.Get(12396) != 0;
        }

        public bool IsValidName(string name)
        {
            return FeatureFlags.Get(12400) != 0;
        }

        public string BuildDestinationPath(string targetFolderId, string filePath, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo syncInfo, FileEntry4 existingEntry, bool force = false)
        {
            long uploadedFileId;
            // Uploads the local file into the folder whose id is the target path; a false result
            // is turned into an exception, so callers never get a path for a failed upload.
            if (!this.callbacks.UploadFile(filePath, IdParser.Call(targetFolderId), out uploadedFileId))
            {
                throw ExceptionFactory.Call(StringTable2.Get(65189));
            }

            // The new file is read back by the id the upload returned, and the id reported by that
            // fetched entry is what gets returned.
            var retVal = EntryIdReader.Invoke(this.callbacks.GetFile(uploadedFileId));
            return ExpiryWrapper.Call(ref retVal);
        }

        public ChildItem[] GetEntries(string rootPath)
        {
            // Returns null rather than an empty array, so callers must check for null before
            // enumerating.
            return null;
        }

        public ChildItem[] GetAllEntries(string scope = null)
        {
            return null;
        }

        public string GetFolderPath(string rootPath = null)
        {
            return null;
        }

        public void RemoveFile(string path)
        {
        }

        /// <summary>
        /// Loads a folder through the cache, calling the connection only on a miss.
        /// </summary>
        private BluebeamFolder GetCachedFolder(string path)
        {
            var folderId = IdParser.Call(path);
            BluebeamFolder retVal;
            if (!folderCache.TryGetValue(folderId, out retVal))
            {
                retVal = this.callbacks.GetFolder(folderId);
                // The entry is stored under the id that the fetched folder reports, so later hits
                // depend on that id matching the requested one.
                DictionaryValueSetter.Invoke(folderCache, BluebeamFolderIdReader.Invoke(retVal), retVal);
            }

            return retVal;
        }

        private FileEntry4 ToFileEntry(FolderEntry entry)
        {
            var retVal = new FileEntry4();
            // Remote names are decoded by the base normalizer before they become sync file names.
            FileEntry4FileNameSetter.Invoke(retVal, DecodeName(FolderEntryNameReader.Invoke(entry)));
            long fileId = EntryIdReader.Invoke(entry);
            // The service id, turned into a string, serves as the version identifier.
            FileEntry4VersionIdentifierSetter.Invoke(retVal, ExpiryWrapper.Call(ref fileId));
            // The raw remote entry is kept on the result so that later calls can recover the
            // service id from it.
            FileEntry4SourceSetter.Invoke(retVal, entry);
            retVal.Metadata = EntryMetadataReader.Invoke(entry);
            // The remote size is multiplied by a flag value before being stored as the file size.
            FileSizeSetter.Invoke(retVal, new long?(FolderEntrySizeReader.Invoke(entry) * FeatureFlags.Get(12404)));
            return retVal;
        }

        /// <summary>
        /// Holds one delegate per remote operation so that the outer methods are written against
        /// delegates and bound to a concrete connection only when TryConnect runs.
        /// </summary>
        private sealed class Callbacks
        {
            private GetFilesHandler getFiles;
            private GetFileHandler getFile;
            private GetFolderHandler getFolder;
            private GetSubFoldersHandler getSubFolders;
            private CreateFolderHandler createFolder;
            private DeleteFolderHandler deleteFolder;
            private DeleteFileHandler deleteFile;
            private DownloadFileHandler downloadFile;
            private UploadFileHandler uploadFile;

            public GetFilesHandler GetFiles
            {
                get
                {
                    return getFiles;
                }
                set
                {
                    getFiles = value;
                }
            }

            public GetFileHandler GetFile
            {
                get
                {
                    return getFile;
                }
                set
                {
                    getFile = value;
                }
            }

            public GetFolderHandler GetFolder
            {
                get
                {
                    return getFolder;
                }
                set
                {
                    getFolder = value;
                }
            }

            public GetSubFoldersHandler GetSubFolders
            {
                get
                {
                    return getSubFolders;
                }
                set
                {
                    getSubFolders = value;
                }
            }

            public CreateFolderHandler CreateFolder
            {
                get
                {
                    return createFolder;
                }
                set
                {
                    createFolder = value;
                }
            }

            public DeleteFolderHandler DeleteFolder
            {
                get
                {
                    return deleteFolder;
                }
                set
                {
                    deleteFolder = value;
                }
            }

            public DeleteFileHandler DeleteFile
            {
                get
                {
                    return deleteFile;
                }
                set
                {
                    deleteFile = value;
                }
            }

            public DownloadFileHandler DownloadFile
            {
                get
                {
                    return downloadFile;
                }
                set
                {
                    downloadFile = value;
                }
            }

            public UploadFileHandler UploadFile
            {
                get
                {
                    return uploadFile;
                }
                set
                {
                    uploadFile = value;
                }
            }

            public delegate FolderEntry GetFileHandler(long fileId);
            public delegate bool DeleteFolderHandler(long folderId);
            public delegate void DownloadFileHandler(string filePath, long fileId);
            public delegate BluebeamFolder CreateFolderHandler(long parentFolderId, string folderName);
            public delegate IEnumerable<BluebeamFolder> GetSubFoldersHandler(long parentFolderId);
            public delegate bool DeleteFileHandler(long fileId);
            public delegate BluebeamFolder GetFolderHandler(long folderId);
            /// <summary>
            /// Returns success as bool and the new remote file's id through the out parameter,
            /// which BuildDestinationPath then uses to read the file back.
            /// </summary>
            public delegate bool UploadFileHandler(string filePath, long folderId, out long uploadedFileId);
            public delegate IEnumerable<FolderEntry> GetFilesHandler(long folderId);
        }
    }
}
