/*
 * Connects the file sync engine to a remote field service through a BimFieldClient that TryConnect
 * stores in Field, which every later remote call uses. Folders are addressed by path names joined
 * with a table separator, and remote files become FileEntry4 records. BuildDestinationPath uploads
 * a file and, for one extension, queues it in pendingFiles while the service is still processing
 * it; HasChanges later polls those files and writes their final date into the sync index.
 * UploadFile2 downloads a remote file to a local path kept in DownloadFile_ToCleanup, which
 * Cleanup deletes and resets.
 */
namespace App
{
    using System.Linq;

    internal sealed class Bim360Connector : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Uploads the service was still processing, added by BuildDestinationPath and drained by
        /// HasChanges; an entry leaves only once the service reports it as no longer processing.
        /// </summary>
        private System.Collections.Generic.List<PendingFile> pendingFiles = new System.Collections.Generic.List<PendingFile>();

        #region IIntegration Implementation

        public System.Type ConnectionType2
        {
            get
            {
                return System.Type.GetTypeFromHandle(ProgressReporterTypeHandle.GetTypeHandle());
            }
        }

        public Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements Requirements
        {
            get
            {
                return (Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements)ConstantTable.Get(15956);
            }
        }

        /// <summary>
        /// Set only by TryConnect, so it is null until a connection has been looked up, and members
        /// that call into it need TryConnect first.
        /// </summary>
        protected BimFieldClient Field { get; private set; }

        public string IntegrationName
        {
            get
            {
                return ((Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements)ConstantTable.Get(15960)).ToString();
            }
        }

        public string[] RequiredFiles
        {
            get
            {
                return System.Array.Empty<string>();
            }
        }

        public bool IsConnected
        {
            get
            {
                return ConstantTable.Get(15964) != 0;
            }
        }

        public bool TryConnect(Talnelia._360Sync.Platform.Extension.IIntegrationConnection[] ExistingConnections, string WebURL, string StoragePath, string WebUserName, bool Silent, string PromptForPassword, string[] Commands, string AccountOrOrg = null)
        {
            // Looks up a BimFieldClient among the existing connections; when none is found the
            // method logs an error and returns the table result without calling the service.
            this.Field = Talnelia._360Sync.Platform.Extension.IntegrationExtensions.GetConnection<BimFieldClient>(ExistingConnections, PromptForPassword, null);
            if (this.Field == null)
            {
                this.Log.ErrorFormat(StringTable.Get(69330), StringTable.Get(6810), this.IntegrationName);
                return ConstantTable.Get(15968) != 0;
            }

            // Any exception from setting the environment or reading the project is caught here and
            // reported as a warning that names the URL, followed by the table result.
            try
            {
                this.Field.SetEnvironmentFromWebURL(WebURL);

                Talnelia.Bim360.Field.Project runAsUser = this.Field.GetProject();
                this.Log.InfoFormat(StringTable.Get(69929), StringTable.Get(6810), this.IntegrationName, runAsUser.name);

                // An inactive project ends the attempt before the storage path is checked.
                if (!runAsUser.isActive)
                {
                    this.Log.WarnFormat(StringTable.Get(86223), StringTable.Get(6810), this.IntegrationName, runAsUser.name);
                    return ConstantTable.Get(15972) != 0;
                }
            }
            catch
            {
                this.Log.WarnFormat(StringTable.Get(86290), StringTable.Get(6810), this.IntegrationName, WebURL);
                return ConstantTable.Get(15976) != 0;
            }

            this.Log.DebugFormat(StringTable.Get(86357), StringTable.Get(6810), this.IntegrationName, StoragePath);
            // The storage path has to match one of the service's folder names, as FileExists
            // checks it against the full folder list.
            if (!this.FileExists(StoragePath, ConstantTable.Get(15980) != 0, ConstantTable.Get(15984) != 0))
            {
                this.Log.WarnFormat(StringTable.Get(86446), StringTable.Get(6810), this.IntegrationName, StoragePath);
                return ConstantTable.Get(15988) != 0;
            }

            this.Log.InfoFormat(StringTable.Get(69466), StringTable.Get(6810), this.IntegrationName, StoragePath);
            // The reserved path is rejected only in interactive runs; a silent run accepts it.
            if (Silent == false && IsReservedPath(StoragePath))
            {
                this.Log.WarnFormat(StringTable.Get(86503), StringTable.Get(6810), this.IntegrationName, StoragePath);
                return ConstantTable.Get(15992) != 0;
            }

            return ConstantTable.Get(15996) != 0;
        }

        public void SyncFiles(SyncContext context, Talnelia._360Sync.WindowsSync.FileSync.FolderInfo folder, Talnelia._360Sync.WindowsSync.FileSync.SyncOptions counts, bool Silent)
        {
            // The only effect of this method: copying the source's invalid-name characters here is
            // what makes BuildDestinationPath decode file names before uploading.
            if (context.Configuration.ReplaceUnsupportedChars)
            {
                this.InvalidNameCharacters = folder.Source.InvalidNameCharacters;
            }
        }

        public bool HasChanges()
        {
            this.Log.InfoFormat(StringTable.Get(86651), this.pendingFiles.Count);

            // Iterates over a copy because entries are removed from pendingFiles inside the loop;
            // removing from the list being enumerated would throw InvalidOperationException.
            foreach (PendingFile pending in this.pendingFiles.ToList())
            {
                Talnelia.Bim360.Field.File web_file = (Talnelia.Bim360.Field.File)this.Field.DownloadFile(pending.Identifier, ConstantTable.Get(16000), StringTable.Get(86714), string.Empty);
                // Files still processing stay queued and are polled again on the next call.
                if (!web_file.IsProcessing)
                {
                    // The entry is dropped whether or not its key still matches, so a mismatching
                    // file is never polled again.
                    this.pendingFiles.Remove(pending);
                    // The date is recorded only if the size, version number and revision key still
                    // equals the one stored at upload, so a file changed since then does not
                    // overwrite the index.
                    if (Talnelia.StringExtensions.AreEqual(pending.FileName, PendingFile.FileNameSelector(web_file), ConstantTable.Get(16004) != 0))
                    {
                        this.Log.InfoFormat(StringTable.Get(86731), web_file.FullFileName);
                        UpdateRemoteDate(pending.Source, FormatDate(web_file.LastModified));
                    }
                }
            }

            // The return value comes from the table, not from whether any queued file finished.
            return ConstantTable.Get(16008) != 0;
        }

        public WelvaVia.Logging.Logger Log { get; set; }

        public string ResolvePath(string parentPath, string name, bool create)
        {
            // For parent "A" and name "b" the result is "A", the table separator, then the
            // normalized "b"; with an empty parent it is just the normalized name.
            string path = string.Concat(string.IsNullOrEmpty(parentPath) ? "" : string.Concat(parentPath, StringTable.Get(33653)), this.NormalizeName(name));
            if (!string.IsNullOrEmpty(path))
            {
                // The folder lookup result is discarded, and the create flag is not consulted.
                this.Field.GetFolder(path);
            }
            return path;
        }

        public void DeleteFile2(string path, bool silent = false)
        {
            // Deletes a remote folder by path; the silent flag is unused.
            this.Field.DeleteFolder(path);
        }

        public bool FileExists(string path, bool isFolder = false, bool silent = false)
        {
            // The special path from the table and the reserved path both return the table result
            // without asking the service.
            if (!Talnelia.StringExtensions.AreEqual(path, StringTable.Get(86786), ConstantTable.Get(16012) != 0))
            {
                if (!IsReservedPath(path))
                {
                    // Fetches all folder names on each call and searches them in order.
                    return this.Field.GetFolderNames().Any(name => Talnelia.StringExtensions.AreEqual(path, name, ConstantTable.Get(78632) != 0));
                }
            }
            return ConstantTable.Get(16016) != 0;
        }

        public string ReadFileText(string path, bool isFolder = false, bool silent = false)
        {
            return this.DecodeName(path);
        }

        public string DownloadFile2(string path, string url = null, bool isFolder = false, bool silent = false)
        {
            // Null or empty input is passed to NormalizeName unchanged.
            if (string.IsNullOrEmpty(path))
            {
                return this.NormalizeName(path);
            }
            // Keeps the text after the last separator, starting at its index plus a table offset.
            return this.NormalizeName(path.Substring(path.LastIndexOf(StringTable.Get(33653)) + ConstantTable.Get(16020)));
        }

        public FileEntry4[] GetFileItems(string path, Talnelia._360Sync.WindowsSync.ConfigFileSyncMapping mapping = null, bool isFolder = false, bool silent = false)
        {
            // Each remote file in the folder is converted through ToFileEntry, which also parses
            // its dates.
            return this.Field.GetFiles(path).Select(this.ToFileEntry).ToArray();
        }

        public string[] ListFileNames(string path, string url = null, bool isFolder = false, bool silent = false)
        {
            string[] names = this.Field.GetFolderNames();
            // The service returns every folder name, so FilterNames narrows them to the direct
            // children of path.
            return FilterNames(path, names, ConstantTable.Get(16024) != 0);
        }

        /// <summary>
        /// These lookups return null rather than an empty array, so callers have to test for null.
        /// </summary>
        public ChildItem[] GetEntries(string url)
        {
            return null;
        }

        public ChildItem[] GetAllEntries(string AccountOrOrg = null)
        {
            return null;
        }

        public string GetFolderPath(string url = null)
        {
            return null;
        }

        public void RemoveFile(string url)
        {
        }

        public string UploadFile2(FileEntry4 entry, string localFolder, string url = null, bool silent = false)
        {
            // The entry's Source must be the service file set by ToFileEntry; any other object
            // makes this cast throw InvalidCastException.
            string fileId = ((Talnelia.Bim360.Field.File)entry.Source).Id;
            string fileName = ((Talnelia.Bim360.Field.File)entry.Source).Name;
            // CombineWithinFolder throws IOException if the remote name resolves outside
            // localFolder; the path is stored before the download so Cleanup can delete it.
            this.DownloadFile_ToCleanup = CombineWithinFolder(localFolder, fileName);
            this.Field.DownloadFile(fileId, ConstantTable.Get(16028), StringTable.Get(86813), this.DownloadFile_ToCleanup);
            return this.DownloadFile_ToCleanup;
        }

        public string DownloadFile_ToCleanup { get; set; }

        public string[] AdditionalFiles_ToCleanup { get; set; }

        public void Cleanup()
        {
            // Only one path is tracked, so a second download before Cleanup replaces the earlier
            // path and that file is not removed here.
            Talnelia._360Sync.WindowsSync.FileSync.RemoveFile(this.DownloadFile_ToCleanup, ConstantTable.Get(16032) != 0);
            this.DownloadFile_ToCleanup = string.Empty;
        }

        public string BuildDestinationPath(string folderId, string localPath, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo syncInfo, FileEntry4 entry, bool silent = false)
        {
            // A decoded name is sent only when invalid-name rules are set, which SyncFiles does
            // only when unsupported characters are replaced. Otherwise an empty name is passed.
            string fileName = Microsoft.IdentityModel.Tokens.CollectionUtilities.IsNullOrEmpty<char>(this.InvalidNameCharacters) ? string.Empty : this.DecodeName(System.IO.Path.GetFileName(localPath));
            // The response supplies both the new file id and the upload date used as the default
            // result.
            Talnelia.Bim360.Field.UploadResponse web_response_put = this.Field.UploadFile(localPath, folderId, null, null, null, fileName);
            string result = FormatDate(web_response_put.LastModified);

            // Only files with the extension from the table get the processing check; others return
            // the upload date straight away.
            if (Talnelia.StringExtensions.AreEqual(System.IO.Path.GetExtension(localPath), StringTable.Get(57932), ConstantTable.Get(16036) != 0))
            {
                Talnelia.Bim360.Field.File safety_item = (Talnelia.Bim360.Field.File)this.Field.DownloadFile(web_response_put.Id, ConstantTable.Get(16040), StringTable.Get(86714), string.Empty);
                // While the service is still processing, the upload date is returned and the file
                // is queued with its key and syncInfo, so HasChanges can later replace the
                // destination version.
                if (safety_item.IsProcessing)
                {
                    this.Log.InfoFormat(StringTable.Get(86830), safety_item.FullFileName);
                    this.pendingFiles.Add(new PendingFile()
                    {
                        Identifier = safety_item.Id,
                        FileName = PendingFile.FileNameSelector(safety_item),
                        Source = syncInfo
                    });
                }
                else
                {
                    // A file already processed reports its own date, which replaces the upload
                    // date.
                    result = FormatDate(safety_item.LastModified);
                }
            }

            return result;
        }

        public void MarkForDeletion(FileEntry4 entry, bool silent = false)
        {
            // Deletes by the id of the service file held in Source, with the same cast requirement
            // as in UploadFile2.
            this.Field.DeleteFile(((Talnelia.Bim360.Field.File)entry.Source).Id, ConstantTable.Get(16044));
        }

        public void RefreshFolder(string path, bool silent = false)
        {
        }

        public string EncodeName(string name)
        {
            // Replaces every occurrence of one table string with another.
            return name.Replace(StringTable.Get(23353), StringTable.Get(9379));
        }

        /// <summary>
        /// Answers from the constant table regardless of the argument, as do the next four checks.
        /// </summary>
        public bool IsFolderItem(FileEntry4 entry)
        {
            return ConstantTable.Get(16048) != 0;
        }

        public bool IsSupportedExtension(string path)
        {
            return ConstantTable.Get(16052) != 0;
        }

        public bool IsSupportedPath(string path)
        {
            return ConstantTable.Get(16056) != 0;
        }

        public bool ShouldSkipItem(bool Silent, FileEntry4 localEntry, FileEntry4 remoteEntry)
        {
            return ConstantTable.Get(16060) != 0;
        }

        public bool IsValidName(string name)
        {
            return ConstantTable.Get(16064) != 0;
        }

        public string[] UnsupportedFileExtensions
        {
            get
            {
                return System.Array.Empty<string>();
            }
        }

        public System.Nullable<long> UnsupportedFileSize
        {
            get
            {
                // The value passes through uint before widening to long, so a negative table value
                // becomes large and positive, for example -1 becomes 4294967295.
                return (uint)ConstantTable.Get(16072);
            }
        }

        public System.Nullable<long> MinFileSize
        {
            get
            {
                return ConstantTable.Get(16076);
            }
        }

        #endregion

        #region Local-Scoped Methods

        private static bool IsReservedPath(string path)
        {
            // The reserved path is one table string, compared with a case flag also from the
            // table.
            return Talnelia.StringExtensions.AreEqual(path, StringTable.Get(86935), ConstantTable.Get(16080) != 0);
        }

        private static string CombineWithinFolder(string folder, string name)
        {
            string combined = System.IO.Path.Combine(folder, name);
            // An empty folder stands for the current directory, so both paths resolve against the
            // same base.
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string full = System.IO.Path.GetFullPath(string.IsNullOrEmpty(combined) ? "." : combined);
            // The trailing separator keeps a sibling such as "C:\tmp\x" from matching base "C:\t".
            if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), System.StringComparison.Ordinal))
            {
                baseFull += System.IO.Path.DirectorySeparatorChar;
            }
            // The check ignores case; for folder "C:\t" and name "..\x" the full path is "C:\x",
            // which lacks the prefix "C:\t\", so the method throws.
            if (!full.StartsWith(baseFull, System.StringComparison.OrdinalIgnoreCase))
            {
                throw new System.IO.IOException("File name resolves outside the target folder: " + name);
            }
            return combined;
        }

        private static string FormatDate(string value)
        {
            // Every stored version and destination date goes through this parser and table format,
            // so dates from uploads, polling and listings compare in one form.
            System.DateTime date = BimFieldClient.ParseDateTime(value);
            return date.ToString(StringTable.Get(86952));
        }

        private FileEntry4 ToFileEntry(Talnelia.Bim360.Field.File web_file)
        {
            // The version text goes through the client's date parser, while LastModified uses
            // DateTime.Parse. DateTime.Parse follows the current culture and throws
            // FormatException on text it cannot read.
            FileEntry4 entry = new FileEntry4();
            entry.Source = web_file;
            entry.FileName = this.DecodeName(web_file.Name);
            entry.VersionIdentifier = FormatDate(web_file.LastModified);
            entry.LastModified = System.DateTime.Parse(web_file.LastModified);
            entry.FileSize = web_file.Size;
            return entry;
        }

        /// <summary>
        /// Records the final date of an upload that was still processing as the destination
        /// version of its index entry.
        /// </summary>
        private static void UpdateRemoteDate(Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo info, string date)
        {
            // Without a sync index there is nowhere to record the date, so nothing happens.
            if (info.SyncIndex == null)
            {
                return;
            }
            // Missing project and file entries are created on the way, and the found flag is
            // ignored.
            info.SyncIndex.GetOrAddProject(info.IndexFileName).GetOrAddFile(info.SourceFileName, out bool found).DestinationVersion = date;
        }

        /// <summary>
        /// The folder names (full paths) directly under path: with an empty path the top-level
        /// names, otherwise the names that continue path by one more segment.
        /// </summary>
        internal static string[] FilterNames(string path, string[] names, bool ignoreCase)
        {
            string separator = StringTable.Get(33653);
            System.StringComparison comparison = ignoreCase ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal;
            // An empty path makes the prefix empty, so every name counts as a candidate top-level
            // entry.
            string prefix = string.IsNullOrEmpty(path) ? string.Empty : path + separator;
            return (names ?? new string[0]).Where(name =>
            {
                // With path "A", "A" plus separator plus "b" is kept, while "A", "AB" and a name
                // equal to the prefix alone are rejected.
                if (string.IsNullOrEmpty(name) || !name.StartsWith(prefix, comparison) || name.Length == prefix.Length)
                {
                    return false;
                }
                string rest = name.Substring(prefix.Length);
                // A remaining separator means a deeper level, so "A", separator, "b", separator,
                // "c" is dropped; an empty separator accepts any prefix match.
                return string.IsNullOrEmpty(separator) || rest.IndexOf(separator, System.StringComparison.Ordinal) < 0;
            }).ToArray();
        }

        #endregion

        private struct PendingFile
        {
            public string Identifier;
            public string FileName;
            public Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo Source;

            public static System.Func<Talnelia.Bim360.Field.File, string> FileNameSelector = (Talnelia.Bim360.Field.File web_file) =>
            {
                // The key joins size, version number and revision with a table separator, in slots
                // whose positions and count come from the table, so equal keys mean all three
                // values match.
                string[] parts = StringArrayFactory.CreateStringArray(ConstantTable.Get(90500));
                parts[ConstantTable.Get(90504)] = web_file.Size.ToString();
                parts[ConstantTable.Get(90508)] = web_file.VersionNumber.ToString();
                parts[ConstantTable.Get(90512)] = web_file.Revision.ToString();
                return string.Join(StringTable.Get(56519), parts);
            };
        }
    }
}
