/*
 * Runs an external vault sync process and copies configuration files into destination folders
 * through a staging file. RunSync starts the vault process unless IsLocalTest reports a local
 * test, then waits on it through TrackProcess. The TrySync methods derive a source path from the
 * config's source file, return early when IsUpToDate reports the destination current, and
 * otherwise call UploadFile. UploadFile builds a staged path under BuildTempPath and hands an
 * opened stream to FileUploader. It reports failure only through the thread-static uploadFailed
 * flag, which the caller reads right after the call. The Write methods rebuild a staged path from
 * similar pieces and delete that file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using WelvaVia.Logging;

namespace App
{
    internal static partial class ConfigSyncRunner
    {
        /// <summary>
        /// Extension for the lock file.
        /// </summary>
        private const string LockFileExtension = ".lock";

        /// <summary>
        /// The service name.
        /// </summary>
        private const string ServiceName = "360Sync";
        internal static Logger Log = TypeLoggerFactory.Call(TypeResolver2.Call(ConfigSyncRunnerTypeHandle.GetTypeHandle()));

        // Private fields
        private static int currentProcessId = GetCurrentProcessId();
        /// <summary>
        /// Each thread has its own copy: UploadFile writes it and the TrySync methods read it on
        /// the same thread, so running the upload on another thread would leave the caller reading
        /// a stale value.
        /// </summary>
        [ThreadStatic]
        private static bool uploadFailed;
        private static string workingFolder = FilePathCombiner.Call(BaseDirectoryReader.Invoke(ValueHolder099.Call()), StringTable2.Get(42223));

        /// <summary>
        /// Launches the vault sync and waits for its exit code; every exception is logged and
        /// swallowed, so callers cannot tell whether the sync succeeded.
        /// </summary>
        internal static void RunSync()
        {
            try
            {
                // Starting value used when the vault is not launched; the local-test branch
                // reaches the threshold check below with this flag value unchanged.
                int vaultExitCode = FeatureFlags.Get(9444);

                // Run Vault sync
                // Only wait on the vault to finish if its not a local test
                if (!IsLocalTest())
                {
                    InfoLogger.Invoke(Log, StringTable2.Get(51012));

                    int? vaultPid = null;
                    // The launcher reports the started process id through the ref argument; if it
                    // never assigns one, TrackProcess receives null.
                    VaultSyncLauncher.Run(ref vaultPid);
                    vaultExitCode = TrackProcess(vaultPid, null, DefaultPath.Value);
                }
                else
                {
                    ObjectWarningLogger.Invoke(Log, StringTable2.Get(51091));
                };

                // An exit code above the threshold is only logged; the method still returns
                // normally.
                if (vaultExitCode > FeatureFlags.Get(9448))
                {
                    InfoLogger.Invoke(Log, OneValueFormatter.Call(StringTable2.Get(51227), vaultExitCode));
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Invoke(Log, StringTable2.Get(51292), ex);
            }
        }

        /// <summary>
        /// Returns true at once when the destination is already up to date, otherwise uploads and
        /// returns false if UploadFile set uploadFailed.
        /// </summary>
        internal static bool TrySyncConfigFile(Talnelia._360Sync.WindowsSync.ConfigFileSync config, string destinationFolder)
        {
            // Builds the log line from five slots; the indices come from flags, so the
            // concatenated order follows those values, not the order of these assignments.
            string[] data = StringArrayFactory.CreateStringArray(FeatureFlags.Get(9452));
            data[FeatureFlags.Get(9456)] = StringTable2.Get(51678);
            data[FeatureFlags.Get(9460)] = ConfigFileSyncDisplayNameReader.Invoke(config);
            data[FeatureFlags.Get(9464)] = StringTable2.Get(51749);
            data[FeatureFlags.Get(9468)] = destinationFolder;
            data[FeatureFlags.Get(9472)] = StringTable2.Get(10361);
            InfoLogger.Invoke(Log, StringConcatenator.Call(data));

            FileInfo fileInfo = FileInfoFactory.Call(SourcePathReader.Invoke(config));
            InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(51778), DirectoryNameReader.Invoke(fileInfo)));
            var sharepointPath = DirectoryNameReader.Invoke(fileInfo);
            // Coalescing to empty keeps a null name from reaching the replacer as the search
            // value.
            var relativePath = FileInfoNameReader.Invoke(fileInfo) ?? string.Empty;
            var vaultPath = StringReplacer.Invoke(sharepointPath, relativePath, string.Empty);
            InfoLogger.Invoke(Log, StringTable2.Get(51837));
            // Up-to-date files skip UploadFile entirely, so uploadFailed is not reset or read on
            // this path.
            if(IsUpToDate(vaultPath, destinationFolder))
            {
                InfoLogger.Invoke(Log, StringTable2.Get(51910));
                // The result is a flag tested for nonzero, so a zero flag would report false even
                // though no work was needed.
                return FeatureFlags.Get(9476) != 0;

            }
            InfoLogger.Invoke(Log, StringTable2.Get(51945));
            // UploadFile catches and logs its own exceptions and marks the failure, so this
            // method returns false after a failed upload.
            UploadFile(vaultPath, destinationFolder);
            // Valid only because UploadFile clears the flag on entry; without that reset an
            // earlier failure on this thread would make every later call return false.
            if (uploadFailed)
            {
                return false;
            }
            InfoLogger.Invoke(Log, StringTable2.Get(52026));
            InfoLogger.Invoke(Log, StringTable2.Get(52105));
            return FeatureFlags.Get(9480) != 0;
        }

        /// <summary>
        /// Rebuilds a staged path from the config's source path, the current process id and the
        /// destination folder, then deletes that file; a failed delete is logged and not rethrown.
        /// </summary>
        internal static void WriteConfigFile(Talnelia._360Sync.WindowsSync.ConfigFileSync config, string destinationFolder)
        {
            InfoLogger.Invoke(Log, StringTable2.Get(52174));

            FileInfo fileInfo = FileInfoFactory.Call(SourcePathReader.Invoke(config));
            // Unlike the TrySync methods, the name here is not coalesced before being passed to
            // the replacer.
            var path = StringReplacer.Invoke(DirectoryNameReader.Invoke(fileInfo), FileInfoNameReader.Invoke(fileInfo), string.Empty);
            
            
            string[] data = StringArrayFactory.CreateStringArray(FeatureFlags.Get(9484));
            // BuildTempPath returns an empty string when it fails, so the staged path is then
            // combined from an empty prefix.
            data[FeatureFlags.Get(9488)] = BuildTempPath(path);
            // Uses a different format string from UploadFile, so the name deleted here is not
            // necessarily the one UploadFile wrote.
            data[FeatureFlags.Get(9492)] = ThreeValueFormatter.Call(StringTable2.Get(52223), currentProcessId, destinationFolder, StringTable2.Get(52246));

            var stagedPath = PathPartsCombiner.Combine(data);
            try
            {
                InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(52257), stagedPath));
                FileDeleter.Call(stagedPath);
                InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(52302), stagedPath));
            }
            catch (Exception ex)
            {
                ErrorLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(52357), stagedPath), ex);
            }
        }

        /// <summary>
        /// Same flow as TrySyncConfigFile for an issue-management config, with its own message text
        /// and flag indices.
        /// </summary>
        internal static bool TrySyncIssueConfig(Talnelia._360Sync.WindowsSync.ConfigIssueManagement config, string destinationFolder)
        {
            string[] data = StringArrayFactory.CreateStringArray(FeatureFlags.Get(9496));
            data[FeatureFlags.Get(9500)] = StringTable2.Get(51678);
            data[FeatureFlags.Get(9504)] = ConfigIssueManagementDisplayNameReader.Invoke(config);
            data[FeatureFlags.Get(9508)] = StringTable2.Get(52420);
            data[FeatureFlags.Get(9512)] = destinationFolder;
            data[FeatureFlags.Get(9516)] = StringTable2.Get(10361);
            InfoLogger.Invoke(Log, StringConcatenator.Call(data));

            FileInfo fileInfo = FileInfoFactory.Call(SourcePathReader.Invoke(config));
            InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(51778), DirectoryNameReader.Invoke(fileInfo)));
            var sharepointPath = DirectoryNameReader.Invoke(fileInfo);
            var relativePath = FileInfoNameReader.Invoke(fileInfo) ?? string.Empty;
            var vaultPath = StringReplacer.Invoke(sharepointPath, relativePath, string.Empty);
            InfoLogger.Invoke(Log, StringTable2.Get(51837));
            if(IsUpToDate(vaultPath, destinationFolder))
            {
                InfoLogger.Invoke(Log, StringTable2.Get(51910));
                return FeatureFlags.Get(9520) != 0;
            }
            InfoLogger.Invoke(Log, StringTable2.Get(51945));
            // UploadFile catches and logs its own exceptions and marks the failure, so this
            // method returns false after a failed upload.
            UploadFile(vaultPath, destinationFolder);
            if (uploadFailed)
            {
                return false;
            }
            InfoLogger.Invoke(Log, StringTable2.Get(52026));
            InfoLogger.Invoke(Log, StringTable2.Get(52105));
            return FeatureFlags.Get(9524) != 0;
        }

        /// <summary>
        /// Same flow as WriteConfigFile for an issue-management config.
        /// </summary>
        internal static void WriteIssueConfig(Talnelia._360Sync.WindowsSync.ConfigIssueManagement config, string destinationFolder)
        {
            InfoLogger.Invoke(Log, StringTable2.Get(52174));

            FileInfo fileInfo = FileInfoFactory.Call(SourcePathReader.Invoke(config));
            var path = StringReplacer.Invoke(DirectoryNameReader.Invoke(fileInfo), FileInfoNameReader.Invoke(fileInfo), string.Empty);

            
            string[] data = StringArrayFactory.CreateStringArray(FeatureFlags.Get(9528));
            data[FeatureFlags.Get(9532)] = BuildTempPath(path);
            data[FeatureFlags.Get(9536)] = ThreeValueFormatter.Call(StringTable2.Get(52223), currentProcessId, destinationFolder, StringTable2.Get(52246));

            var stagedPath = PathPartsCombiner.Combine(data);
            try
            {
                InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(52257), stagedPath));
                FileDeleter.Call(stagedPath);
                InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(52302), stagedPath));
            }
            catch (Exception ex)
            {
                ErrorLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(52357), stagedPath), ex);
            }
        }

        /// <summary>
        /// Passes this process's own id to TrackProcess and discards the returned value; failures
        /// are only logged.
        /// </summary>
        internal static void ReportProcessId()
        {
            try
            {
                TrackProcess(currentProcessId, null, DefaultPath.Value);
            }
            catch (Exception ex)
            {
                ErrorLogger.Invoke(Log, StringTable2.Get(52441), ex);
            }
        }

        /// <summary>
        /// Treats the run as a local test when GetProcessIds returns more ids than a threshold flag
        /// allows, and falls back to a flag value when the list is null.
        /// </summary>
        private static bool IsLocalTest()
        {
            IList<int> processIds = GetProcessIds(FeatureFlags.Get(9540) != 0, FeatureFlags.Get(9544) != 0);

            if (processIds != null)
            {
                // For example, with a threshold of 1, two returned ids give true and one gives
                // false.
                return processIds.Count() > FeatureFlags.Get(9548);
            }

            return FeatureFlags.Get(9552) != 0;
        }

        private static int GetCurrentProcessId()
        {
            return ProcessIdReader.Invoke(CurrentProcessProvider.Call());
        }

        /// <summary>
        /// Combines the base directory, two fixed parts and the given relative path into one path;
        /// on failure it logs and returns an empty string rather than throwing.
        /// </summary>
        private static string BuildTempPath(string relativePath = "")
        {
            string tempPath = string.Empty;

            InfoLogger.Invoke(Log, StringTable2.Get(52996));
            try
            {
                string[] data = StringArrayFactory.CreateStringArray(FeatureFlags.Get(9624));
                data[FeatureFlags.Get(9628)] = BaseDirectoryReader.Invoke(ValueHolder099.Call());
                data[FeatureFlags.Get(9632)] = StringTable2.Get(18586);
                data[FeatureFlags.Get(9636)] = StringTable2.Get(42223);
                // A null argument becomes empty, so the combiner always receives four non-null
                // parts.
                data[FeatureFlags.Get(9640)] = relativePath ?? string.Empty;
                tempPath = PathPartsCombiner.Combine(data);
            }
            catch (Exception ex)
            {
                // tempPath is still empty here, so the error message logs an empty path and
                // callers receive the empty string.
                ErrorLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(53067), tempPath), ex);
            }
            InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(53172), tempPath));
            return tempPath;
        }

        /// <summary>
        /// Writes one file's content to a staged path; errors never escape and are reported only
        /// through uploadFailed.
        /// </summary>
        private static void UploadFile(string sourcePath, string destinationFolder)
        {

            string stagedPath = string.Empty;
            // Cleared before anything can fail, so the flag reflects only this call.
            uploadFailed = false;

            try
            {
                InfoLogger.Invoke(Log, StringTable2.Get(53707));
                InfoLogger.Invoke(Log, StringTable2.Get(53768));

                // The source path becomes the last part of the temp path, placing the staged file
                // under a folder that mirrors it.
                var path = BuildTempPath(sourcePath);

                InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(53827), path));


                string[] data = StringArrayFactory.CreateStringArray(FeatureFlags.Get(9660));
                data[FeatureFlags.Get(9664)] = path;
                data[FeatureFlags.Get(9668)] = ThreeValueFormatter.Call(StringTable2.Get(53874), currentProcessId, destinationFolder, StringTable2.Get(52246));

                // stagedPath is assigned before the stream is opened so that the catch block can log
                // which target failed.
                stagedPath = PathPartsCombiner.Combine(data);


                InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(53895), stagedPath));


                InfoLogger.Invoke(Log, StringTable2.Get(53928));


                // The using block disposes the stream before the catch block runs, even when
                // FileUploader throws.
                using (var fs = PrinterQueue2.Call(stagedPath))
                {
                    InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(53971), stagedPath));
                    FileUploader.Invoke(fs);
                    InfoLogger.Invoke(Log, StringTable2.Get(54036));
                }
            }
            catch (Exception ex)
            {
                // An upload failure is logged but never rethrown; callers see it through
                // uploadFailed.
                uploadFailed = true;
                ErrorLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(54087), stagedPath), ex);
            }
        }

    }
}
