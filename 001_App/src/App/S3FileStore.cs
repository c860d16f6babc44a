/*
 * Adapts an S3 bucket, reached through an S3Storage connection picked from the supplied
 * connections, to the IIntegrationSource members used by the sync code. TryConnect must run first,
 * because it sets Connection and BucketName, which most other members pass on to the connection.
 * Folder listings come from Connection.ReadCached and are kept per path in folderCache;
 * ResolvePath, GetFileItems, ReadFileText, DownloadFile2 and ListFileNames all read through
 * GetListing. Local files created along the way are recorded in DownloadFile_ToCleanup and
 * AdditionalFiles_ToCleanup. CharsToReplace, set by SyncFiles, controls name checks and renaming.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon.S3.Model;
using Talnelia._360Sync;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;
using Microsoft.IdentityModel.Tokens;

namespace App
{
    internal sealed class S3FileStore : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Holds the path last returned by UploadFile2. Each call overwrites it, and Cleanup
        /// deletes that file and resets this to null.
        /// </summary>
        public string DownloadFile_ToCleanup { get; set; }
        /// <summary>
        /// Holds the renamed copies made by BuildDestinationPath. This class only appends to it and
        /// never clears it.
        /// </summary>
        public string[] AdditionalFiles_ToCleanup { get; set; }

        internal S3Storage Connection { get; set; }
        public Logger Log { get; set; }
        public string BucketName { get; set; }

        /// <summary>
        /// IntegrationName is built from a fixed requirements value and appears in the connection
        /// and deletion warnings.
        /// </summary>
        public string IntegrationName { get => Integration.GetId((IntegrationExtensions.Requirements)ConstantTable.Get(11908)); }
        public Type ConnectionType2 => typeof(S3Storage);
        public IntegrationExtensions.Requirements Requirements { get => (IntegrationExtensions.Requirements)ConstantTable.Get(11912); }
        public string[] RequiredFiles => Array.Empty<string>();
        public bool IsConnected => ConstantTable.Get(11916) != 0;
        public string[] UnsupportedFileExtensions => Array.Empty<string>();
        public long? UnsupportedFileSize => null;
        public long? MinFileSize => null;

        /// <summary>
        /// Listings keyed by folder path, with null turned into "" first, so null and empty share
        /// one entry. Entries are replaced but never removed.
        /// </summary>
        private readonly Dictionary<string, ListingResult> folderCache = new Dictionary<string, ListingResult>();

        public bool IsSupportedPath(string path) => ConstantTable.Get(11924) != 0;

        /// <summary>
        /// When the configuration asks for replacement, takes the destination's invalid name
        /// characters as CharsToReplace. If Configuration is null or replacement is off,
        /// CharsToReplace keeps whatever value it had.
        /// </summary>
        public void SyncFiles(SyncContext context, FileSync.FolderInfo folder, FileSync.SyncOptions target, bool reConnect)
        {
            if (context.Configuration != null)
            {
                if (context.Configuration.ReplaceUnsupportedChars)
                {
                    CharsToReplace = folder.Destination.InvalidNameCharacters;
                }
            }
        }

        /// <summary>
        /// Only connections, requirementsOverride and bucketName are used. If no S3Storage
        /// connection is found, it logs, returns false and leaves Connection null, with BucketName
        /// unchanged.
        /// </summary>
        public bool TryConnect(IIntegrationConnection[] connections, string bucketName, string path, string localName, bool reConnect, string requirementsOverride, string[] moduleOverrides, string host = null)
        {
            Connection = IntegrationExtensions.GetConnection<S3Storage>(connections, requirementsOverride, null);
            if (Connection == null)
            {
                Log.ErrorFormat(StringTable.Get(63524), IntegrationName);
                return false;
            }
            BucketName = bucketName;

            return true;
        }

        /// <summary>
        /// Returns the stored listing for the path unless useCacheIfAvailable is false, and
        /// otherwise reads through the connection. A null read is returned as is and not stored, so
        /// the next call reads again.
        /// </summary>
        private ListingResult GetListing(string path, bool useCacheIfAvailable = true)
        {
            if (string.IsNullOrEmpty(path))
                path = "";

            ListingResult result;

            if (useCacheIfAvailable && folderCache.TryGetValue(path, out result))
            {
                return result;
            }

            var listing = Connection.ReadCached(path, BucketName);

            if (listing != null)
                folderCache[path] = listing;

            return listing;
        }

        /// <summary>
        /// A name holding any CharsToReplace character is logged and rejected with
        /// ArgumentException. IndexOfAny also needs CharsToReplace to be non-null. The method then
        /// looks for a listed key that matches the name before it builds a new one.
        /// </summary>
        public string ResolvePath(string folder, string name, bool force = false)
        {
            if (name.IndexOfAny(CharsToReplace) != -1)
            {
                Log.WarnFormat(StringTable.Get(63593), name);
                throw new ArgumentException(StringTable.Get(63690));
            }

            // The match is on the whole key less its trailing "/", so a key that merely starts
            // with the requested name is not taken for it.
            string existing = GetListing(folder, ConstantTable.Get(11940) != 0).Keys
                .FirstOrDefault(key => string.Equals(key.TrimEnd('/'), name, (StringComparison)ConstantTable.Get(78104)));

            if (existing != null)
            {
                Log.Info(StringTable.Get(63779) + name + StringTable.Get(63854));
                return existing;
            }

            // With no folder the name alone becomes the key, so the key never starts with the
            // separator. For folder "a" and name "b", the key is "a", then the separator, then
            // "b".
            string newKey = string.IsNullOrEmpty(folder) ? name : folder + StringTable.Get(33653) + name;

            return Connection.GetValue(newKey, BucketName).Key;
        }

        /// <summary>
        /// Nothing is deleted here. The method only checks that the entry's key is still present
        /// and warns if it is not. Source must be an S3Object, or the cast throws.
        /// </summary>
        public void MarkForDeletion(FileEntry4 entry, bool force = false)
        {
            S3Object s3Object = (S3Object)entry.Source;

            if (!Connection.HasKey(s3Object.Key, BucketName))
            {
                Log.WarnFormat(StringTable.Get(63905), IntegrationName);
            }
        }

        /// <summary>
        /// A failed removal is logged by file name only and does not throw.
        /// </summary>
        public void DeleteFile2(string path, bool force = false)
        {
            if (!Connection.RemoveKey(path, BucketName))
            {
                Log.WarnFormat(StringTable.Get(63988), Path.GetFileName(path));
            }
        }

        /// <summary>
        /// Writes the object under the entry's key to localDirectory combined with FileName. The
        /// path is returned even when the write fails, so a warning in the log is the only sign of
        /// failure.
        /// </summary>
        public string UploadFile2(FileEntry4 entry, string localDirectory, string folder = null, bool force = false)
        {
            S3Object s3Object = (S3Object)entry.Source;

            DownloadFile_ToCleanup = Path.Combine(localDirectory, entry.FileName);

            if (!Connection.TryWriteValue(s3Object.Key, DownloadFile_ToCleanup, BucketName))
            {
                Log.WarnFormat(StringTable.Get(64071), s3Object);
            }

            return DownloadFile_ToCleanup;
        }

        /// <summary>
        /// Deletes the last downloaded local file and clears the path.
        /// </summary>
        public void Cleanup()
        {
            FileSync.RemoveFile(DownloadFile_ToCleanup, true);
            DownloadFile_ToCleanup = null;
        }

        /// <summary>
        /// If DecodeName changes the file name, the local file is copied beside itself under the
        /// decoded name and the copy is sent instead. For example, dir/x decoding to y gives dir/y.
        /// Any failure, including from File.Copy or the connection, is logged and rethrown wrapped
        /// with localPath and key in its message.
        /// </summary>
        public string BuildDestinationPath(string key, string localPath, FileSync.FileSyncInfo syncInfo, FileEntry4 entry, bool force = false)
        {
            try
            {
                string uploadPath = localPath;
                string renamedPath = string.Empty;

                if (!CollectionUtilities.IsNullOrEmpty<char>(CharsToReplace))
                {
                    string fileName = Path.GetFileName(localPath);
                    string decodedName = DecodeName(fileName);

                    if (decodedName != fileName)
                    {
                        renamedPath = Path.Combine(Path.GetDirectoryName(localPath), decodedName);

                        File.Copy(localPath, renamedPath, ConstantTable.Get(11960) != 0);

                        // The property is an array, so adding a path means copying it into a list
                        // and back.
                        if (AdditionalFiles_ToCleanup == null)
                        {
                            AdditionalFiles_ToCleanup = new[] { renamedPath };
                        }
                        else
                        {
                            List<string> files = AdditionalFiles_ToCleanup.ToList();
                            files.Add(renamedPath);
                            AdditionalFiles_ToCleanup = files.ToArray();
                        }

                        uploadPath = renamedPath;
                    }
                }

                return Connection.ReadValue(uploadPath, key, BucketName).Key;
            }
            catch (Exception e)
            {
                Log.Error(StringTable.Get(64128));

                throw new Exception(StringTable.Get(64167) + localPath + StringTable.Get(64226) + key, e);
            }
        }

        /// <summary>
        /// Returns a fixed configured value whatever the arguments; IsFolderItem,
        /// IsSupportedExtension, ShouldSkipItem and HasChanges work the same way.
        /// </summary>
        public bool FileExists(string path, bool reloadCache = false, bool force = false)
        {
            return ConstantTable.Get(11972) != 0;
        }

        /// <summary>
        /// Each object stays as the entry's Source, which MarkForDeletion and UploadFile2 cast back
        /// later. Keys ending in "/" give an empty Path.GetFileName and are dropped, so folder
        /// markers never show up as files.
        /// </summary>
        public FileEntry4[] GetFileItems(string path, ConfigFileSyncMapping mapping = null, bool reloadCache = false, bool force = false)
        {
            IEnumerable<FileEntry4> files = GetListing(path, ConstantTable.Get(11976) != 0).Objects.Select(s3Object => new FileEntry4
            {
                FileName = Path.GetFileName(s3Object.Key),
                LastModified = s3Object.LastModified,
                VersionIdentifier = s3Object.ETag,
                Source = s3Object,
                FileSize = s3Object.Size
            });

            return files.Where(file => !string.IsNullOrEmpty(file.FileName)).ToArray();
        }

        public string ReadFileText(string path, bool reloadCache = false, bool force = false)
        {
            return GetListing(path, ConstantTable.Get(11980) != 0).Content;
        }

        public string DownloadFile2(string path, string folder = null, bool reloadCache = false, bool force = false)
        {
            return GetListing(path, ConstantTable.Get(11984) != 0).Content;
        }

        public string[] ListFileNames(string path, string folder = null, bool reloadCache = false, bool force = false)
        {
            ListingResult listing = GetListing(path, ConstantTable.Get(11988) != 0);

            // Returns an empty array when either the listing or its FileNames is null.
            return listing?.FileNames?.ToArray() ?? Array.Empty<string>();
        }

        /// <summary>
        /// Queries the connection directly, without the bucket name or folderCache. Name and Id are
        /// each the raw name with trailing copies of a configured character removed. A null list
        /// yields an empty array.
        /// </summary>
        public ChildItem[] GetEntries(string folder)
        {
            List<ChildItem> entries = new List<ChildItem>();

            List<string> names = Connection.ListNames(folder);
            if (names != null)
            {
                foreach (string name in names)
                {
                    entries.Add(new ChildItem
                    {
                        Name = name.TrimEnd((char)ConstantTable.Get(12000)),
                        Id = name.TrimEnd((char)ConstantTable.Get(12012))
                    });
                }
            }

            return entries.ToArray();
        }

        public string GetFolderPath(string folder = null)
        {
            return folder;
        }

        /// <summary>
        /// Returns null rather than an empty array.
        /// </summary>
        public ChildItem[] GetAllEntries(string host = null)
        {
            return null;
        }

        public bool IsFolderItem(FileEntry4 entry)
        {
            return ConstantTable.Get(12016) != 0;
        }

        public bool IsSupportedExtension(string path)
        {
            return ConstantTable.Get(12020) != 0;
        }

        public void RefreshFolder(string path, bool force = false)
        {
        }

        /// <summary>
        /// When CharsToReplace is set, this returns DecodeName's result, the same change
        /// BuildDestinationPath applies to file names.
        /// </summary>
        public string EncodeName(string name)
        {
            if (!CollectionUtilities.IsNullOrEmpty<char>(CharsToReplace))
            {
                return DecodeName(name);
            }

            return name;
        }

        public void RemoveFile(string folder)
        {
        }

        public bool ShouldSkipItem(bool reConnect, FileEntry4 source, FileEntry4 destination)
        {
            return ConstantTable.Get(12024) != 0;
        }

        /// <summary>
        /// Only names that start with one configured prefix and end with the separator used in
        /// ResolvePath reach the inner test. That test compares whether the name also ends with a
        /// third string against a configured flag. Every other name gets a fixed value.
        /// </summary>
        public bool IsValidName(string name)
        {
            if (name.StartsWith(StringTable.Get(10361)))
            {
                if (name.EndsWith(StringTable.Get(33653)))
                {
                    return name.EndsWith(StringTable.Get(47612)) == (ConstantTable.Get(12028) != 0);
                }
            }

            return ConstantTable.Get(12032) != 0;
        }

        public bool HasChanges()
        {
            return ConstantTable.Get(12036) != 0;
        }
    }
}
