/*
 * Runs one sync through a loaded integration and does some file housekeeping for the Program
 * class. ExecuteSync loads the integration from DataRoot and validates the license. It may queue a
 * license-expiry email, then initializes, licenses, configures and connects the integration before
 * calling DoIntegration. When validation fails, it still reads the config so it can write a
 * terminal status entry to the sync log. ParseConfig renders a config file as a string through one
 * of two JSON models, and RunLogCleanup deletes files older than a day limit from the Published
 * and Logs folders.
 */
using App;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia;
using Newtonsoft.Json;
using WelvaVia.Logging;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.Extension;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Talnelia._360Sync.Platform
{
    public static partial class Program
    {
        /// <summary>
        /// Returns true only when the license validates and DoIntegration reports success. On a
        /// license failure, consoleOutput holds the error text; otherwise it holds the
        /// integration's output. configError comes from whichever SetConfiguration call runs.
        /// </summary>
        private static bool ExecuteSync(string configPath, string[] args, out string consoleOutput,
            out string configError)
        {
            var context = new SyncContext();
            AppLogger.Info("Main_exe - Invoked");
            AppLogger.Trace("Main_exe - Version {0}",
                FileVersionInfo.GetVersionInfo(typeof(Program).Assembly.Location).FileVersion);
            AppLogger.Debug("Main_exe - Processed [Current Directory and User] {0} , {1}",
                Environment.CurrentDirectory, Environment.UserName);
            consoleOutput = "";
            configError = null;

            // Only the file name of the config path is passed, so the name is taken relative to
            // the current directory rather than the config's own folder.
            DeleteFileIfExists(Path.GetFileName(configPath));
            string integrationPath = Path.GetFullPath(Path.Combine(DataRoot, "Integration.dll"));
            string integrationType = "SyncIntegration";
            AppLogger.Trace("Main_exe - Loading integration {0} , {1}", integrationPath, integrationType);
            context.Integration = LoadIntegration(integrationPath, integrationType, false);
            AppLogger.Trace("Main_exe - Integration {0}", context.Integration.Name);
            AppLogger.Trace("Main_exe - Integration version {0}",
                FileVersionInfo.GetVersionInfo(integrationPath).FileVersion);
            AppLogger.Trace("Finished reading settings file");

            // Item1 is the validity flag and Item2 the failure kind, which picks both the message
            // and the logged terminal status below.
            var validation = ActivateAndValidate(context.Integration.LicenseId, true, false);
            bool isValid = validation.Item1;
            ErrorType errorType = validation.Item2;
            if (!isValid)
            {
                // Error kinds other than NoConnect and NoLogin add no text, so the caller can
                // receive an empty consoleOutput together with false.
                if (errorType == ErrorType.NoConnect)
                {
                    consoleOutput = consoleOutput + TestLocalization.DisplayMsg.ErrorCantConnect;
                    AppLogger.Error(TestLocalization.DisplayMsg.ErrorCantConnect);
                }
                else if (errorType == ErrorType.NoLogin)
                {
                    consoleOutput = consoleOutput + TestLocalization.DisplayMsg.ErrorCantLogin;
                    AppLogger.Error(TestLocalization.DisplayMsg.ErrorCantLogin);
                }

                // The config is read even on failure because the log writer needs its file path
                // and the two sync-mode flags; configError is filled here as well.
                bool failedFileSystemSync, failedIs360Sync;
                IIntegrationConfig failedConfig = context.Integration.SetConfiguration(configPath,
                    out failedFileSystemSync, out failedIs360Sync, out configError);
                using (FileSyncLogWriter logWriter = new FileSyncLogWriter(
                           failedConfig.FilePath, failedFileSystemSync, failedIs360Sync, AppLogger))
                using (FileSyncMappingLogWriter mappingLogWriter =
                       logWriter.LogMapping(string.Empty, string.Empty))
                {
                    // A NoConnect failure is recorded with status InitFailed, and every other
                    // failure, NoLogin included, with status Failed.
                    mappingLogWriter.MarkTerminalStatus(
                        errorType == ErrorType.NoConnect
                            ? FileSyncMappingTerminalStatus.InitFailed
                            : FileSyncMappingTerminalStatus.Failed);
                }

                return false;
            }

            if (ShouldNotifyLicenseExpiration(LicenseManager.ExpirationDate))
            {
                DateTime? expirationDate = LicenseManager.ExpirationDate;
                context.Message = "License expires on " + (expirationDate?.ToShortDateString() ?? "an unknown date");
                AppLogger.Warn(context.Message);
                context.Status = SyncService.LoadScheduleStatus() ?? new ScheduleSyncStatus();
                context.Timestamp = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
                // 86400 seconds is one day. With a last send at 1000 and a timestamp of 87000, the
                // gap of 86000 is too small and no mail goes out; at 87400 the gap reaches 86400
                // and the mail is sent.
                long notificationInterval = 86400;
                long? lastNotified = context.Status.LastExpiryMailSentAt;
                bool sendNotification;
                if (lastNotified.HasValue)
                {
                    sendNotification = context.Timestamp - lastNotified.Value >= notificationInterval;
                }
                else
                {
                    // With no recorded send time, the notice is sent at once.
                    sendNotification = true;
                }

                if (sendNotification)
                {
                    AppLogger.Info("Sending license expiration notice");
                    // Task.Run starts SendStatusEmail without awaiting it, so the sync continues
                    // while the mail is sent.
                    Task.Run(new Action(context.SendStatusEmail));
                }
                else
                {
                    AppLogger.Info("License expiration notice was sent recently");
                }
            }

            AppLogger.Trace("Step 1 Completed: License validated");
            // Initialize and SetLicenseData run before SetConfiguration, so the integration is set
            // up and licensed before it reads the config.
            context.Integration.Initialize(AppLogger, CreateEmailSettings(), args);
            context.Integration.SetLicenseData(LicenseManager.GetCachedLicenseKey(),
                new ReportFeatureUsage(HandleFeatureUsage));

            bool fileSystemSync, is360Sync;
            IIntegrationConfig integrationConfig = context.Integration.SetConfiguration(configPath,
                out fileSystemSync, out is360Sync, out configError);
            // When the integration leaves FilePath empty, the config falls back to the path it was
            // read from.
            if (string.IsNullOrEmpty(integrationConfig.FilePath))
            {
                integrationConfig.FilePath = configPath;
            }

            // The connection set depends on the two flags returned by SetConfiguration, so
            // connections can only be built after configuration.
            IIntegrationConnection[] erpConnections =
                GetIntegrationConnections(context.Integration, fileSystemSync, is360Sync);
            context.Integration.SetConnections(erpConnections);

            AppLogger.Trace("Step 2 Completed: Connected to Vault and ERP");
            AppLogger.Info("Step 3: Attempting Sync");

            // DoIntegration replaces consoleOutput, so only its output reaches the caller on this path.
            bool success = context.Integration.DoIntegration(out consoleOutput, fileSystemSync, is360Sync);

            AppLogger.Info("Step 4 Completed: Sync Done");
            if (!success)
            {
                AppLogger.Error("Sync failed");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A file ending in .bak is not read; its file name is returned. The extension check is
        /// case-sensitive, so .BAK is parsed as JSON. If the text before the first underscore is
        /// Publish, the JSON is read as ConfigPublishModel, otherwise as ConfigFileSync:
        /// Publish_a.json takes the first model, but Publish.json splits to "Publish.json" and
        /// takes the second. Any exception, such as a missing file, bad JSON or a null result,
        /// yields "&lt;null&gt;".
        /// </summary>
        private static string ParseConfig(string path)
        {
            string sVal;
            try
            {
                var file = Path.GetFileName(path);
                if (Path.GetExtension(path).Equals(".bak"))
                {
                    sVal = file;
                    return sVal;
                }

                var isPublishConfig = file.Split(new[] { '_' })[0] == "Publish";
                var json_str = File.ReadAllText(path);

                if (isPublishConfig)
                {
                    sVal =
                        JsonConvert.DeserializeObject<ConfigPublishModel>(json_str).ToString();
                }
                else
                {
                    sVal =
                        JsonConvert.DeserializeObject<ConfigFileSync>(json_str).ToString();
                }
            }
            catch
            {
                sVal = "<null>";
            }

            return sVal;
        }

        /// <summary>
        /// A path without a colon is joined to the application base directory, while null or empty
        /// input comes back unchanged. Rooted paths without a drive colon also come back unchanged,
        /// because Path.Combine returns a rooted second argument as is.
        /// </summary>
        public static string ResolveRelativePath(string path)
        {
            if (string.IsNullOrEmpty(path) == false)
            {
                if (path.Contains(":") == false)
                {
                    //its relative
                    path = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, path);
                }
            }

            return path;
        }

        /// <summary>
        /// Does nothing unless ConfigCleanup is enabled. The returned string lists the stale file
        /// names separated by newlines and is empty when none were found.
        /// </summary>
        private static void RunLogCleanup()
        {
            if (!Settings.ConfigCleanup.Enabled)
            {
                return;
            }

            AppLogger.Trace("Verifying Published Configs");
            string deletedFiles = DeleteStaleFiles(Settings.ConfigCleanup.DaysToKeep, false, AppLogger);

            if (!String.IsNullOrEmpty(deletedFiles))
            {
                AppLogger.Debug("Error occured reading at least one configuration file", Environment.NewLine,
                    deletedFiles);
            }
            AppLogger.Trace("Verified Published Configs");
        }

        /// <summary>
        /// Gathers every file under Published in the current directory, recursively, plus the top
        /// level of Logs. Each file whose UTC creation date falls before the cutoff day is deleted,
        /// or only listed when listOnly is set. The returned list includes files whose delete
        /// failed.
        /// </summary>
        private static string DeleteStaleFiles(int daysToKeep, bool listOnly = false,
            Logger logger = null)
        {
            // These handlers are defaults; a supplied logger replaces both, sending errors to
            // Error instead of Trace.
            Action<string> onInfo = (x) => AppLogger.Info(x);
            Action<string> onError = (x) => AppLogger.Trace("VerifiedPubConfigs - Error " + x);

            if (logger != null)
            {
                onInfo = logger.Info;
                onError = logger.Error;
            }

            var olderDate = DateTime.UtcNow;
            olderDate = olderDate.AddDays(daysToKeep * -1);

            // Only calendar days are compared. With daysToKeep 7 and today as day D, the cutoff is
            // midnight of D−7, so a file created on D−7 is kept and one from D−8 is stale. A
            // daysToKeep of 0 marks everything created before today.
            var cutoffDate = olderDate.Date;
            var staleFiles = new List<string>();
            // Directory.GetFiles throws when either folder is missing, and nothing here catches
            // it, so the exception reaches the caller.
            List<string> filePaths = Directory
                .GetFiles(Path.Combine(Environment.CurrentDirectory, "Published"), "*", SearchOption.AllDirectories)
                .Concat(Directory.GetFiles("Logs", "*", SearchOption.TopDirectoryOnly)).ToList();
            foreach (var filePath in filePaths)
            {
                var fileInfo = new FileInfo(filePath);
                var time = fileInfo.CreationTimeUtc;
                if (time.Date < cutoffDate)
                {
                    staleFiles.Add(fileInfo.FullName);
                    if (!listOnly)
                    {
                        try
                        {
                            // The message is logged before File.Delete runs, so it appears even
                            // when the delete then fails and the error handler also logs.
                            onInfo("Deleted file " + fileInfo.FullName);
                            File.Delete(fileInfo.FullName);
                        }
                        catch (Exception e)
                        {
                            onError("Error deleting file - " + e.ToString());
                        }
                    }
                }
            }

            return string.Join(Environment.NewLine, staleFiles);
        }
    }
}
