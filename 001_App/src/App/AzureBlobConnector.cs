/*
 * Adapts a blob storage service to the IIntegrationSource contract that the file sync engine
 * drives. TryConnect must run first: it picks the BlobStorageService and the container that every
 * later call uses. Folder listings come from Connection.ReadCached and are kept in folderCache,
 * keyed by folder path. Those listings feed path resolution, file enumeration and name lookups.
 * Blobs are written to a local folder and local files are sent back through the connection. The
 * local paths are kept in DownloadFile_ToCleanup and AdditionalFiles_ToCleanup so they can be
 * removed later. Most capability queries return fixed flags read from ConstantTable instead of
 * checking the storage.
 */
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using static Talnelia._360Sync.WindowsSync.FileSync;
using WelvaVia.Logging;
using Azure.Storage.Blobs.Models;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace App
{
    internal sealed class AzureBlobConnector : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Stays null until TryConnect finds a BlobStorageService, and the methods below
        /// dereference it without a null check, so a successful TryConnect is a precondition for
        /// them.
        /// </summary>
        private BlobStorageService connection = default(BlobStorageService);
        internal BlobStorageService Connection
        {
            get => connection;
            set => connection = value;
        }

        /// <summary>
        /// Keyed by folder path, with null or empty paths stored under the empty string. No shown
        /// code removes entries, and RefreshFolder does nothing, so a listing stays cached for the
        /// life of this object.
        /// </summary>
        private readonly Dictionary<string, BlobFolder> folderCache = new Dictionary<string, BlobFolder>();

        /// <summary>
        /// Converts a table value to the enum's name. TryConnect puts this text in its warning when
        /// no connection is found.
        /// </summary>
        public string IntegrationName => ((IntegrationExtensions.Requirements)ConstantTable.Get(12168)).ToString();

        public Type ConnectionType2 => Type.GetTypeFromHandle(PolicyTypeHandle.GetTypeHandle());

        public IntegrationExtensions.Requirements Requirements => (IntegrationExtensions.Requirements)ConstantTable.Get(12172);

        public string[] RequiredFiles => Array.Empty<string>();

        /// <summary>
        /// Reads a fixed table flag and does not look at whether Connection is set.
        /// </summary>
        public bool IsConnected => ConstantTable.Get(12176) != 0;

        public Logger Log { get; set; }

        public string ContainerName { get; set; }

        /// <summary>
        /// Set by UploadFile2 to the local path it wrote and reset to null by Cleanup.
        /// </summary>
        public string DownloadFile_ToCleanup { get; set; }
        /// <summary>
        /// Grows by one path each time BuildDestinationPath makes a renamed copy. Cleanup does not
        /// clear or delete these files.
        /// </summary>
        public string[] AdditionalFiles_ToCleanup { get; set; }

        /// <summary>
        /// Null returns all valid file sizes
        /// </summary>
        public long? UnsupportedFileSize
        {
            get { long? result = null; return result; }
        }

        /// <summary>
        /// Null returns all valid file sizes
        /// </summary>
        public long? MinFileSize
        {
            get { long? result = null; return result; }
        }
        /// <summary>
        /// A new empty array on every read, so no extension is excluded.
        /// </summary>
        public string[] UnsupportedFileExtensions { get => new string[] { }; }

        public bool IsSupportedPath(string LocalDataPath)
        {
            return ConstantTable.Get(12184) != 0;
        }

        /// <summary>
        /// Only copies the destination's invalid name characters into CharsToReplace when a
        /// configuration exists and asks for replacement. That set then drives the name check in
        /// ResolvePath, the renaming in BuildDestinationPath and EncodeName.
        /// </summary>
        public void SyncFiles(SyncContext Context, FileSync.FolderInfo Folder, FileSync.SyncOptions Options, bool IsInternal)
        {
            if (Context.Configuration != null)
            {
                if (Context.Configuration.ReplaceUnsupportedChars)
                {
                    CharsToReplace = Folder.Destination.InvalidNameCharacters;
                }
            }
        }

        /// <summary>
        /// Looks up the connection by PartType. With none found it logs a warning and returns a
        /// table flag; otherwise it stores the container through this.ContainerName, because the
        /// parameter has the same name. Category, filter, keyword and folder arguments are not
        /// read.
        /// </summary>
        public bool TryConnect(IIntegrationConnection[] AllConnections, string ContainerName, string Category, string TypeProcessedInFilter, bool IsInternal, string PartType, string[] KeywordsToAddToNewFile, string WorkingFolder = null)
        {
            Connection = AllConnections.GetConnection<BlobStorageService>(PartType, null);
            if (Connection == null)
            {
                Log.WarnFormat(StringTable.Get(63524), IntegrationName);
                return ConstantTable.Get(12188) != 0;
            }

            this.ContainerName = ContainerName;
            return ConstantTable.Get(12192) != 0;
        }

        /// <summary>
        /// Consults folderCache only when DownloadIfMissing is true; when it is false the listing
        /// is always read again from Connection.ReadCached. A null result is returned but not
        /// cached, so the next call asks the connection again.
        /// </summary>
        private BlobFolder GetFilterObjectFromCache(string Category, bool DownloadIfMissing = true)
        {
            if (string.IsNullOrEmpty(Category)) Category = "";

            BlobFolder obj = default(BlobFolder);
            if (DownloadIfMissing)
            {
                if (folderCache.TryGetValue(Category, out obj)) return obj;
            }

            // Explicit cast, so a listing of any other BlobFolder subtype throws
            // InvalidCastException.
            DetailedBlobFolder item = (DetailedBlobFolder)Connection.ReadCached(Category, ContainerName);
            if (item != null)
            {
                // Overwrites any earlier entry for the same key, which refreshes it after a forced
                // read.
                folderCache[Category] = item;
            }

            return item;
        }

        /// <summary>
        /// Rejects a name containing any of CharsToReplace by logging it and throwing
        /// ArgumentException. It then looks for the joined path among the folder's subfolder names,
        /// using a comparison mode taken from the table. A match is returned as stored in the
        /// listing, otherwise the joined path itself.
        /// </summary>
        public string ResolvePath(string Folder, string Name, bool Strict = false)
        {
            string targetName = null;
            if (Name.IndexOfAny(CharsToReplace) != ConstantTable.Get(12196))
            {
                Log.ErrorFormat(StringTable.Get(63593), Name);
                throw new ArgumentException(StringTable.Get(63690));
            }

            // Example: Folder "docs" and Name "a.txt" give "docs", the separator string and
            // "a.txt" joined; an empty Folder gives just "a.txt".
            targetName = string.IsNullOrEmpty(Folder) ? Name : string.Concat(Folder, StringTable.Get(33653), Name);
            string existing = GetFilterObjectFromCache(Folder, ConstantTable.Get(12200) != 0).Folders
                .FirstOrDefault(candidate => string.Equals(candidate, targetName, (StringComparison)ConstantTable.Get(78108)));
            if (existing != null)
            {
                Log.Info(string.Concat(StringTable.Get(63779), Name, StringTable.Get(63854)));
                return existing;
            }

            targetName = string.IsNullOrEmpty(Folder) ? Name : string.Concat(Folder, StringTable.Get(33653), Name);
            return targetName;
        }

        /// <summary>
        /// Only checks that the blob's key exists in the container and logs an error if it does
        /// not; nothing is removed and Preview is not read.
        /// </summary>
        public void MarkForDeletion(FileEntry4 Item, bool Preview = false)
        {
            BlobItem blob = (BlobItem)Item.Source;
            if (!Connection.HasKey(blob.Name, ContainerName))
            {
                Log.ErrorFormat(StringTable.Get(65010), blob.Name);
            }
        }

        /// <summary>
        /// A failed removal is logged, not thrown, so callers cannot see it from the return.
        /// </summary>
        public void DeleteFile2(string LocalDataPath, bool Preview = false)
        {
            if (!Connection.RemoveKey(LocalDataPath, ContainerName))
            {
                Log.ErrorFormat(StringTable.Get(65083), LocalDataPath);
            }
        }

        /// <summary>
        /// Writes the blob to DownloadFolder under Item.FileName in the container stored by
        /// TryConnect, because the ContainerName parameter is bypassed with this. The path is
        /// returned whether or not the write succeeded; a failure is only logged.
        /// </summary>
        public string UploadFile2(FileEntry4 Item, string DownloadFolder, string ContainerName = null, bool Preview = false)
        {
            BlobItem blob = (BlobItem)Item.Source;
            DownloadFile_ToCleanup = Path.Combine(DownloadFolder, Item.FileName);
            if (!Connection.TryWriteValue(blob.Name, DownloadFile_ToCleanup, this.ContainerName))
            {
                Log.ErrorFormat(StringTable.Get(64071), blob);
            }
            return DownloadFile_ToCleanup;
        }

        /// <summary>
        /// Deletes the last downloaded local file and clears the path.
        /// </summary>
        public void Cleanup()
        {
            // Resetting to null means a second Cleanup passes null to RemoveFile.
            FileSync.RemoveFile(DownloadFile_ToCleanup, true);
            DownloadFile_ToCleanup = null;
        }

        /// <summary>
        /// When CharsToReplace is set and DecodeName changes the file name, the local file is
        /// copied beside itself under the decoded name, and that copy is sent instead. The copy is
        /// recorded for later cleanup. Any failure is logged and rethrown, wrapped with the local
        /// and destination paths and the original exception as inner.
        /// </summary>
        public string BuildDestinationPath(string DestinationPath, string LocalFile, FileSyncInfo SyncInfo, FileEntry4 Item, bool Preview = false)
        {
            try
            {
                string uploadFile = LocalFile;
                string renamedFile = string.Empty;
                if (!CollectionUtilities.IsNullOrEmpty<char>(CharsToReplace))
                {
                    string fileName = Path.GetFileName(LocalFile);
                    string decodedName = DecodeName(fileName);
                    if (decodedName != fileName)
                    {
                        renamedFile = Path.Combine(Path.GetDirectoryName(LocalFile), decodedName);
                        File.Copy(LocalFile, renamedFile, ConstantTable.Get(12220) != 0);
                        if (AdditionalFiles_ToCleanup == null)
                        {
                            AdditionalFiles_ToCleanup = new string[] { renamedFile };
                        }
                        else
                        {
                            // Arrays cannot grow, so the path is appended by copying to a list and
                            // back, keeping earlier order.
                            List<string> files = AdditionalFiles_ToCleanup.ToList();
                            files.Add(renamedFile);
                            AdditionalFiles_ToCleanup = files.ToArray();
                        }
                        uploadFile = renamedFile;
                    }
                }
                return Connection.ReadValue(uploadFile, DestinationPath, ContainerName).ToString();
            }
            catch (Exception ex)
            {
                Log.Error(StringTable.Get(64128));
                throw new Exception(string.Concat(StringTable.Get(64167), LocalFile, StringTable.Get(64226), DestinationPath), ex);
            }
        }

        public bool FileExists(string LocalDataPath, bool Recursive = false, bool Preview = false)
        {
            return ConstantTable.Get(12232) != 0;
        }

        /// <summary>
        /// Builds one entry per blob in the folder's Files. Path.GetFileName also splits on '/', so
        /// blob "docs/a.txt" gives "a.txt". A missing LastModified becomes DateTime.MinValue, and
        /// DateTime keeps the clock time while dropping the offset. Source keeps the BlobItem that
        /// MarkForDeletion and UploadFile2 cast back.
        /// </summary>
        public FileEntry4[] GetFileItems(string LocalDataPath, ConfigFileSyncMapping Mapping = null, bool Recursive = false, bool Preview = false)
        {
            List<BlobItem> blobs = GetFilterObjectFromCache(LocalDataPath, ConstantTable.Get(12236) != 0).Files;
            return blobs.Select(blob =>
            {
                FileEntry4 entry = new FileEntry4();
                entry.FileName = Path.GetFileName(blob.Name);
                DateTimeOffset? modified = blob.Properties.LastModified;
                entry.LastModified = modified.HasValue ? modified.Value.DateTime : DateTime.MinValue;
                entry.VersionIdentifier = blob.Properties.ETag.ToString();
                entry.Source = blob;
                entry.FileSize = blob.Properties.ContentLength;
                return entry;
            }).ToArray();
        }

        /// <summary>
        /// Returns the cached folder's Name; no blob content is read here.
        /// </summary>
        public string ReadFileText(string LocalDataPath, bool Recursive = false, bool Preview = false)
        {
            return GetFilterObjectFromCache(LocalDataPath, ConstantTable.Get(12240) != 0).Name;
        }

        public string DownloadFile2(string LocalDataPath, string ContainerName = null, bool Recursive = false, bool Preview = false)
        {
            return GetFilterObjectFromCache(LocalDataPath, ConstantTable.Get(12244) != 0).Name;
        }

        public string[] ListFileNames(string LocalDataPath, string ContainerName = null, bool Recursive = false, bool Preview = false)
        {
            // Unlike the other callers of the cache, a null listing or null Folders yields an
            // empty array instead of an exception.
            BlobFolder folder = GetFilterObjectFromCache(LocalDataPath, ConstantTable.Get(12248) != 0);
            return folder?.Folders?.ToArray() ?? Array.Empty<string>();
        }

        /// <summary>
        /// Reads names from the container passed in, not the stored one. Trim removes the table
        /// characters only at the ends of each name. A null list yields an empty array.
        /// </summary>
        public ChildItem[] GetEntries(string ContainerName)
        {
            IList<ChildItem> entries = new List<ChildItem>();
            List<string> names = Connection.ListNames(ContainerName);
            if (names != null)
            {
                foreach (string name in names)
                {
                    ChildItem entry = new ChildItem();
                    entry.Name = name.Trim(new char[] { (char)ConstantTable.Get(12260) });
                    entry.Id = name.Trim(new char[] { (char)ConstantTable.Get(12272) });
                    entries.Add(entry);
                }
            }
            return entries.ToArray();
        }

        /// <summary>
        /// Returns the argument unchanged, null included.
        /// </summary>
        public string GetFolderPath(string ContainerName = null)
        {
            return ContainerName;
        }

        /// <summary>
        /// Returns null, not an empty array, so callers must check for it.
        /// </summary>
        public ChildItem[] GetAllEntries(string WorkingFolder = null)
        {
            return null;
        }

        public bool IsFolderItem(FileEntry4 Item)
        {
            return ConstantTable.Get(12276) != 0;
        }

        public bool IsSupportedExtension(string LocalDataPath)
        {
            return ConstantTable.Get(12280) != 0;
        }

        public void RefreshFolder(string LocalDataPath, bool Preview = false)
        {
        }

        /// <summary>
        /// With a non-empty CharsToReplace the name is passed through DecodeName; otherwise it is
        /// returned as given.
        /// </summary>
        public string EncodeName(string Name)
        {
            if (!CollectionUtilities.IsNullOrEmpty<char>(CharsToReplace))
            {
                return DecodeName(Name);
            }
            return Name;
        }

        public void RemoveFile(string ContainerName)
        {
        }

        public bool ShouldSkipItem(bool IsInternal, FileEntry4 Source, FileEntry4 Destination)
        {
            return ConstantTable.Get(12284) != 0;
        }

        /// <summary>
        /// Only names that start with one table string and contain the separator string get the
        /// third test; every other name gets a fixed table flag.
        /// </summary>
        public bool IsValidName(string Name)
        {
            if (Name.StartsWith(StringTable.Get(10361)))
            {
                if (Name.Contains(StringTable.Get(33653)))
                {
                    // The presence of the third string becomes 1 or 0 and is compared with a table
                    // constant. For example, a name that contains it yields true only when that
                    // constant is 1.
                    return (Name.Contains(StringTable.Get(47612)) ? 1 : 0) == ConstantTable.Get(12288);
                }
            }
            return ConstantTable.Get(12292) != 0;
        }

        /// <summary>
        /// A fixed table flag; no state is inspected.
        /// </summary>
        public bool HasChanges()
        {
            return ConstantTable.Get(12296) != 0;
        }
    }
}
