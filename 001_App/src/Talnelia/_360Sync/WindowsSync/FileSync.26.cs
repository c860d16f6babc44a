/*
 * Nested helper classes that carry captured state for FileSync's folder synchronization and supply
 * the predicates and callbacks used along the way. FolderScanContext holds one folder's
 * parameters. FolderSyncContext points to it through scanState and drives the work:
 * ExecuteMappingScan fills the pending and remaining arrays through out parameters, RunSyncPass
 * filters and merges them using the detected changes, and FinishSync hands the result to
 * ApplyChanges. The other methods are log-writer callbacks that stamp times and sizes onto a
 * FileSyncFolderLog. Because each step reads fields the previous one wrote, calling them out of
 * order works on unset arrays.
 */
using App;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        private sealed partial class PathResolver
        {
            /// <summary>
            /// Passes the path to ConfigReader along with the value StringLengthReader returns for
            /// the class's basePath field.
            /// </summary>
            internal string ResolvePath(string path)
            {
                return ConfigReader.Invoke(path, StringLengthReader.Invoke(basePath));
            }
        }

        /// <summary>
        /// Holds one mapping so its two methods can be handed out as predicates that test whether a
        /// requirement names the source or the target endpoint.
        /// </summary>
        private sealed class MappingFilter
        {
            public ConfigFileSyncMapping mapping;

            internal bool IsSourcePathMatch(IntegrationExtensions.Requirements requirement)
            {
                // The endpoint comes from MappingPathResolver, and its connection id is compared
                // with the converted requirement. The comparison mode is a configured value cast
                // to StringComparison, looked up separately from the one the target check uses.
                return StringEquality.Call(RequirementConverter.Call(requirement), ConfigFileSyncMappingEndPointConnectionIdReader.Invoke(MappingPathResolver.Invoke(mapping)), (StringComparison)FeatureFlags.GetValue(76852));
            }

            internal bool IsTargetPathMatch(IntegrationExtensions.Requirements requirement)
            {
                // Same test as IsSourcePathMatch, but the endpoint comes from MappingProvider.
                return StringEquality.Call(RequirementConverter.Call(requirement), ConfigFileSyncMappingEndPointConnectionIdReader.Invoke(MappingProvider.Invoke(mapping)), (StringComparison)FeatureFlags.GetValue(76856));
            }
        }

        /// <summary>
        /// Per-folder scan parameters shared by reference with FolderSyncContext. Because
        /// ProcessFolderEntry overwrites folderPath, later readers such as MatchesEntry see the
        /// resolved path.
        /// </summary>
        private sealed class FolderScanContext
        {
            public string logFolderName;
            public FileSync owner;
            public string sourcePath;
            public string folderPath;
            public bool ignoreCase;
            public string outputPath;
            public FileSyncMappingLogWriter mappingLogWriter;
            public bool skipEmpty;
            public string userName;
            public int phase;
            public Func<KeyValuePair<string, string>, bool> entryFilter;

            /// <summary>
            /// This and HasMatchingFolderLog run the same check of a log's folder name against
            /// logFolderName, so either can serve as a filter over folder logs.
            /// </summary>
            internal bool HasMatchingFolderName(FileSyncFolderLog folderLog)
            {
                return FlagChecker.Call(FolderLogNameReader.Invoke(folderLog), logFolderName);
            }

            internal bool HasMatchingFolderLog(FileSyncFolderLog folderLog)
            {
                return FlagChecker.Call(FolderLogNameReader.Invoke(folderLog), logFolderName);
            }

            /// <summary>
            /// For a non-empty value, the path comparison result as 0 or 1 must equal a configured
            /// number; for example, if that number is 0, entries whose value does not match
            /// folderPath pass. An empty or null value skips the comparison and returns a
            /// configured boolean instead.
            /// </summary>
            internal bool MatchesEntry(KeyValuePair<string, string> entry)
            {
                if (!StringNullOrEmptyChecker.Call(KeyValuePairValueReader.Call(ref entry)))
                {
                    return (PathComparer.Call(KeyValuePairValueReader.Call(ref entry), folderPath, FeatureFlags.GetValue(76860) != 0) ? 1 : 0) == FeatureFlags.GetValue(76864);
                }
                return FeatureFlags.GetValue(76868) != 0;
            }
        }

        private sealed class TimestampApplier
        {
            public DateTime timestamp;

            /// <summary>
            /// Gives the log a zero-length span: start and end both get the same timestamp.
            /// </summary>
            internal void ApplyTimestamps(FileSyncFolderLog folderLog)
            {
                FileSyncFolderLogStartTimeSetter.Invoke(folderLog, new DateTime?(timestamp));
                FileSyncFolderLogEndTimeSetter.Invoke(folderLog, new DateTime?(timestamp));
            }
        }

        /// <summary>
        /// Mutable state for one folder's sync run. Its methods are called in sequence or
        /// registered as log-writer callbacks, and the fields carry results from each step to the
        /// next.
        /// </summary>
        private sealed class FolderSyncContext
        {
            public FileSyncFolderLogWriter logWriter;
            public FileSyncFolderLog folderLog;
            public SyncStatistics syncState;
            public bool isChanged;
            public FileEntry4[] pendingItems;
            public string[] pendingNames;
            public FileEntry4[] remainingItems;
            public string[] remainingNames;
            public List<int> removedIndexes;
            public HashSet<string> deletedNames;
            public SyncIndexProject indexProject;
            public bool skipIndexCheck;
            public HashSet<string> processedNames;
            public HashSet<string> completedNames;
            public int resultCode;
            public SyncIndex syncIndex;
            public int errorCount;
            public int warningCount;
            public Dictionary<string, string> folderMap;
            public long totalBytes;
            public FolderScanContext scanState;
            public Action<FileSyncFolderLog> logHandler;

            /// <summary>
            /// Despite its name, this sets the log's start time, taken from syncState.
            /// </summary>
            internal void SetLastWriteTime(FileSyncFolderLog folderLog)
            {
                FileSyncFolderLogStartTimeSetter.Invoke(folderLog, new DateTime?(StartTimeReader.Invoke(syncState)));
            }

            internal void StartWatching(bool force)
            {
                // Records in isChanged whether the sync reported a change. syncState is passed by
                // ref, so the callbacks registered below read the updated statistics.
                isChanged = scanState.owner.SyncFolderContents(scanState.sourcePath, scanState.folderPath, ref syncState, scanState.ignoreCase, force);
                // The method-group delegate is cached in logHandler, so repeated calls register
                // the same instance.
                LogWriterUpdater.Invoke(logWriter, logHandler ?? (logHandler = SetFolderLogValue));
            }

            internal void SetFolderLogValue(FileSyncFolderLog folderLog)
            {
                FileSyncFolderLogEndTimeSetter.Invoke(folderLog, SyncStatisticsExecutionFinishReader.Invoke(syncState));
            }

            internal void ProcessFolderEntry(bool force)
            {
                // Fetches the source through the context's ItemRef2 object and takes the returned
                // name as a path relative to the destination.
                string relativeName = ItemRef2.Invoke(scanState.owner.Context).DownloadFile2(scanState.sourcePath, null, scanState.ignoreCase, FeatureFlags.GetValue(76872) != 0);
                // Replaces the shared folderPath, so the sync below and any later scans target the
                // resolved location.
                scanState.folderPath = FolderInfoDestinationReader.Invoke(scanState.owner.Context).ResolvePath(scanState.folderPath, relativeName, FeatureFlags.GetValue(76876) != 0);
                scanState.owner.SyncFolderContents(scanState.sourcePath, scanState.folderPath, ref syncState, scanState.ignoreCase, force);
            }

            internal void ExecuteMappingScan(bool force)
            {
                // Every out parameter overwrites this context's arrays and sets, which RunSyncPass
                // then reads.
                scanState.owner.ScanFolders(scanState.sourcePath, scanState.folderPath, logWriter, scanState.outputPath, out pendingItems, out pendingNames, out remainingItems, out remainingNames, out removedIndexes, scanState.mappingLogWriter, out deletedNames, scanState.ignoreCase, force, scanState.skipEmpty, folderLog);
            }

            internal void RunSyncPass(bool force)
            {
                // Holds the added and modified name sets from DetectChanges so its methods can
                // serve as LINQ predicates.
                ChangeFilterContext changes = new ChangeFilterContext();
                changes.context = this;
                Dictionary<string, FileEntry4> changedEntries;
                HashSet<string> finishedNames;
                if (!scanState.owner.DetectChanges(pendingItems, remainingItems, indexProject, skipIndexCheck, logWriter, deletedNames, out changes.addedNames, out changes.modifiedNames, out changedEntries, out finishedNames))
                {
                    // DetectChanges returned false, so a callback that sets a completion flag on
                    // the folder log is registered. The delegate is cached in a static field.
                    LogWriterUpdater.Invoke(logWriter, DelegateCache.LogFolderComplete ?? (DelegateCache.LogFolderComplete = DelegateCache.Instance.SetLogFlagOne));
                }
                if (!skipIndexCheck)
                {
                    // A rescan runs only when either count exceeds its configured threshold. The
                    // name sets stay those from the first detection, while the arrays come from
                    // the rescan.
                    if (HashSetCounter.Invoke(changes.addedNames) > FeatureFlags.GetValue(76880) || HashSetCounter.Invoke(changes.modifiedNames) > FeatureFlags.GetValue(76884))
                    {
                        scanState.owner.ScanFolders(scanState.sourcePath, scanState.folderPath, logWriter, scanState.outputPath, out pendingItems, out pendingNames, out remainingItems, out remainingNames, out removedIndexes, scanState.mappingLogWriter, out deletedNames, scanState.ignoreCase, FeatureFlags.GetValue(76888) != 0, scanState.skipEmpty, folderLog);
                        if (HashSetCounter.Invoke(changes.addedNames) > FeatureFlags.GetValue(76892))
                        {
                            // Keeps only remaining items whose membership in addedNames matches
                            // the configured value, as defined in ChangeFilterContext.
                            remainingItems = remainingItems.Where(changes.IsAddedItem).ToArray();
                        }
                        if (HashSetCounter.Invoke(changes.modifiedNames) > FeatureFlags.GetValue(76896))
                        {
                            pendingItems = pendingItems.Where(changes.IsModifiedItem).ToArray();
                        }
                    }
                }
                // Struct enumerators are disposed in finally, so cleanup runs even if a predicate
                // or name lookup throws.
                Dictionary<string, FileEntry4>.Enumerator entries = FileEntryMapEnumeratorSource.Invoke(changedEntries);
                try
                {
                    while (DictionaryEnumeratorMover.Call(ref entries))
                    {
                        EntryContext entryContext = new EntryContext();
                        entryContext.SyncContext = changes;
                        entryContext.Pair = EnumeratorCurrent.Call(ref entries);
                        NameMatchScope nameScope = new NameMatchScope();
                        nameScope.KeyScope = entryContext;
                        // Drops remaining items that match the current entry's key before checking
                        // by name below.
                        remainingItems = remainingItems.Where(nameScope.KeyScope.MatchesEntryKey).ToArray();
                        nameScope.TargetName = scanState.owner.GetEntryName(FileEntry4FileNameReader.Invoke(FileEntryPairValueReader.Call(ref nameScope.KeyScope.Pair)));
                        // The changed entry is appended only if no item with the same target name
                        // is left, so a name appears at most once from this step.
                        if (!remainingItems.Any(nameScope.MatchesTargetName))
                        {
                            remainingItems = remainingItems.Append(FileEntryPairValueReader.Call(ref nameScope.KeyScope.Pair)).ToArray();
                        }
                        // Each handled name goes into processedNames whether or not it was
                        // appended.
                        SetAdder2.Invoke(processedNames, nameScope.TargetName);
                    }
                }
                finally
                {
                    entries.Dispose();
                }
                // Copies the names DetectChanges reported as finished into completedNames, which
                // FinishSync passes on to ApplyChanges.
                HashSet<string>.Enumerator names = SetEnumeratorSource.Invoke(finishedNames);
                try
                {
                    while (SetEnumeratorMover.Call(ref names))
                    {
                        string name = StringSetEnumeratorCurrentReader.Call(ref names);
                        SetAdder2.Invoke(completedNames, name);
                    }
                }
                finally
                {
                    names.Dispose();
                }
            }

            internal void FinishSync(bool force)
            {
                LogInfoWriter.Invoke(logger, StringTable2.GetString(306641), Array.Empty<object>());
                // If ApplyChanges returns false, a callback is registered that sets a second log
                // flag.
                bool applied = scanState.owner.ApplyChanges(pendingItems, remainingItems, force, completedNames);
                if (!applied)
                {
                    LogWriterUpdater.Invoke(logWriter, DelegateCache.LogFolderWarning ?? (DelegateCache.LogFolderWarning = DelegateCache.Instance.SetLogFlagTwo));
                }
                // resultCode takes one of two configured values depending on whether ApplyChanges
                // succeeded.
                resultCode = applied ? FeatureFlags.GetValue(76904) : FeatureFlags.GetValue(76900);
            }

            internal void ApplySizeAndDate(FileSyncFolderLog folderLog)
            {
                FileSyncFolderLogDataSyncedSetter.Invoke(folderLog, totalBytes);
                // Only phase 0 sets the end time here; other phases record just the synced byte
                // total.
                if (scanState.phase == 0)
                {
                    FileSyncFolderLogEndTimeSetter.Invoke(folderLog, new DateTime?(EndTimeReader.Invoke(syncState)));
                }
            }
        }

        private sealed class ChangeFilterContext
        {
            public HashSet<string> addedNames;
            public HashSet<string> modifiedNames;
            public FolderSyncContext context;

            /// <summary>
            /// Membership as 0 or 1 is compared with a configured value. If that value is 1, only
            /// items named in addedNames pass; if it is 0, only items not named there pass.
            /// </summary>
            internal bool IsAddedItem(FileEntry4 item)
            {
                return (SetContains.Invoke(addedNames, context.scanState.owner.GetEntryName(item)) ? 1 : 0) == FeatureFlags.GetValue(76928);
            }

            /// <summary>
            /// Same rule as IsAddedItem, tested against modifiedNames with its own configured
            /// value.
            /// </summary>
            internal bool IsModifiedItem(FileEntry4 item)
            {
                return (SetContains.Invoke(modifiedNames, context.scanState.owner.GetEntryName(item)) ? 1 : 0) == FeatureFlags.GetValue(76932);
            }
        }

        private sealed partial class EntryContext
        {
            /// <summary>
            /// Current changed entry from RunSyncPass's loop, paired with its key. RunSyncPass
            /// reads it through NameMatchScope to filter and append items.
            /// </summary>
            public KeyValuePair<string, FileEntry4> Pair;
            public ChangeFilterContext SyncContext;
        }
    }
}
