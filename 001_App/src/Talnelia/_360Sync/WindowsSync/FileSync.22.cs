/*
 * Guards file-sync work with helpers of the partial FileSync class: memoizing path lookups in the
 * shared static pathCache, rewriting and comparing paths, removing files and clearing attributes
 * only for non-empty existing paths, shortening overlong folder names with a hash suffix, and
 * judging paths and entry sizes against the device's sync configuration and the destination folder
 * info read through Context. Most boolean results come from FeatureFlags lookups rather than
 * literals, so each outcome depends on what those values return. Messages, patterns and separators
 * are taken from StringTable2.
 */
using System;
using System.IO;
using App;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : Talnelia._360Sync.Platform.Extension.IIntegration
    {
        internal static string GetCachedPath(string path)
        {
            // An empty path yields null; any other path is resolved once through
            // DelegateCache.Instance.FindTypeName and stored in the shared pathCache, so later
            // calls with the same path reuse the stored value.
            if (StringNullOrEmptyChecker.IsEmpty(path)) return null;

            return DictionaryExtensions.GetOrAdd(pathCache, path, DelegateCache.Instance.FindTypeName);
        }

        internal static bool IsInSyncRoot(string path)
        {
            // An empty path is not matched at all; it gets a flag-driven answer instead.
            if (StringNullOrEmptyChecker.IsEmpty(path)) return FeatureFlags.GetValue(8784) != 0;

            // The invalid file-name characters are escaped so they stay literal inside the pattern
            // built from the table string, and every match in path is replaced before the
            // comparison.
            string baseDirectory = CharsToString.Get(InvalidFileNameCharsReader.Get());
            path = TextReplacer.Replace(
                RegexFactory.Invoke(OneValueFormatter.Invoke(StringTable2.GetString(48344), RegexEscaper.Get(baseDirectory))),
                path,
                StringTable2.GetString(10358));

            // The rebuilt path is compared with SourceLabel, and a flag is passed to the comparer
            // as its third argument.
            return PathComparer.Compare(PathPartsCombiner.Invoke(path), SourceLabel, FeatureFlags.GetValue(8788) != 0);
        }

        internal static void RemoveFile(string path, bool notify = true)
        {
            // Empty or missing paths are ignored, so callers may call this unconditionally; notify
            // is passed on unchanged.
            if (StringNullOrEmptyChecker.IsEmpty(path)) return;
            if (!FileOperations.Exists(path)) return;
            FileOperations.Remove(path, notify);
        }

        private string BuildUniqueName(string folderName, string relativePath)
        {
            // Empty names are returned as they are, and so are names where both the joined
            // relativePath plus folderName and folderName alone fit their flag-defined length
            // limits.
            if (StringNullOrEmptyChecker.IsEmpty(folderName))
                return folderName;

            // The array size and slot indexes come from flags; a null relativePath becomes empty
            // so the join never receives null.
            string[] parts = StringArrayFactory.CreateStringArray(FeatureFlags.GetValue(8792));
            parts[FeatureFlags.GetValue(8796)] = relativePath ?? "";
            parts[FeatureFlags.GetValue(8800)] = folderName;

            if (StringLengthReader.GetLength(PathPartsCombiner.Join(parts)) <= FeatureFlags.GetValue(8804))
                if (StringLengthReader.GetLength(folderName) <= FeatureFlags.GetValue(8808))
                    return folderName;

            // The warning records the original length and a prefix of the name, capped at the
            // smaller of the name length and a flag value.
            TwoArgumentWarningLogger.Invoke(logger, StringTable2.GetString(48355),
                StringLengthReader.GetLength(folderName),
                SingletonHolder0849.Invoke(
                    InstanceHolder0688.Invoke(folderName, FeatureFlags.GetValue(8812),
                        SmallerNumberPicker.Invoke(StringLengthReader.GetLength(folderName), FeatureFlags.GetValue(8816))),
                    StringTable2.GetString(48470)));

            // The cut length is the smaller of two flag limits; names already within it are kept
            // whole.
            int maxLength = SmallerNumberPicker.Invoke(FeatureFlags.GetValue(8820), FeatureFlags.GetValue(8824));
            string shortened = StringLengthReader.GetLength(folderName) > maxLength
                ? InstanceHolder0688.Invoke(folderName, FeatureFlags.GetValue(8828), maxLength)
                : folderName;

            // Two flag-defined characters are stripped from the shortened name, so the cut cannot
            // leave them dangling before the separator.
            char[] trimChars = CharArrayFactory.CreateArray(FeatureFlags.GetValue(8832));
            trimChars[FeatureFlags.GetValue(8836)] = (char)FeatureFlags.GetValue(8840);
            trimChars[FeatureFlags.GetValue(8844)] = (char)FeatureFlags.GetValue(8848);
            string trimmed = CharTrimmer.Invoke(shortened, trimChars);

            // The hash comes from the full original folderName, not the shortened one, so names
            // sharing the kept prefix still get separate suffixes unless their hashes collide.
            int hash = StringHashCodeReader.Invoke(folderName);
            string suffix = InstanceHolder0688.Invoke(
                IntegerFormatter.Invoke(ref hash, StringTable2.GetString(48477)),
                FeatureFlags.GetValue(8852),
                FeatureFlags.GetValue(8856));
            // The result is the trimmed name, a table separator and a flag-sized slice of the
            // formatted hash.
            string result = ThreeStringConcatenator.Invoke(trimmed, StringTable2.GetString(9379), suffix);

            // Logs the old and new lengths plus the new name, so each rename can be traced.
            InfoLog.Write(logger, StringTable2.GetString(48482),
                StringLengthReader.GetLength(folderName), StringLengthReader.GetLength(result), result);
            return result;
        }

        internal static bool IsExcludedEntry(string name)
        {
            // A name matching either of the two table strings gets one flag result; any other name
            // gets the other.
            if (StringChecker.Invoke(name, StringTable2.GetString(48589)) ||
                StringChecker.Invoke(name, StringTable2.GetString(48594)))
                return FeatureFlags.GetValue(8860) != 0;

            return FeatureFlags.GetValue(8864) != 0;
        }

        internal static void ClearAttributes(string path, FileAttributes attr)
        {
            // Skips empty or missing paths so the attribute read below cannot run on nothing.
            if (StringNullOrEmptyChecker.IsEmpty(path) || !FileOperations.Exists(path))
                return;

            var attributes = FileAttributeReader.Read(path);
            // Only the bits in attr are cleared and the rest are kept; with ReadOnly|Hidden and
            // attr ReadOnly the file ends with Hidden. No write happens when EnumFlagChecker
            // reports attr not set.
            if (EnumFlagChecker.Invoke(attributes, attr))
                FileOperations.SetAttributes(path, attributes & ~attr);
        }

        internal bool IsPathWithinLimit(string path)
        {
            // When a configuration exists and its ReplaceUnsupportedChars reader returns true, the
            // path is never inspected.
            if (SyncConfigurationReader.Invoke(device) != null)
            {
                if (ConfigFileSyncReplaceUnsupportedCharsReader.Invoke(SyncConfigurationReader.Invoke(device)))
                    return FeatureFlags.GetValue(8868) != 0;
            }

            // The 0/1 result of the comparison against a flag is itself compared with another
            // flag, so the flags decide which ordering against the destination folder path passes.
            if (!StringNullOrEmptyChecker.IsEmpty(path))
                return (StringCompare.Compare(path, FolderInfoDestinationReader.Invoke(Context).GetFolderPath()) < FeatureFlags.GetValue(8872) ? 1 : 0)
                       == FeatureFlags.GetValue(8876);

            return FeatureFlags.GetValue(8880) != 0;
        }

        internal bool HasVolume()
        {
            // When a configuration exists, its ReplaceUnsupportedChars value is returned directly;
            // otherwise a flag decides.
            if (SyncConfigurationReader.Invoke(device) != null)
                return ConfigFileSyncReplaceUnsupportedCharsReader.Invoke(SyncConfigurationReader.Invoke(device));

            return FeatureFlags.GetValue(8884) != 0;
        }

        internal bool IsWithinSizeRange(FileEntry4 entry)
        {
            // Three rules are tried in order and the first hit returns its own flag: a size equal
            // to a flag value under a requirement, a size below the minimum, and a size above
            // UnsupportedFileSize.
            long? size = SizeReader.GetSize(entry);
            if (NullableChecker.HasValue(ref size))
            {
                size = SizeReader.GetSize(entry);
                long emptySize = FeatureFlags.GetValue(8888);
                // A single & evaluates both sides; GetValueOrDefault turns null into 0, so
                // HasValue must also hold to avoid a false match on a missing size.
                if (NullableValue.GetValueOrDefault(ref size) == emptySize & NullableChecker.HasValue(ref size) &&
                    FlagChecker.Check(FolderInfoDestinationReader.Invoke(Context).Requirements,
                        RequirementConverter.Convert((Requirements)FeatureFlags.GetValue(8892))))
                    return FeatureFlags.GetValue(8896) != 0;
            }

            size = IIntegrationSourceMinFileSizeReader.Invoke(FolderInfoDestinationReader.Invoke(Context));
            long? limit;
            if (NullableChecker.HasValue(ref size))
            {
                size = SizeReader.GetSize(entry);
                if (NullableChecker.HasValue(ref size))
                {
                    size = SizeReader.GetSize(entry);
                    limit = IIntegrationSourceMinFileSizeReader.Invoke(FolderInfoDestinationReader.Invoke(Context));
                    // With a minimum of 10 and a size of 5, 5 < 10 gives 1, which is compared with
                    // the flag; the rule applies only if both values exist.
                    if ((NullableValue.GetValueOrDefault(ref size) < NullableValue.GetValueOrDefault(ref limit) ? 1 : 0) == FeatureFlags.GetValue(8900) &
                        (NullableChecker.HasValue(ref size) & NullableChecker.HasValue(ref limit)))
                        return FeatureFlags.GetValue(8904) != 0;
                }
            }

            limit = FolderInfoDestinationReader.Invoke(Context).UnsupportedFileSize;
            if (NullableChecker.HasValue(ref limit))
            {
                // The variables swap roles here: limit holds the entry size and size holds
                // UnsupportedFileSize.
                limit = SizeReader.GetSize(entry);
                if (NullableChecker.HasValue(ref limit))
                {
                    limit = SizeReader.GetSize(entry);
                    size = FolderInfoDestinationReader.Invoke(Context).UnsupportedFileSize;
                    if ((NullableValue.GetValueOrDefault(ref limit) > NullableValue.GetValueOrDefault(ref size) ? 1 : 0) == FeatureFlags.GetValue(8908) &
                        (NullableChecker.HasValue(ref limit) & NullableChecker.HasValue(ref size)))
                        return FeatureFlags.GetValue(8912) != 0;
                }
            }

            // Entries with no size, or with no rule hit, fall through to this flag.
            return FeatureFlags.GetValue(8916) != 0;
        }

        internal void HandleAccessError(Exception exception, FileEntry4 entry)
        {
            // Only exceptions whose message passes FlagChecker against the table string are
            // handled; others return silently.
            if (!FlagChecker.Check(ExceptionMessageGetter.Invoke(exception), StringTable2.GetString(48603)))
                return;

            var requirements = FolderInfoDestinationReader.Invoke(Context).Requirements;
            // Logs when the destination requirements include any of six flag-defined requirements;
            // nothing is rethrown or retried.
            if (FlagChecker.Check(requirements, RequirementConverter.Convert((Requirements)FeatureFlags.GetValue(8920))) ||
                FlagChecker.Check(requirements, RequirementConverter.Convert((Requirements)FeatureFlags.GetValue(8924))) ||
                FlagChecker.Check(requirements, RequirementConverter.Convert((Requirements)FeatureFlags.GetValue(8928))) ||
                FlagChecker.Check(requirements, RequirementConverter.Convert((Requirements)FeatureFlags.GetValue(8932))) ||
                FlagChecker.Check(requirements, RequirementConverter.Convert((Requirements)FeatureFlags.GetValue(8936))) ||
                FlagChecker.Check(requirements, RequirementConverter.Convert((Requirements)FeatureFlags.GetValue(8940))))
            {
                TwoValueErrorLogger.Invoke(logger, StringTable2.GetString(48644),
                    FolderInfoDestinationReader.Invoke(Context).Requirements, FileEntry4FileNameReader.Invoke(entry));
            }
        }

        internal static void LogWarning(string message)
        {
            // Writes to DebugLog with two table strings and the message, not to a warning logger.
            DebugLog.Write(logger, StringTable2.GetString(48968), StringTable2.GetString(6810), message);
        }
    }
}
