/*
 * Adapts a remote folder service, reached through a FolderClient, to the IIntegrationSource
 * contract used by the sync run. TryConnect must set Connection before any member that calls it;
 * until then those members would dereference null. Folder listings go through GetFolderListing,
 * which keeps results per path in folderCache, and ResolvePath, BuildDestinationPath and the
 * listing readers all share that cache. UploadFile2 records the local file it writes in
 * DownloadFile_ToCleanup, and Cleanup later deletes that file and clears the field. Many yes/no
 * answers are read from ConstantTable rather than computed from the arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvaVia.Logging;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using static Talnelia._360Sync.WindowsSync.FileSync;
using alleBex.Egnyte.Dto;

namespace App
{
    internal sealed class EgnyteIntegration2 : PathNormalizerBase, IIntegrationSource
    {
        private FolderClient connection;

        private Logger logger;

        /// <summary>
        /// Set by UploadFile2 before its permission check and download, so the path is recorded
        /// even when that method throws or the download fails; Cleanup resets it to null.
        /// </summary>
        private string downloadFileToCleanup;

        private string[] additionalFilesToCleanup;

        // Cache folder listings by path
        private readonly Dictionary<string, FolderListing> folderCache = new Dictionary<string, FolderListing>();

        internal FolderClient Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        public string IntegrationName => RequirementFormatter.Call((IntegrationExtensions.Requirements)ConstantTable.Get(12540));

        public Type ConnectionType2 => ReflectionHelper.Call(ConnectionTypes.Get());

        public IntegrationExtensions.Requirements Requirements => (IntegrationExtensions.Requirements)ConstantTable.Get(12544);

        public string[] RequiredFiles { get { return Array.Empty<string>(); } }

        /// <summary>
        /// Read from ConstantTable, not from whether Connection is set.
        /// </summary>
        public bool IsConnected { get { return ConstantTable.Get(12548) != 0; } }

        /// <summary>
        ///     Logging property to be set by a client.
        /// </summary>
        public Logger Log
        {
            get { return logger; }
            set { logger = value; }
        }

        /// <summary>
        ///     Path to the downloaded document to be deleted after the sync operation is run.
        /// </summary>
        public string DownloadFile_ToCleanup
        {
            get { return downloadFileToCleanup; }
            set { downloadFileToCleanup = value; }
        }

        public string[] UnsupportedFileExtensions { get { return Array.Empty<string>(); } }

        /// <summary>
        ///     Additional files to be cleaned up.
        /// </summary>
        public string[] AdditionalFiles_ToCleanup
        {
            get { return additionalFilesToCleanup; }
            set { additionalFilesToCleanup = value; }
        }

        public long? UnsupportedFileSize { get { return null; } }

        public long? MinFileSize { get { return null; } }

        public bool IsSupportedPath(string path)
        {
            return ConstantTable.Get(12556) != 0;
        }

        public void SyncFiles(SyncContext context, FileSync.FolderInfo folderInfo, FileSync.SyncOptions outcome, bool isTestRun)
        {
            // CharsToReplace is set only when the configuration flag is on; ResolvePath later
            // checks folder names against it.
            if (ConfigFileSyncReplaceUnsupportedCharsReader.Invoke(SyncConfigurationReader.Invoke(context)))
            {
                PathNormalizerBaseCharsToReplaceSetter.Invoke(this, FolderInfoDestinationReader.Invoke(folderInfo).InvalidNameCharacters);
            }
        }

        public bool TryConnect(IIntegrationConnection[] connections, string localRootFolder, string syncRootFolder, string OfflineWorkFolderLocation, bool isTestRun, string configFileStoragePath, string[] syncRootPaths, string serverConfigFileStorage = null)
        {
            // Only connections and configFileStoragePath are used; the other arguments do not
            // affect the connection chosen.
            this.Connection = IntegrationExtensions.GetConnection<FolderClient>(connections, configFileStoragePath, null);

            if (this.Connection == null)
            {
                // A missing connection is logged with IntegrationName before the table-driven
                // result is returned.
                ErrorReporter.Invoke(Log, StringTable.Get(63524), IntegrationName);

                return ConstantTable.Get(12560) != 0;
            }

            return ConstantTable.Get(12564) != 0;
        }

        /// <summary>
        /// The cache is consulted only when useCache is true, but a fetched listing is passed to
        /// the cache setter either way, so a call with useCache false refreshes the cached entry
        /// for that path.
        /// </summary>
        private FolderListing GetFolderListing(string path, bool useCache = true)
        {
            // if it's cached no need to fetch from server
            FolderListing cached;
            if (useCache)
            {
                if (this.folderCache.TryGetValue(path, out cached))
                {
                    return cached;
                }
            }

            // useCache is also passed on to the client call.
            FolderListing listing = this.Connection.GetFolderListing(path, useCache);

            // Null listings are not handed to the cache, so a path that returned null is fetched
            // from the server again on the next call.
            if (listing != null)
            {
                DictionaryValueSetter.Invoke(this.folderCache, path, listing);
            }

            return listing;
        }

        public string ResolvePath(string folderPath, string name, bool isTestRun)
        {
            // Names are compared against the replacement characters taken from the destination in
            // SyncFiles; any result other than the table value is logged and rejected with an
            // exception.
            if (StringCompare.Invoke(name, CharsToReplace) != ConstantTable.Get(12568))
            {
                OneValueErrorLogger.Invoke(Log, StringTable.Get(63593), name);
                throw ArgumentErrorFactory.Call(StringTable.Get(63690));
            }

            FolderListing listing = GetFolderListing(folderPath, ConstantTable.Get(12572) != 0);

            // Both the child name and the requested name pass through InstanceHolder10610 before
            // comparison, and the StringComparison mode comes from ConstantTable.
            Folder2 existing = ChildListAccessor.Invoke(listing)
                .FirstOrDefault(folder => StringEquality.Call(InstanceHolder10610.Invoke(Folder2NameReader.Invoke(folder)), InstanceHolder10610.Invoke(name), (StringComparison)ConstantTable.Get(78116)));

            // An existing child folder with a matching name is reused and its path returned, so
            // the permission check and link creation below only run for new names.
            if (existing != null)
            {
                InfoLogger.Invoke(Log, ThreeStringConcatenator.Call(StringTable.Get(65665), Folder2NameReader.Invoke(existing), StringTable.Get(63854)));
                return Folder2PathReader.Invoke(existing);
            }

            if (!HasFolderPermission(listing))
            {
                ObjectWarningLogger.Invoke(Log, ThreeStringConcatenator.Call(StringTable.Get(65760), FolderListingNameReader.Invoke(listing), StringTable.Get(65881)));
                throw ExceptionFactory.Call(StringTable.Get(66013));
            }

            // A name ending in either suffix only produces a warning; the link is still created.
            if (SuffixMatcher.Invoke(name, StringTable.Get(23353)) || SuffixMatcher.Invoke(name, StringTable.Get(10361)))
            {
                ObjectWarningLogger.Invoke(Log, StringTable.Get(66100));
            }

            FolderRef link = this.Connection.CreateLink(PathProvider.Invoke(listing), InstanceHolder10610.Invoke(name));

            // The listing returned here is discarded; the call matters because GetFolderListing
            // passes the refetched listing to folderCache, so later lookups can see the new link.
            GetFolderListing(folderPath, ConstantTable.Get(12576) != 0);

            return FolderLinkIdReader.Invoke(link);
        }

        public bool HasFolderPermission(FolderListing listing)
        {
            // The permission text has one substring replaced and is lower-cased before parsing, so
            // it can match the FolderPermission member names.
            string permission = FolderListingPermissionReader.Invoke(listing);

            string normalized;
            // A null permission stays null, Enum.TryParse returns false for it, and the method
            // falls through to the final table value.
            if (permission == null)
            {
                normalized = null;
            }
            else
            {
                normalized = LowerCaser.Invoke(StringReplacer.Call(permission, StringTable.Get(23353), StringTable.Get(9379)));
            }

            FolderPermission parsed;
            if (Enum.TryParse<FolderPermission>(normalized, ConstantTable.Get(12580) != 0, out parsed))
            {
                // Two parsed values share one table-driven result; any other parsed value is
                // allowed only when it equals a third table value.
                if ((int)parsed != ConstantTable.Get(12584) && (int)parsed != ConstantTable.Get(12588))
                {
                    return (int)parsed == ConstantTable.Get(12592);
                }

                return ConstantTable.Get(12596) != 0;
            }

            return ConstantTable.Get(12600) != 0;
        }

        public void MarkForDeletion(FileEntry4 entry, bool isTestRun = false)
        {
            FileEntry3 file = FileEntry3SafeCaster.Map(FileIdReader.Invoke(entry));

            // Only logs an error naming the file when the connection reports no file at its path.
            if (!this.Connection.FileExists(EgnyteFilePathReader.Invoke(file)))
            {
                OneValueErrorLogger.Invoke(Log, StringTable.Get(66422), FileNameReader.Invoke(file));
            }
        }

        public void DeleteFile2(string path, bool isTestRun = false)
        {
            // Logs an error with the path when the connection reports no folder there.
            if (!this.Connection.FolderExists(path))
            {
                OneValueErrorLogger.Invoke(Log, StringTable.Get(66489), path);
            }
        }

        public bool HasChanges()
        {
            return ConstantTable.Get(12620) != 0;
        }

        /// <summary>
        /// Only path is used; completeSyncMapping, includeSubfolders and isTestRun do not change
        /// which listing is read.
        /// </summary>
        public FileEntry4[] GetFileItems(string path, ConfigFileSyncMapping completeSyncMapping, bool includeSubfolders = false, bool isTestRun = false)
        {
            // Each remote item becomes a FileEntry4 through ToFileEntry; whether the listing cache
            // is used is fixed by the table value.
            return ItemListConverter.Invoke(GetFolderListing(path, ConstantTable.Get(12628) != 0))
                .Select(ToFileEntry)
                .ToArray();
        }

        public string ReadFileText(string path, bool includeSubfolders = false, bool isTestRun = false)
        {
            FolderListing listing = GetFolderListing(path, ConstantTable.Get(12632) != 0);

            // Returns the listing's name after NormalizeName, not file contents; a null listing
            // reaches the name reader unchecked.
            return NormalizeName(FolderListingNameReader.Invoke(listing));
        }

        public string DownloadFile2(string path, string localPath, bool includeSubfolders = false, bool isTestRun = false)
        {
            FolderListing listing = GetFolderListing(path, ConstantTable.Get(12636) != 0);

            return NormalizeName(FolderListingNameReader.Invoke(listing));
        }

        public string[] ListFileNames(string path, string localPath, bool includeSubfolders = false, bool isTestRun = false)
        {
            FolderListing listing = GetFolderListing(path, ConstantTable.Get(12640) != 0);

            List<Folder2> folders;
            if (listing == null)
            {
                folders = null;
            }
            else
            {
                folders = ChildListAccessor.Call(listing);
            }

            // A null listing or a null child list both yield an empty array rather than null.
            return folders?.Select(folder => Folder2PathReader.Invoke(folder)).ToArray() ?? Array.Empty<string>();
        }

        public bool IsFolderItem(FileEntry4 entry)
        {
            return ConstantTable.Get(12644) != 0;
        }

        public bool IsSupportedExtension(string path)
        {
            return ConstantTable.Get(12648) != 0;
        }

        public void RefreshFolder(string path, bool isTestRun = false)
        {
        }

        public string EncodeName(string name)
        {
            return name;
        }

        public bool ShouldSkipItem(bool isTestRun, FileEntry4 sourceEntry, FileEntry4 targetEntry)
        {
            return ConstantTable.Get(12652) != 0;
        }

        public bool IsValidName(string name)
        {
            // Only the suffix is checked; every other name gets the second table value.
            if (SuffixMatcher.Invoke(name, StringTable.Get(10361)))
            {
                return ConstantTable.Get(12656) != 0;
            }

            return ConstantTable.Get(12660) != 0;
        }

        /// <summary>
        /// Deletes the last downloaded local file and clears the path.
        /// </summary>
        public void Cleanup()
        {
            // Runs RemoveFile before the field is cleared, using whatever path UploadFile2 last
            // recorded.
            FileSync.RemoveFile(DownloadFile_ToCleanup, true);
            DownloadFile_ToCleanup = null;
        }

        /// <summary>
        /// Whether the folder with this id exists on the service.
        /// </summary>
        public bool FileExists(string path, bool refresh = false, bool isTestRun = false)
        {
            // Checks for a folder, not a file, at the given path.
            return this.Connection.FolderExists(path);
        }

        public string BuildDestinationPath(string folderPath, string localFilePath, FileSyncInfo syncInfo, FileEntry4 entry, bool isTestRun = false)
        {
            // The permission warning is held in a delegate and only run on the failure path below.
            Action logMissingPermission = () => WarningLogger.Invoke(Log, StringTable.Get(64128));

            // The destination listing must pass HasFolderPermission; the uploaded file's path is
            // returned, and syncInfo and entry are not used.
            if (HasFolderPermission(GetFolderListing(folderPath, ConstantTable.Get(12664) != 0)))
            {
                return FileRefPathReader.Invoke(this.Connection.UploadFile(localFilePath, folderPath));
            }

            // Without permission two warnings are logged, then the method throws instead of
            // returning a path.
            ActionRunner.Invoke(logMissingPermission);
            WarningLogger.Invoke(Log, StringTable.Get(66576));
            throw InvalidOperationFactory.Call(StringTable.Get(66956));
        }

        public ChildItem[] GetEntries(string path)
        {
            return null;
        }

        public ChildItem[] GetAllEntries(string commitHash = null)
        {
            return null;
        }

        public string GetFolderPath(string path = null)
        {
            return null;
        }

        public void RemoveFile(string path)
        {
        }

        public string UploadFile2(FileEntry4 entry, string localFolder, string path = null, bool isTestRun = false)
        {
            FileEntry3 file = FileEntry3SafeCaster.Map(FileIdReader.Invoke(entry));

            // The array length and both indices come from ConstantTable; localFolder and the
            // entry's file name are placed in it and joined into one local path.
            string[] pathParts = StringArrayFactory.CreateStringArray(ConstantTable.Get(12668));
            pathParts[ConstantTable.Get(12672)] = localFolder;
            pathParts[ConstantTable.Get(12676)] = FileEntry4FileNameReader.Invoke(entry);
            this.DownloadFile_ToCleanup = PathNormalizer.Join(pathParts);

            // A file whose permission text matches the table string is refused with a warning and
            // an exception, after the cleanup path has already been stored.
            if (global::StringComparer.Call(FilePermissionReader.Invoke(file), StringTable.Get(67059)))
            {
                WarningLogger.Invoke(Log, StringTable.Get(67082));
                throw InvalidOperationFactory.Call(StringTable.Get(67470));
            }

            // A failed download is logged with the file but does not throw; the local path is
            // still returned.
            if (!this.Connection.DownloadFile(file, this.DownloadFile_ToCleanup))
            {
                OneValueErrorLogger.Invoke(Log, StringTable.Get(64071), file);
            }

            return this.DownloadFile_ToCleanup;
        }

        private FileEntry4 ToFileEntry(FileEntry3 file)
        {
            FileEntry4 entry = new FileEntry4();
            // The remote name goes through DecodeName, the counterpart of the name handling in the
            // path normalizer base.
            FileEntry4FileNameSetter.Invoke(entry, DecodeName(FileNameReader.Invoke(file)));

            DateTime? lastModified = file.LastModifiedDate;
            // A missing modification date becomes DateTime.MinValue, so such entries compare as
            // older than any dated one.
            entry.LastModified = lastModified.HasValue ? lastModified.Value : DateTime.MinValue;

            FileEntry4VersionIdentifierSetter.Invoke(entry, FileEntry3EntryIdReader.Invoke(file));
            FileEntry4SourceSetter.Invoke(entry, file);
            // Size is wrapped in a nullable, so entries built here always carry a size value.
            FileSizeSetter.Invoke(entry, new long?(FileEntry3SizeReader.Invoke(file)));

            return entry;
        }
    }
}
