/*
 * Exposes a local folder to the sync engine as an integration source, and adds a few spreadsheet
 * helpers. GetFileItems lists a folder's files in parallel and gives each one a version
 * identifier: an MD5 of the content, or the length plus write time for files at or above a size
 * threshold. CopyToFolder, UploadFile2 and CopyFile move data between folders. UploadFile2 records
 * the copy it makes in DownloadFile_ToCleanup, and Cleanup later deletes that file and clears the
 * record. Many members return values from FeatureFlags lookups instead of computing them, and most
 * logging calls need Log to be set first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading.Tasks;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;
using ClosedXML.Excel;

namespace App
{
    internal sealed partial class WindowsSyncIntegration : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Backing field for Log. Methods that call Log without the null-conditional operator throw
        /// if it is still null; CopyFile is the only one here that uses Log?.
        /// </summary>
        private Logger logger;
        /// <summary>
        /// Holds the path of the last copy made by UploadFile2. Cleanup reads it, deletes that file
        /// and resets it to null.
        /// </summary>
        private string downloadFileToCleanup;
        private string[] additionalFilesToCleanup;
        /// <summary>
        /// Read only by ReadFileText. When true, ReadFileText returns its input unchanged. Its
        /// setter is private.
        /// </summary>
        private bool isSource;

        /// <summary>
        /// Equals 5 × 1024 × 1024 × 1024 bytes, that is, 5 GiB.
        /// </summary>
        public const long MaxFileSizeBytes = 5368709120L;
        public const string IssuesKey = "Issues";
        public const string DropDownsSourceKey = "dropDownsSource";
        public const string LegendKey = "Legend";
        public const int ParallelismLimit = 10000;

        #region Public Interface

        /// <summary>
        /// Always null.
        /// </summary>
        public Type ConnectionType2 { get { return null; } }

        public Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements Requirements
        {
            get
            {
                // The requirements value is taken from a FeatureFlags entry and cast to the enum;
                // nothing here computes it.
                return (Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements)FeatureFlags.Get(17112);
            }
        }

        public string IntegrationName
        {
            get
            {
                return StringTable2.Get(92016);
            }
        }

        public string[] RequiredFiles { get { return Array.Empty<string>(); } }

        /// <summary>
        /// Reports the connection state from a configuration value and does not probe the file
        /// system.
        /// </summary>
        public bool IsConnected { get { return FeatureFlags.Get(17116) != 0; } }

        public override bool SkipsSubfolders { get { return FeatureFlags.Get(17120) != 0; } }

        /// <summary>
        /// Passes the work to CopyToFolder and drops the out destination path. The existing and
        /// force arguments are not used.
        /// </summary>
        public override FileEntry4 CopyItemToFolder(string destinationFolder, string sourceFile, FileSync.FileSyncInfo syncInfo, FileEntry4 existing, bool force)
        {
            string copiedFile;
            return CopyToFolder(destinationFolder, sourceFile, syncInfo, out copiedFile);
        }

        /// <summary>
        /// Runs two checks in order: whether the source was downloaded, then whether it exists on
        /// disk. A failed check logs the integration name and source, and each outcome returns its
        /// own FeatureFlags value. Log must be non-null here.
        /// </summary>
        public bool TryConnect(IIntegrationConnection[] connections, string neonId, string source, string cleanDirectory, bool verifyAllConnections, string mapPath, string[] connectionNames, string affectedStatus = null)
        {
            if (!SourceHasBeenDownloaded(source))
            {
                Log.Error(StringTable2.Get(92031), StringTable2.Get(6810), IntegrationName, source);
                return FeatureFlags.Get(17124) != 0;
            }

            // FileExists ignores its two flag arguments and only asks DirectoryHelpers whether the
            // path exists.
            if (!FileExists(source, FeatureFlags.Get(17128) != 0, FeatureFlags.Get(17132) != 0))
            {
                Log.Error(StringTable2.Get(92285), StringTable2.Get(6810), IntegrationName, source);
                // Only logs the state of each missing ancestor of source; it creates nothing.
                EnsureParentDirectories(source);
                return FeatureFlags.Get(17136) != 0;
            }

            return FeatureFlags.Get(17140) != 0;
        }

        public void SyncFiles(SyncContext context, FileSync.FolderInfo folder, FileSync.SyncOptions options, bool verifyAllConnections)
        {
            // When both sides of the folder pair are this integration type, the destination takes
            // the source's InvalidNameCharacters, so both sides apply the same name rules before
            // the state is reset.
            if (folder.Destination != null)
            {
                if (folder.Destination is WindowsSyncIntegration)
                {
                    InvalidNameCharacters = folder.Source.InvalidNameCharacters;
                }
            }
            ResetState(verifyAllConnections);
        }

        public bool HasChanges()
        {
            return FeatureFlags.Get(17144) != 0;
        }

        public Logger Log
        {
            get { return logger; }
            set
            {
                logger = value;
            }
        }

        /// <summary>
        /// Combines folder and name, then creates a directory at the combined path and returns it.
        /// The create argument is ignored.
        /// </summary>
        public string ResolvePath(string folder, string name, bool create)
        {
            string path = PathPartsCombiner.Combine(folder, name);
            DirectoryHelpers.CreateDirectory(path);
            return path;
        }

        public void DeleteFile2(string path, bool force = false)
        {
            // The force parameter is ignored; both delete options come from FeatureFlags.
            DirectoryHelpers.Delete(path, FeatureFlags.Get(17160) != 0, FeatureFlags.Get(17164) != 0);
        }

        /// <summary>
        /// Renames through DirectoryHelpers.Move within the same parent directory, so newName is a
        /// bare name. It returns null if the source is missing, if the target already exists, or if
        /// any exception occurs, so callers only get a path when the move succeeded.
        /// </summary>
        public override string CopyFile(string source, string newName, bool force = false)
        {
            try
            {
                if (!DirectoryHelpers.Exists(source))
                {
                    Log?.Info(StringTable2.Get(92390), source);
                    return null;
                }

                string parentDirectory = PathPartsCombiner.GetDirectoryName(source);
                string target = PathPartsCombiner.Combine(parentDirectory, newName);
                if (DirectoryHelpers.Exists(target))
                {
                    Log?.Info(StringTable2.Get(92489), target);
                    return null;
                }

                DirectoryHelpers.Move(source, target);
                Log?.Debug(StringTable2.Get(88106), source, target);
                return target;
            }
            catch (Exception e)
            {
                Log?.Error(StringTable2.Get(73092), source, newName, e.Message);
                return null;
            }
        }

        public bool FileExists(string path, bool recursive = false, bool force = false)
        {
            return DirectoryHelpers.Exists(path);
        }

        public void EnsureParentDirectories(string path)
        {
            // Walks upward from the immediate parent and logs each missing directory. The loop
            // stops at the first ancestor that exists, or at the root once Parent returns null.
            DirectoryInfo directory = new DirectoryInfo(path).Parent;
            while (directory != null)
            {
                bool exists = directory.Exists;
                if (!exists)
                {
                    Log.Debug(StringTable2.Get(93112), directory.FullName);
                }
                else
                {
                    Log.Debug(StringTable2.Get(93151), directory.FullName);
                }
                directory = exists ? null : directory.Parent;
            }
        }

        public string ReadFileText(string source, bool recursive = false, bool force = false)
        {
            // When the instance is the source, the path comes back unchanged. Otherwise only the
            // file-name part is decoded. For example, "D:\in\x" becomes Path.Combine("D:\in",
            // DecodeName("x")).
            if (IsSource)
            {
                return source;
            }
            var sourceDirectory = Path.GetDirectoryName(source);
            var sourceFileName = Path.GetFileName(source);
            // A path ending in a separator has an empty file name, so it is returned as given
            // instead of being decoded.
            if (string.IsNullOrEmpty(sourceFileName))
            {
                return source;
            }

            var decodedName = DecodeName(sourceFileName);
            if (!string.IsNullOrEmpty(sourceDirectory))
            {
                return Path.Combine(sourceDirectory, decodedName);
            }
            return decodedName;
        }

        /// <summary>
        /// Performs no I/O. It only normalizes the last segment of path; the other arguments are
        /// unused.
        /// </summary>
        public string DownloadFile2(string path, string name = null, bool recursive = false, bool force = false)
        {
            return NormalizeName(PathPartsCombiner.GetFileName(path));
        }

        /// <summary>
        /// Builds one entry per file found directly in path, in parallel. Results come from a
        /// ConcurrentBag, so their order does not follow the enumeration. The mapping, recursive
        /// and force arguments are not used.
        /// </summary>
        public FileEntry4[] GetFileItems(string path, ConfigFileSyncMapping mapping, bool recursive = false, bool force = false)
        {
            var results = new ConcurrentBag<FileEntry4>();
            IEnumerable<string> files = DirectoryHelpers.EnumerateFiles(path);
            var options = new ParallelOptions();
            // The worker count is the processor count minus one configured amount, with a second
            // configured amount as the floor. For example, 8 processors, a subtraction of 2 and a
            // floor of 1 give Math.Max(6, 1) = 6.
            options.MaxDegreeOfParallelism = Math.Max(Environment.ProcessorCount - FeatureFlags.Get(17212), FeatureFlags.Get(17216));

            Parallel.ForEach(files, options, file =>
            {
                DateTime started = DateTime.Now;
                string error = string.Empty;
                string name = DecodeName(PathPartsCombiner.GetFileName(file));
                // Starting lock state for this file. It changes only if opening a large file
                // throws.
                bool isLocked = FeatureFlags.Get(78800) != 0;
                try
                {
                    var fileInfo = new Alphaleonis.Win32.Filesystem.FileInfo(file);
                    string hash = string.Empty;
                    // Large files are not read in full. The open only checks that the file can be
                    // taken with the configured mode, access and share, and the identifier is
                    // formatted from length and local write ticks. Smaller files get a content
                    // MD5.
                    if (fileInfo.Length >= FeatureFlags.GetLong(78804))
                    {
                        try
                        {
                            using (FileOperations.Open(file, (FileMode)FeatureFlags.Get(78812), (FileAccess)FeatureFlags.Get(78816), (FileShare)FeatureFlags.Get(78820)))
                            {
                                hash = string.Format(StringTable2.Get(42499), fileInfo.Length, fileInfo.LastWriteTime.Ticks);
                            }
                        }
                        catch (IOException e)
                        {
                            // After a failed open the entry is still added, but with an empty
                            // VersionIdentifier and the configured lock flag.
                            isLocked = FeatureFlags.Get(78824) != 0;
                            error = string.Concat(StringTable2.Get(93285), name, StringTable2.Get(312092), e.Message);
                            Log.Error(error, e);
                        }
                    }
                    else
                    {
                        hash = GetFileHash_360(file);
                    }

                    var entry = new FileEntry4();
                    entry.FileName = name;
                    entry.VersionIdentifier = hash;
                    entry.SourceFileId = file;
                    entry.LastModified = fileInfo.LastWriteTimeUtc;
                    entry.FileSize = fileInfo.Length;
                    entry.IsFileOpen = isLocked;
                    results.Add(entry);
                }
                catch (IOException e)
                {
                    error = string.Concat(StringTable2.Get(93285), name, StringTable2.Get(312092), e.Message);
                    Log.Error(error, e);
                    var lockedEntry = new FileEntry4();
                    lockedEntry.FileName = name;
                    lockedEntry.IsFileOpen = FeatureFlags.Get(78828) != 0;
                    results.Add(lockedEntry);
                }
                catch (Exception e)
                {
                    error = string.Concat(StringTable2.Get(312135), name, StringTable2.Get(312176), e.Message);
                    Log.Error(error, e);
                }

                double elapsed = (DateTime.Now - started).TotalMilliseconds;
                // Timing is logged only for files that finished without an error message,
                // including large files whose open succeeded.
                if (string.IsNullOrEmpty(error))
                {
                    Log.Debug(string.Format(StringTable2.Get(312265), name, elapsed));
                }
            });

            return results.ToArray();
        }

        public string[] ListFileNames(string path, string name = null, bool recursive = false, bool force = false)
        {
            // Returns every file and subdirectory entry directly under path; the other arguments
            // are ignored.
            return DirectoryHelpers.EnumerateFileSystemEntries(path).ToArray();
        }

        public ChildItem[] GetEntries(string name)
        {
            return null;
        }

        public ChildItem[] GetAllEntries(string affectedStatus = null)
        {
            return null;
        }

        public string GetFolderPath(string name = null)
        {
            return null;
        }

        public void RemoveFile(string name)
        {
        }

        /// <summary>
        /// Copies the entry only when its SourceFileId starts with a fixed string-table prefix or
        /// PathSanitizer accepts it. In that case the returned path is the copy in
        /// destinationFolder, and it is recorded for Cleanup. Otherwise the original SourceFileId
        /// is returned uncopied. Either way a summary of the returned file is logged.
        /// </summary>
        public string UploadFile2(FileEntry4 entry, string destinationFolder, string name = null, bool force = false)
        {
            string path = entry.SourceFileId;
            if (path.StartsWith(StringTable2.Get(62819)) || PathSanitizer.IsSafePath(path))
            {
                Log.Info(path.StartsWith(StringTable2.Get(62819)) ? StringTable2.Get(93182) : StringTable2.Get(90003));
                path = PathPartsCombiner.Combine(destinationFolder, PathPartsCombiner.GetFileName(path));
                DownloadFile_ToCleanup = path;
                FileOperations.Copy(entry.SourceFileId, path, (Alphaleonis.Win32.Filesystem.CopyOptions)FeatureFlags.Get(17232));
            }
            // BuildTimestampedName reads the file's write time and owner, so the returned path has
            // to exist at this point.
            LogFileLocator.GetLogger().Info(BuildTimestampedName(path));
            return path;
        }

        public string DownloadFile_ToCleanup
        {
            get { return downloadFileToCleanup; }
            set { downloadFileToCleanup = value; }
        }

        public string[] AdditionalFiles_ToCleanup
        {
            get { return additionalFilesToCleanup; }
            set { additionalFilesToCleanup = value; }
        }

        /// <summary>
        /// Removes the file recorded by UploadFile2 through MarkForDeletion, then clears the record
        /// so a second call does not target the same path again.
        /// </summary>
        public void Cleanup()
        {
            var entry = new FileEntry4();
            entry.SourceFileId = DownloadFile_ToCleanup;
            MarkForDeletion(entry, FeatureFlags.Get(17236) != 0);
            DownloadFile_ToCleanup = null;
        }

        /// <summary>
        /// Returns only the source file name from the entry, not the full destination path, even
        /// though the copy is made.
        /// </summary>
        public string BuildDestinationPath(string destinationFolder, string sourceFile, FileSync.FileSyncInfo syncInfo, FileEntry4 existing, bool force = false)
        {
            string copiedFile;
            return CopyToFolder(destinationFolder, sourceFile, syncInfo, out copiedFile).FileName;
        }

        /// <summary>
        /// Copies sourceFile into destinationFolder under the same name and describes the result.
        /// The out parameter receives the full destination path.
        /// </summary>
        private FileEntry4 CopyToFolder(string destinationFolder, string sourceFile, FileSync.FileSyncInfo syncInfo, out string destinationFile)
        {
            var sourceFileName = PathPartsCombiner.GetFileName(sourceFile);
            destinationFile = PathPartsCombiner.Combine(destinationFolder, sourceFileName);
            // Both paths are made absolute and stripped of trailing separators, then compared
            // case-insensitively. When source and destination are the same file, the copy is
            // skipped and only the entry is built.
            if (!string.Equals(NormalizeDirectory(sourceFile), NormalizeDirectory(destinationFile), StringComparison.CurrentCultureIgnoreCase))
            {
                if (FileOperations.Exists(destinationFile))
                {
                    // Attributes on an existing destination are reset to Normal first, so a
                    // read-only target can be overwritten by the following copy.
                    FileSync.ClearAttributes(destinationFile, FileAttributes.Normal);
                }
                FileOperations.Copy(sourceFile, destinationFile, Alphaleonis.Win32.Filesystem.CopyOptions.None);
            }

            var destinationFileInfo = new Alphaleonis.Win32.Filesystem.FileInfo(destinationFile);
            var result = new FileEntry4();
            result.FileName = sourceFileName;
            string hash;
            // The threshold has the same effect as in GetFileItems but reads its own FeatureFlags
            // entry. Below it the file content is hashed; at or above it the length and local
            // write ticks are used. An identifier therefore changes only when the bytes, or the
            // size or time, change.
            if (destinationFileInfo.Length < FeatureFlags.GetLong(17264))
            {
                hash = GetFileHash_360(destinationFile);
            }
            else
            {
                hash = string.Format(StringTable2.Get(42499), destinationFileInfo.Length, destinationFileInfo.LastWriteTime.Ticks);
            }
            result.VersionIdentifier = hash;
            result.SourceFileId = destinationFile;
            result.LastModified = destinationFileInfo.LastWriteTimeUtc;
            result.FileSize = destinationFileInfo.Length;
            return result;
        }

        /// <summary>
        /// Deletes the file at SourceFileId. The force argument is ignored in favour of a
        /// FeatureFlags value.
        /// </summary>
        public void MarkForDeletion(FileEntry4 entry, bool force = false)
        {
            FileSync.RemoveFile(entry.SourceFileId, FeatureFlags.Get(17272) != 0);
        }

        public void RefreshFolder(string path, bool force = false)
        {
        }

        public string EncodeName(string name)
        {
            return name;
        }

        public bool IsFolderItem(FileEntry4 entry)
        {
            return FeatureFlags.Get(17276) != 0;
        }

        public bool IsSupportedExtension(string path)
        {
            return FeatureFlags.Get(17280) != 0;
        }

        public bool IsSupportedPath(string path)
        {
            return FeatureFlags.Get(17284) != 0;
        }

        /// <summary>
        /// In verify mode an open source file is logged and gets its own configured answer. All
        /// other cases, including verify being false, return a second configured value; target is
        /// never inspected.
        /// </summary>
        public bool ShouldSkipItem(bool verify, FileEntry4 source, FileEntry4 target)
        {
            if (verify)
            {
                if (source.IsFileOpen)
                {
                    string message = string.Concat(StringTable2.Get(93285), source.FileName, StringTable2.Get(93298));
                    Log.Info(message);
                    return FeatureFlags.Get(17288) != 0;
                }
            }
            return FeatureFlags.Get(17292) != 0;
        }

        public bool IsValidName(string name)
        {
            return FeatureFlags.Get(17296) != 0;
        }

        public string[] UnsupportedFileExtensions
        {
            get { return Array.Empty<string>(); }
        }

        public long? UnsupportedFileSize
        {
            get { return null; }
        }

        public long? MinFileSize
        {
            get { return null; }
        }

        public bool IsSource
        {
            get { return isSource; }
            private set { isSource = value; }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Returns the MD5 of the file as lowercase hex. The stream is read through a buffer whose
        /// size comes from FeatureFlags.
        /// </summary>
        private string GetFileHash_360(string path)
        {
            MD5 md5 = MD5.Create();

            try
            {
                // BitConverter produces hyphen-separated uppercase pairs. A string-table value is
                // removed from that text before lowercasing, and the MD5 object is disposed in
                // finally whether hashing succeeds or throws.
                using (var fileStream = FileOperations.OpenRead(path))
                using (var bufferedStream = new BufferedStream(fileStream, FeatureFlags.Get(17304)))
                    return BitConverter.ToString(md5.ComputeHash(bufferedStream)).Replace(StringTable2.Get(10358), "").ToLower();
            }
            finally
            {
                md5?.Dispose();
            }
        }

        /// <summary>
        /// Builds a multi-line description of a file: a header containing its name, then labelled
        /// lines for the full path, the local last write time in the current culture's default
        /// format, and the owner. Each line comes from ConcatenatePaths.
        /// </summary>
        internal static string BuildTimestampedName(string path)
        {
            var fileInfo = new FileInfo(path);
            var header = string.Concat(StringTable2.Get(93494), Path.GetFileName(path), StringTable2.Get(93509));
            var owner = GetFileOwner(path);
            var text = string.Concat(header, ConcatenatePaths(StringTable2.Get(93524), path));
            var modifiedLabel = StringTable2.Get(93545);
            DateTime modified = fileInfo.LastWriteTime;
            return string.Concat(string.Concat(text, ConcatenatePaths(modifiedLabel, modified.ToString())), ConcatenatePaths(StringTable2.Get(93572), owner));
        }

        /// <summary>
        /// Resolves the owner's SID to an account name. If translation fails, a string-table prefix
        /// is followed by the raw SID. If reading the ACL fails, fileSecurity is still null, so the
        /// retry in the outer catch throws and the fixed fallback text is returned.
        /// </summary>
        private static string GetFileOwner(string path)
        {
            FileSecurity fileSecurity = null;
            try
            {
                fileSecurity = File.GetAccessControl(path);
                IdentityReference owner = fileSecurity.GetOwner(typeof(SecurityIdentifier));
                string ownerSid = owner?.ToString()?.Trim() ?? StringTable2.Get(93583);

                try
                {
                    return (owner.Translate(typeof(NTAccount)) as NTAccount).ToString();
                }
                catch
                {
                    return string.Concat(StringTable2.Get(93650), ownerSid);
                }
            }
            catch
            {
                try
                {
                    return (fileSecurity.GetOwner(typeof(NTAccount)).Translate(typeof(NTAccount)) as NTAccount).ToString();
                }
                catch
                {
                    return StringTable2.Get(93661);
                }
            }
        }

        /// <summary>
        /// Reads a named worksheet into one dictionary per data row, keyed by the trimmed text of a
        /// configured header row. Columns run from 1 to the last used column, and rows from a
        /// configured start to the last used row.
        /// </summary>
        public static List<Dictionary<string, string>> ReadWorksheetRows(string fileName)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

            var worksheet = new XLWorkbook(fileName).Worksheet(StringTable2.Get(93758));

            if (worksheet != null)
            {
                var lastUsedColumn = worksheet.LastColumnUsed().ColumnNumber();
                for (int lastRow = worksheet.LastRowUsed().RowNumber(), i = FeatureFlags.Get(17308); i <= lastRow; i += 1)
                {
                    var row = new Dictionary<string, string>();
                    for (int j = 1; j <= lastUsedColumn; j += 1)
                    {
                        // Dictionary.Add throws ArgumentException if two header cells trim to the
                        // same text, including two blank headers, so the headers must be unique.
                        row.Add(worksheet.Cell(FeatureFlags.Get(17316), j).GetValue<string>().Trim(),
                            worksheet.Cell(i, j).GetValue<string>().Trim());
                    }
                    list.Add(row);
                }
            }

            return list;
        }

        /// <summary>
        /// Writes a fixed ten-part banner into the sheet and then protects it. Each part is a
        /// merged range whose bounds, fonts, heights and border styles come from FeatureFlags.
        /// </summary>
        public static void ApplyWorksheetStyles(IXLWorksheet worksheet, string headerColor)
        {
            // This thin bottom border covers the whole sheet; each banner range then sets its own
            // border style.
            worksheet.Style.Border.SetBottomBorder(XLBorderStyleValues.Thin);

            IXLRange firstRow = worksheet.Range(FeatureFlags.Get(17444), FeatureFlags.Get(17448), FeatureFlags.Get(17452), FeatureFlags.Get(17456));
            firstRow.Value = StringTable2.Get(93921);
            firstRow.Merge();
            IXLFont firstRowFont = firstRow.Style.Font;
            firstRowFont.Bold = FeatureFlags.Get(17460) != 0;
            firstRowFont.FontSize = FeatureFlags.GetDouble(17464);

            IXLRange secondRow = worksheet.Range(FeatureFlags.Get(17472), FeatureFlags.Get(17476), FeatureFlags.Get(17480), FeatureFlags.Get(17484));
            secondRow.Value = StringTable2.Get(94103);
            secondRow.Merge();
            secondRow.Style.Border.SetBottomBorder((XLBorderStyleValues)FeatureFlags.Get(17488));
            IXLFont secondRowFont = secondRow.Style.Font;
            secondRowFont.Bold = FeatureFlags.Get(17492) != 0;
            secondRowFont.FontSize = FeatureFlags.GetDouble(17496);

            IXLRange thirdRow = worksheet.Range(FeatureFlags.Get(17504), FeatureFlags.Get(17508), FeatureFlags.Get(17512), FeatureFlags.Get(17516));
            thirdRow.Merge();
            thirdRow.Value = StringTable2.Get(94128);
            worksheet.Row(FeatureFlags.Get(17520)).Height = FeatureFlags.GetDouble(17524);
            thirdRow.Style.Border.SetBottomBorder((XLBorderStyleValues)FeatureFlags.Get(17532));
            thirdRow.Style.Font.Bold = FeatureFlags.Get(17536) != 0;
            thirdRow.Style.Font.FontSize = FeatureFlags.GetDouble(17540);

            IXLRange fourthRow = worksheet.Range(FeatureFlags.Get(17548), FeatureFlags.Get(17552), FeatureFlags.Get(17556), FeatureFlags.Get(17560));
            fourthRow.Merge();
            fourthRow.Value = StringTable2.Get(94143);
            worksheet.Row(FeatureFlags.Get(17564)).Height = FeatureFlags.GetDouble(17568);
            fourthRow.Style.Border.SetBottomBorder((XLBorderStyleValues)FeatureFlags.Get(17576));
            fourthRow.Style.Alignment.WrapText = FeatureFlags.Get(17580) != 0;

            IXLRange fifthRow = worksheet.Range(FeatureFlags.Get(17584), FeatureFlags.Get(17588), FeatureFlags.Get(17592), FeatureFlags.Get(17596));
            fifthRow.Merge();
            fifthRow.Value = StringTable2.Get(94335);
            worksheet.Row(FeatureFlags.Get(17600)).Height = FeatureFlags.GetDouble(17604);
            fifthRow.Style.Border.SetBottomBorder((XLBorderStyleValues)FeatureFlags.Get(17612));
            fifthRow.Style.Alignment.WrapText = FeatureFlags.Get(17616) != 0;

            IXLRange sixthRow = worksheet.Range(FeatureFlags.Get(17620), FeatureFlags.Get(17624), FeatureFlags.Get(17628), FeatureFlags.Get(17632));
            sixthRow.Merge();
            sixthRow.Value = StringTable2.Get(94549);
            worksheet.Row(FeatureFlags.Get(17636)).Height = FeatureFlags.GetDouble(17640);
            sixthRow.Style.Border.SetBottomBorder((XLBorderStyleValues)FeatureFlags.Get(17648));

            IXLRange seventhRow = worksheet.Range(FeatureFlags.Get(17652), FeatureFlags.Get(17656), FeatureFlags.Get(17660), FeatureFlags.Get(17664));
            seventhRow.Merge();
            seventhRow.Value = StringTable2.Get(57572);
            seventhRow.Style.Border.SetBottomBorder((XLBorderStyleValues)FeatureFlags.Get(17668));

            IXLRange eighthRow = worksheet.Range(FeatureFlags.Get(17672), FeatureFlags.Get(17676), FeatureFlags.Get(17680), FeatureFlags.Get(17684));
            eighthRow.Merge();
            // The generation time is the local clock, formatted with the invariant culture so the
            // text does not vary with the machine's locale.
            var current = DateTime.Now;
            eighthRow.Value = current.ToString(StringTable2.Get(94650), CultureInfo.InvariantCulture);
            eighthRow.Style.Border.SetBottomBorder((XLBorderStyleValues)FeatureFlags.Get(17688));

            IXLRange ninthRow = worksheet.Range(FeatureFlags.Get(17692), FeatureFlags.Get(17696), FeatureFlags.Get(17700), FeatureFlags.Get(17704));
            ninthRow.Merge();
            ninthRow.Value = StringTable2.Get(94671);
            ninthRow.Style.Border.SetBottomBorder((XLBorderStyleValues)FeatureFlags.Get(17708));

            IXLRange tenthRow = worksheet.Range(FeatureFlags.Get(17712), FeatureFlags.Get(17716), FeatureFlags.Get(17720), FeatureFlags.Get(17724));
            tenthRow.Merge();
            // The tenth range shows the caller's headerColor argument as text; no colour is
            // applied here.
            tenthRow.Value = headerColor;
            tenthRow.Style.Border.SetBottomBorder((XLBorderStyleValues)FeatureFlags.Get(17728));

            // Protection is applied last, after all values and styles are set. No password is
            // given, only the hash algorithm.
            worksheet.Protect(XLProtectionAlgorithm.Algorithm.SHA512);
        }

        /// <summary>
        /// Tries an exclusive read-write open and closes it at once. Any IOException, including
        /// FileNotFoundException, gives false. Other exceptions, such as
        /// UnauthorizedAccessException, are not caught and reach the caller.
        /// </summary>
        public static bool IsFileAccessible(string filePath)
        {
            try
            {
                File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// this method ensures the string passed, will not end with "/" or "\\"
        /// </summary>
        internal static string NormalizeDirectory(string path)
        {
            // Resolves the path to an absolute one first, so relative and absolute forms of the
            // same location end up as the same string. For example, "C:\data\" becomes "C:\data".
            var destinationPath = PathPartsCombiner.GetFullPath(path);

            var seperators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

            return destinationPath.TrimEnd(seperators);
        }

        internal static string ConcatenatePaths(string label, string value)
        {
            // Each call starts with a newline, so chained results form one labelled line per value
            // under the header in BuildTimestampedName.
            return string.Concat(Environment.NewLine, label, StringTable2.Get(18526), value);
        }

        /// <summary>
        /// Attaches a list validation to the whole column with an in-cell dropdown, using the same
        /// title and text for the input prompt and the error. Blank cells are ignored. Warning
        /// style lets a user keep a value that is not on the list.
        /// </summary>
        internal static IXLDataValidation CreateColumnValidation(IXLColumn column)
        {
            var validation = column.SetDataValidation();
            validation.IgnoreBlanks = true;
            validation.InCellDropdown = true;
            validation.InputTitle = StringTable2.Get(94694);
            validation.InputMessage = StringTable2.Get(94751);
            validation.ShowInputMessage = FeatureFlags.Get(17776) != 0;
            validation.ErrorTitle = StringTable2.Get(94694);
            validation.ErrorMessage = StringTable2.Get(94751);
            validation.ErrorStyle = XLErrorStyle.Warning;
            validation.List(StringTable2.Get(94810));
            return validation;
        }

        /// <summary>
        /// Changes an existing validation in place, setting the dropdown, warning style and a
        /// second set of error texts. It returns the same object so calls can be chained.
        /// </summary>
        internal static IXLDataValidation ApplyValidationRules(IXLDataValidation validation)
        {
            validation.InCellDropdown = true;
            validation.ErrorStyle = XLErrorStyle.Warning;
            validation.ErrorTitle = StringTable2.Get(94823);
            validation.ErrorMessage = StringTable2.Get(94880);
            return validation;
        }
        #endregion
    }
}
