/*
 * Nested helpers for FileSync. FileSyncClosure resolves a folder's destination path through
 * DownloadFile2, decides from feature-flag values whether the folder should be handled, and
 * records the outcome: it logs the outcome, writes a terminal status into the folder's log, and
 * adds to Codes and Errors. The small single-field classes hold one captured entry or name, and
 * their predicate methods compare file names through FlagChecker.Matches or StringEquality.
 * MappingContext and FolderMappingFilter only carry state for folder-mapping lookups.
 */
using Talnelia._360Sync.Platform.Extension;
using RalnoTo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using App;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        private sealed partial class FileSyncClosure
        {
            internal string ResolvePath(string folder)
            {
                // Passes Label and ForceCopy through; the flag-derived boolean goes in the last
                // argument, unlike the other DownloadFile2 calls here.
                return ItemRef2.Invoke(Owner.Context).DownloadFile2(folder, Label, ForceCopy, FeatureFlags.GetValue(77068) != 0);
            }

            /// <summary>
            /// The outcome depends on flag values. An unsupported path, or a supported one within
            /// the limit, returns flag 77088 as a boolean. Over the limit with a volume, it returns
            /// flag 77084. Over the limit without a volume, it compares file existence (1 or 0)
            /// with flag 77080.
            /// </summary>
            internal bool ShouldProcess(string folder)
            {
                if (ItemRef2.Invoke(Owner.Context).IsSupportedPath(folder))
                {
                    if (!Owner.IsPathWithinLimit(ItemRef2.Invoke(Owner.Context).DownloadFile2(folder, null, FeatureFlags.GetValue(77072) != 0, ForceCopy)))
                    {
                        if (!Owner.HasVolume())
                        {
                            // Equals true when the existence result matches the flag value. If the
                            // flag is 1, existing files qualify; if it is 0, missing ones do.
                            return (FolderInfoDestinationReader.Invoke(Owner.Context).FileExists(ItemRef2.Invoke(Owner.Context).DownloadFile2(folder, null, FeatureFlags.GetValue(77076) != 0, ForceCopy)) ? 1 : 0) == FeatureFlags.GetValue(77080);
                        }
                        return FeatureFlags.GetValue(77084) != 0;
                    }
                }
                return FeatureFlags.GetValue(77088) != 0;
            }

            internal void ProcessFile(string folder)
            {
                // The same resolved path feeds the limit check, both log calls and the existence
                // check below.
                string vaultPath = ItemRef2.Invoke(Owner.Context).DownloadFile2(folder, null, FeatureFlags.GetValue(77092) != 0, ForceCopy);
                if (Owner.IsPathWithinLimit(vaultPath))
                {
                    // Intersect yields each matching character once, so the logged list has no
                    // repeats.
                    IEnumerable<char> invalidChars = CharSequenceHelper.Invoke(vaultPath).Intersect(FolderInfoDestinationReader.Invoke(Owner.Context).InvalidNameCharacters);
                    ThreeValueErrorLogger.Invoke(logger, StringTable2.Get(307342), FolderInfoDestinationReader.Invoke(Owner.Context).IntegrationName, vaultPath, string.Join(StringTable2.Get(6883), invalidChars));
                    // The using block disposes the folder-log writer right after the status is
                    // marked and the code is added.
                    using (FileSyncFolderLogWriter log = FolderLogOpener.Invoke(LogWriter, Owner.GetFolderLogPath(folder, null, FeatureFlags.GetValue(77096) != 0, ForceCopy)))
                    {
                        FolderLogTerminalStatusMarker.Invoke(log, (FileSyncFolderTerminalStatus)FeatureFlags.GetValue(77100));
                        ListAdder.Invoke(Codes, FeatureFlags.GetValue(77104));
                    }
                }
                else if (!Owner.HasVolume() && !FolderInfoDestinationReader.Invoke(Owner.Context).FileExists(vaultPath))
                {
                    ErrorReporter.Invoke(logger, StringTable2.Get(307618), vaultPath);
                    using (FileSyncFolderLogWriter log = FolderLogOpener.Invoke(LogWriter, Owner.GetFolderLogPath(folder, null, FeatureFlags.GetValue(77108) != 0, ForceCopy)))
                    {
                        FolderLogTerminalStatusMarker.Invoke(log, (FileSyncFolderTerminalStatus)FeatureFlags.GetValue(77112));
                        ListAdder.Invoke(Codes, FeatureFlags.GetValue(77116));
                    }
                }
                else
                {
                    InfoLog.Invoke(logger, StringTable2.Get(307824), StringTable2.Get(6810), ItemRef2.Invoke(Owner.Context).IntegrationName, vaultPath);
                    using (FileSyncFolderLogWriter log = FolderLogOpener.Invoke(LogWriter, Owner.GetFolderLogPath(folder, null, FeatureFlags.GetValue(77120) != 0, ForceCopy)))
                    {
                        FolderLogTerminalStatusMarker.Invoke(log, (FileSyncFolderTerminalStatus)FeatureFlags.GetValue(77124));
                        ListAdder.Invoke(Codes, FeatureFlags.GetValue(77128));
                    }
                }
                // Every branch that returns normally adds the folder to Errors after its log
                // writer is disposed.
                ListAdder.Invoke(Errors, folder);
            }
        }

        /// <summary>
        /// Holds entries and patterns for membership tests whose polarity comes from flag values.
        /// </summary>
        private sealed class ExclusionFilter
        {
            public List<FileEntry4> Items;
            public List<string> Patterns;

            internal bool ContainsItem(FileEntry4 item)
            {
                // Returns true when list membership, as 1 or 0, equals the flag value, so the flag
                // decides whether presence or absence matches.
                return (ListContains.Invoke(Items, item) ? 1 : 0) == FeatureFlags.GetValue(77132);
            }

            internal bool ContainsPattern(string pattern)
            {
                return (ListMembershipChecker.Contains(Patterns, pattern) ? 1 : 0) == FeatureFlags.GetValue(77136);
            }
        }

        private sealed class FileLogMatcher
        {
            /// <summary>
            /// The entry whose file name each file log is compared against.
            /// </summary>
            public FileEntry4 Source;

            /// <summary>
            /// Matches a file log to Source by comparing the name taken from each with
            /// FlagChecker.Matches.
            /// </summary>
            internal bool MatchesFileLog(FileSyncFileLog fileLog)
            {
                return FlagChecker.Matches(FileSyncFileLogNameReader.Invoke(fileLog), FileEntry4FileNameReader.Invoke(Source));
            }
        }

        private sealed class FolderLogMatcher
        {
            /// <summary>
            /// Compared by FlagChecker.Matches with the name read from each folder log.
            /// </summary>
            public string FolderName;

            internal bool MatchesFolderLog(FileSyncFolderLog folderLog)
            {
                return FlagChecker.Matches(FolderLogNameReader.Invoke(folderLog), FolderName);
            }
        }

        /// <summary>
        /// Bundles a list of entries with the FileSyncClosure that owns them.
        /// </summary>
        private sealed class SyncBatchContext
        {
            public List<FileEntry4> Entries;
            public FileSyncClosure Parent;
        }

        private sealed class ItemComparer
        {
            public FileEntry4 Item;

            /// <summary>
            /// Compares the file names of both entries; the entries themselves are not compared.
            /// </summary>
            internal bool IsSameItem(FileEntry4 other)
            {
                return FlagChecker.Matches(FileEntry4FileNameReader.Invoke(other), FileEntry4FileNameReader.Invoke(Item));
            }
        }

        private sealed class ItemCapture
        {
            public FileEntry4 CapturedItem;
        }

        private sealed class NameMatcher
        {
            public FileEntry4 Entry;

            /// <summary>
            /// The StringComparison mode is cast from a flag value, so case and culture handling
            /// depend on it.
            /// </summary>
            internal bool NameEquals(string name)
            {
                return StringEquality.Invoke(FileEntry4FileNameReader.Invoke(Entry), name, (StringComparison)FeatureFlags.GetValue(77172));
            }
        }

        /// <summary>
        /// Shared state for folder mappings: the owning FileSync, a regex, a root folder, the index
        /// project and a string-to-string mapping table.
        /// </summary>
        private sealed class MappingContext
        {
            public FileSync Owner;
            public Regex Pattern;
            public string RootFolder;
            public SyncIndexProject Project;
            public Dictionary<string, string> Mappings;
        }

        private sealed partial class FolderMappingFilter
        {
            public string SourceFolder;
            public MappingContext Context;
            /// <summary>
            /// Predicate applied to SyncIndexFolderMapping items together with SourceFolder and
            /// Context.
            /// </summary>
            public Func<SyncIndexFolderMapping, bool> Predicate;
        }
    }
}
