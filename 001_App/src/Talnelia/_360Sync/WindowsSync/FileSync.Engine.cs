using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// The file sync of a mapping between two folder endpoints: each folder is scanned on both
    /// sides, compared with the sync index of the last run and its changes applied through the
    /// endpoints; its subfolders follow the same way.
    /// </summary>
    public partial class FileSync
    {
        /// <summary>
        /// The running mapping's log, its folder checks and status codes, and its sync index.
        /// </summary>
        private FileSyncMappingLogWriter folderMappingLog;
        private FileSyncClosure folderChecks;
        private SyncIndex mappingIndex;
        private readonly List<SyncIndex> registeredIndexes = new List<SyncIndex>();

        /// <summary>
        /// The folder being synced: its log, its destination and its project in the sync index
        /// (keyed by the source folder).
        /// </summary>
        private FileSyncFolderLogWriter syncFolderLog;
        private string syncDestination;
        private string syncIndexKey;
        private SyncIndexProject syncIndexProject;

        /// <summary>
        /// Folders renamed during the run, from the old path to the new one.
        /// </summary>
        internal Dictionary<string, string> PathRenames { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Connection names already looked up by GetCachedPath, with the requirement each names.
        /// </summary>
        private static readonly Dictionary<string, string> pathCache = new Dictionary<string, string>();

        /// <summary>
        /// Syncs a mapping between two folder endpoints: both endpoints are set up for the sync,
        /// the source folder is synced into the destination folder (StartWatching), the sync index
        /// is saved for the next run, and the folders' status codes give the mapping's status.
        /// </summary>
        private int SyncFolderMapping(ConfigFileSyncMapping mapping, FileSyncMappingLogWriter mappingLog)
        {
            folderMappingLog = mappingLog;
            folderChecks = new FileSyncClosure { Owner = this, Label = mapping.Name, LogWriter = mappingLog, Codes = new List<int>(), Errors = new List<string>() };
            mappingIndex = LoadSyncIndex(mapping.Destination.FolderId);
            Context.Source.SyncFiles(device, Context, new SyncOptions(), true);
            Context.Destination.SyncFiles(device, Context, new SyncOptions(), false);

            FolderSyncContext root = new FolderSyncContext();
            root.syncState = Context.Stats;
            root.scanState = new FolderScanContext { owner = this, sourcePath = mapping.Source.FolderId, folderPath = mapping.Destination.FolderId, ignoreCase = true, mappingLogWriter = mappingLog };
            using (root.logWriter = syncFolderLog = mappingLog.LogFolder(mapping.Source.FolderId))
            {
                try
                {
                    root.logWriter.UpdateFolder(root.SetLastWriteTime);
                    root.StartWatching(false);
                }
                catch
                {
                    root.logWriter.MarkTerminalStatus(FileSyncFolderTerminalStatus.Failed);
                    throw;
                }
            }
            foreach (SyncIndex index in registeredIndexes.Prepend(mappingIndex))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(index.FilePath));
                File.WriteAllText(index.FilePath, JsonConvert.SerializeObject(index));
            }
            logger.Info(Context.Stats.BuildReport(false));
            return CalculateMappingStatus(folderChecks.Codes);
        }

        /// <summary>
        /// Syncs the files of sourcePath into folderPath, logged in the open folder log, then each
        /// source subfolder into a destination subfolder of its name unless the mapping ignores
        /// subfolders; a subfolder the path checks turn away is logged and left. True when a file
        /// was copied or removed.
        /// </summary>
        internal bool SyncFolderContents(string sourcePath, string folderPath, ref SyncStatistics stats, bool ignoreCase, bool force)
        {
            FileSyncFolderLogWriter folderLog = syncFolderLog;
            long changes = stats.UploadFiles + stats.DeletedFiles;
            long bytes = stats.UploadBytes;
            FolderSyncContext files = new FolderSyncContext { logWriter = folderLog, syncState = stats, syncIndex = mappingIndex };
            files.scanState = new FolderScanContext { owner = this, sourcePath = sourcePath, folderPath = folderPath, ignoreCase = ignoreCase, mappingLogWriter = folderMappingLog };
            files.indexProject = mappingIndex.GetOrAddProject(sourcePath);
            files.processedNames = new HashSet<string>();
            files.completedNames = new HashSet<string>();
            syncDestination = folderPath;
            syncIndexKey = sourcePath;
            syncIndexProject = files.indexProject;
            files.ExecuteMappingScan(force);
            files.RunSyncPass(force);
            files.FinishSync(force);
            folderChecks.Codes.Add(files.resultCode);
            stats.ExecutionFinish = DateTime.Now;
            files.totalBytes = stats.UploadBytes - bytes;
            folderLog.UpdateFolder(files.ApplySizeAndDate);

            if (!Mapping.IgnoreSubfolders && !Context.Source.SkipsSubfolders)
            {
                List<string> subfolders = Context.Source.ListFileNames(sourcePath, null, force).Where(entry => Context.Source.FileExists(entry, force)).ToList();
                subfolders.Where(folderChecks.ShouldProcess).ToList().ForEach(folderChecks.ProcessFile);
                foreach (string subfolder in subfolders.Except(folderChecks.Errors))
                {
                    FolderSyncContext entry = new FolderSyncContext { syncState = stats };
                    entry.scanState = new FolderScanContext { owner = this, sourcePath = subfolder, folderPath = folderPath, ignoreCase = ignoreCase, mappingLogWriter = folderMappingLog };
                    using (entry.logWriter = syncFolderLog = folderMappingLog.LogFolder(subfolder))
                    {
                        entry.logWriter.UpdateFolder(entry.SetLastWriteTime);
                        entry.ProcessFolderEntry(force);
                    }
                    stats = entry.syncState;
                }
            }
            stats.ExecutionFinish = DateTime.Now;
            return stats.UploadFiles + stats.DeletedFiles > changes;
        }

        /// <summary>
        /// Lists the folder on both sides through the endpoints. Source files the mapping's name
        /// and extension rules leave out, or empty ones when skipEmpty is set, are not listed.
        /// removedIndexes and deletedNames give the destination files the index knows from an
        /// earlier sync whose source is gone. The folder log records the path and file count.
        /// </summary>
        internal void ScanFolders(string sourcePath, string folderPath, FileSyncFolderLogWriter logWriter, string outputPath, out FileEntry4[] pendingItems, out string[] pendingNames,
            out FileEntry4[] remainingItems, out string[] remainingNames, out List<int> removedIndexes, FileSyncMappingLogWriter mappingLogWriter, out HashSet<string> deletedNames,
            bool ignoreCase, bool force, bool skipEmpty, FileSyncFolderLog folderLog)
        {
            pendingItems = Context.Source.GetFileItems(sourcePath, Mapping, force)
                .Where(item => !IsIgnoredFile(GetEntryName(item)) && !IsExcludedEntry(GetEntryName(item))
                    && Mapping.IsFileExtensionIncludedInSync(GetEntryName(item)) && Mapping.IsFileNameIncludedInSync(GetEntryName(item))
                    && !(skipEmpty && item.FileSize == 0))
                .ToArray();
            pendingNames = pendingItems.Select(GetEntryName).ToArray();
            remainingItems = Context.Destination.FileExists(folderPath, force, true) ? Context.Destination.GetFileItems(folderPath, Mapping, force, true) : new FileEntry4[0];
            remainingNames = remainingItems.Select(GetEntryName).ToArray();
            System.StringComparer comparer = ignoreCase ? System.StringComparer.OrdinalIgnoreCase : System.StringComparer.Ordinal;
            HashSet<string> sourceNames = new HashSet<string>(pendingNames, comparer);
            removedIndexes = new List<int>();
            deletedNames = new HashSet<string>(comparer);
            for (int i = 0; i < remainingNames.Length; i++)
            {
                string name = remainingNames[i];
                if (!sourceNames.Contains(name) && syncIndexProject.Files.Any(file => comparer.Equals(file.Key, name)))
                {
                    removedIndexes.Add(i);
                    deletedNames.Add(name);
                }
            }
            int count = pendingItems.Length;
            logWriter.UpdateFolder(folder => { folder.FolderPath = sourcePath; folder.NumFiles = count; });
        }

        /// <summary>
        /// Compares both listings with the sync index. addedNames: files added on the destination
        /// since the last sync (not in the source nor in the index); modifiedNames: files whose
        /// destination copy changed since the last sync; changedEntries: destination files the
        /// index ties to a source file of another name, under that name; finishedNames: files
        /// unchanged on both sides, and source files outside the endpoints' size limits. False
        /// when a file was left out for its size.
        /// </summary>
        internal bool DetectChanges(FileEntry4[] pendingItems, FileEntry4[] remainingItems, SyncIndexProject indexProject, bool skipIndexCheck, FileSyncFolderLogWriter logWriter,
            HashSet<string> deletedNames, out HashSet<string> addedNames, out HashSet<string> modifiedNames, out Dictionary<string, FileEntry4> changedEntries, out HashSet<string> finishedNames)
        {
            addedNames = new HashSet<string>();
            modifiedNames = new HashSet<string>();
            changedEntries = new Dictionary<string, FileEntry4>();
            finishedNames = new HashSet<string>();
            Dictionary<string, SyncIndexFile> index = skipIndexCheck ? new Dictionary<string, SyncIndexFile>() : indexProject.Files.GroupBy(file => file.Key).ToDictionary(group => group.Key, group => group.First().Value);
            bool allInLimits = true;
            foreach (FileEntry4 destination in remainingItems)
            {
                string name = GetEntryName(destination);
                KeyValuePair<string, SyncIndexFile> owner = index.FirstOrDefault(file => file.Key != name && destination.SourceFileId != null && file.Value.DestinationFileId == destination.SourceFileId);
                if (owner.Value != null)
                {
                    changedEntries[name] = new FileEntry4 { FileName = owner.Key, SourceFileId = destination.SourceFileId, VersionIdentifier = destination.VersionIdentifier, LastModified = destination.LastModified, FileSize = destination.FileSize };
                }
                else if (!pendingItems.Any(source => GetEntryName(source) == name) && !index.ContainsKey(name) && !deletedNames.Contains(name))
                {
                    addedNames.Add(name);
                }
                else if (index.TryGetValue(name, out SyncIndexFile file) && file.DestinationVersion != destination.VersionIdentifier)
                {
                    modifiedNames.Add(name);
                }
            }
            foreach (FileEntry4 source in pendingItems)
            {
                string name = GetEntryName(source);
                if (!IsWithinSizeRange(source))
                {
                    logWriter.LogFile(name, source.FileSize ?? 0).MarkTerminalStatus(FileSyncFileTerminalStatus.InvalidFileSize);
                    finishedNames.Add(name);
                    allInLimits = false;
                }
                else if (index.TryGetValue(name, out SyncIndexFile file) && file.SourceVersion == source.VersionIdentifier && remainingItems.Any(destination => GetEntryName(destination) == name && destination.VersionIdentifier == file.DestinationVersion))
                {
                    finishedNames.Add(name);
                }
            }
            return allInLimits;
        }

        /// <summary>
        /// Copies each source file not in completedNames to the destination folder through the
        /// destination endpoint and records it in the sync index and the folder log; a failed copy
        /// is logged and counted. When the configuration propagates deletions (and does not keep
        /// destination files), destination files the index knows and the source no longer has are
        /// removed. False when such a removal failed.
        /// </summary>
        internal bool ApplyChanges(FileEntry4[] pendingItems, FileEntry4[] remainingItems, bool force, HashSet<string> completedNames)
        {
            SyncStatistics stats = Context.Stats;
            foreach (FileEntry4 item in pendingItems.Where(item => !completedNames.Contains(GetEntryName(item))))
            {
                string name = GetEntryName(item);
                FileEntry4 existing = remainingItems.FirstOrDefault(destination => GetEntryName(destination) == name);
                using (FileSyncFileLogWriter fileLog = syncFolderLog.LogFile(name, item.FileSize ?? 0))
                {
                    try
                    {
                        FileEntry4 copied = Context.Destination.CopyItemToFolder(syncDestination, item.SourceFileId,
                            new FileSyncInfo { SyncIndex = mappingIndex, IndexFileName = syncIndexKey, SyncId = Context.SyncId, SourceFileName = name }, existing, true);
                        SyncIndexFile indexed = syncIndexProject.GetOrAddFile(name, out bool found);
                        indexed.SourceFileId = item.SourceFileId;
                        indexed.SourceVersion = item.VersionIdentifier;
                        indexed.SourceLastUpdated = item.LastModified;
                        indexed.DestinationFileId = copied.SourceFileId;
                        indexed.DestinationVersion = copied.VersionIdentifier;
                        indexed.DestinationLastUpdated = copied.LastModified;
                        indexed.FileLastSynced = DateTime.UtcNow;
                        if (existing == null) stats.NewFiles++; else stats.UpdatedFiles++;
                        stats.UploadFiles++;
                        stats.UploadBytes += item.FileSize ?? 0;
                        fileLog.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(name + ": " + ex.Message, ex);
                        stats.FailedFiles++;
                        fileLog.MarkTerminalStatus(FileSyncFileTerminalStatus.UnknownError);
                    }
                }
            }

            bool removed = true;
            if (device.Configuration.PropagateDeletions && !device.Configuration.KeepDestinationFiles)
            {
                foreach (FileEntry4 item in remainingItems.Where(destination => !pendingItems.Any(source => GetEntryName(source) == GetEntryName(destination))
                    && syncIndexProject.Files.Any(file => file.Key == GetEntryName(destination))))
                {
                    try
                    {
                        Context.Destination.MarkForDeletion(item, true);
                        syncIndexProject.RemoveFile(GetEntryName(item));
                        stats.DeletedFiles++;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(GetEntryName(item) + ": " + ex.Message, ex);
                        removed = false;
                    }
                }
            }
            return removed;
        }

        /// <summary>
        /// The name a file is matched under on both sides.
        /// </summary>
        internal string GetEntryName(FileEntry4 entry)
        {
            return GetEntryName(entry.FileName);
        }

        internal string GetEntryName(string fileName)
        {
            return fileName;
        }

        /// <summary>
        /// A path stored in the sync index as a full local path.
        /// </summary>
        internal string ToLocalPath(string path)
        {
            return Path.GetFullPath(path);
        }

        /// <summary>
        /// A folder's path below the mapping's source folder, or the path itself when it is not
        /// below it.
        /// </summary>
        internal string ResolveFolderPath(string path)
        {
            string root = Mapping.Source.FolderId;
            return path != null && path.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? new PathResolver { basePath = root }.ResolvePath(path) : path;
        }

        /// <summary>
        /// The name a folder is logged under: its path below the mapping's source folder.
        /// </summary>
        internal string GetFolderLogPath(string folder, string label, bool refresh, bool isTarget)
        {
            return ResolveFolderPath(folder);
        }

        /// <summary>
        /// The sync index kept for a destination folder (under TempPathData, per configuration); a
        /// new one when there is none yet.
        /// </summary>
        internal SyncIndex LoadSyncIndex(string folder)
        {
            string name = string.Concat(folder.Split(Path.GetInvalidFileNameChars().Append(':').ToArray())) + ".json";
            string path = Path.Combine(TempPathData, "Index", device.ConfigurationId ?? "", name);
            SyncIndex index = File.Exists(path) ? JsonConvert.DeserializeObject<SyncIndex>(File.ReadAllText(path)) : new SyncIndex();
            index.FilePath = path;
            return index;
        }

        /// <summary>
        /// An index found during the run; it is saved with the mapping's own.
        /// </summary>
        internal void RegisterSyncIndex(SyncIndex index)
        {
            registeredIndexes.Add(index);
        }

        private sealed partial class PathResolver
        {
            public string basePath;
        }

        private sealed partial class FileSyncClosure
        {
            public FileSync Owner;
            public string Label;
            public bool ForceCopy;
            public FileSyncMappingLogWriter LogWriter;
            public List<int> Codes;
            public List<string> Errors;
        }

        private sealed partial class EntryContext
        {
            /// <summary>
            /// Items other than the one the changed entry's key names.
            /// </summary>
            internal bool MatchesEntryKey(FileEntry4 item)
            {
                return SyncContext.context.scanState.owner.GetEntryName(item) != Pair.Key;
            }
        }

        private sealed class NameMatchScope
        {
            public EntryContext KeyScope;
            public string TargetName;

            internal bool MatchesTargetName(FileEntry4 item)
            {
                return KeyScope.SyncContext.context.scanState.owner.GetEntryName(item) == TargetName;
            }
        }

        internal sealed partial class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            public static Action<FileSyncFolderLog> LogFolderComplete;
            public static Action<FileSyncFolderLog> LogFolderWarning;

            /// <summary>
            /// DetectChanges left files out for their size.
            /// </summary>
            internal void SetLogFlagOne(FileSyncFolderLog folderLog) => folderLog.SkippedFilesDueToLimit = true;

            /// <summary>
            /// ApplyChanges could not remove a file the source no longer has.
            /// </summary>
            internal void SetLogFlagTwo(FileSyncFolderLog folderLog) => folderLog.RemoveFilesNotInSourceFailed = true;

            /// <summary>
            /// The requirement a connection name stands for, by its name or its display text;
            /// null when it names none.
            /// </summary>
            internal string FindTypeName(string name) => Enum.GetValues(typeof(IntegrationExtensions.Requirements)).Cast<IntegrationExtensions.Requirements>()
                .Where(requirement => requirement.ToString() == name || requirement.RequirementDisplayString() == name).Select(requirement => requirement.ToString()).FirstOrDefault();
        }
    }
}
