/*
 * Reports custom fields the sync could not map, builds the run's logger and gathers connection
 * settings, as part of the static Program class. SendEmailReport throttles its e-mail through a
 * mail status loaded from and saved back to SyncService. A report goes out at most once per
 * staleness window, and the window restarts only after a successful send and save. CreateLogger
 * checks that the reports and logs directories exist before building a Logger, then triggers log
 * cleanup. RetrieveConnections reads the shared Settings unless other application settings are
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using App;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.Extension;
using Talnelia._360Sync.Platform.VaultAbstraction;
using WelvaVia.Logging;
using Autodesk.Vault.Abstractions;

#region Shared Components / Common / Main

namespace Talnelia._360Sync.Platform
{
    public static partial class Program
    {
        /// <summary>
        /// Sends an e-mail report about custom fields that could not be processed.
        /// </summary>
        internal static void SendEmailReport(List<string> customFieldsToProcess)
        {
            // A null or empty list ends the call before any status is read or any mail is built.
            if (customFieldsToProcess == null || customFieldsToProcess.Count == 0)
                return;

            // Retrieve staleness time from config.
            var stalenessTime = GetExitCode();
            LogMessage(String.Format(Constants.LogMessages.CustomFieldStalenessTime, stalenessTime));

            // Check connection verification status with nullc handling
            var mailStatus = SyncService.LoadMailStatus();
            var nowTimeStamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            // With no stored status or no stored timestamp, the throttle is skipped and the mail
            // is sent.
            if (mailStatus?.LastMailSentAt != null)
            {
                // Elapsed milliseconds since the last send are converted to minutes. For example,
                // a send 1,800,000 ms ago gives 30; with a staleness value of 60 the call returns
                // early and logs 30 as ETR.
                var runningMinutes = (nowTimeStamp - mailStatus.LastMailSentAt.Value) / (60 * 1000.0);
                var verifiDateTime = DateTimeOffset.FromUnixTimeMilliseconds(mailStatus.LastMailSentAt.Value);
                var time = verifiDateTime.DateTime;
                LogMessage($"last connection verification time received after {runningMinutes}ms, {time}");

                if (runningMinutes < stalenessTime)
                {
                    var ETR = stalenessTime - runningMinutes;
                    LogMessage($"ETR to connection verification time {ETR}ms");
                    return;
                }
            }
            else
            {
                LogMessage("Mail Status is Null");
            }

            LogMessage($"custom Fields count To Process : {customFieldsToProcess.Count}");

            var body = "";

            var customFieldList = customFieldsToProcess;

            // Each field is turned into a string by BuildUrl, and the results are joined into the
            // text placed in the HTML body.
            var customFieldText = String.Join(body, customFieldList.Select(BuildUrl));

            //calling API
            var success = false;
            // Any exception from building settings or sending is logged and swallowed. Success
            // then stays false, so the failure branch below logs as well.
            try
            {
                var emailSettings = CreateEmailSettings();

                var vaultName = Settings.VaultName;
                var subject = "360 Sync Mapping Check - Configuration Required";
                var to = Constants.SubscriptionSyncEmail;

                // The API takes the mail content as named parameters; a single parameter, coded
                // body, is sent, carrying the HTML.
                var jsonData = new List<EmailSettings.SendEmailByAPIRequest.Parameter>();

                var jsonDetails = new EmailSettings.SendEmailByAPIRequest.Parameter();
                jsonDetails.ParameterCode = "body";

                jsonDetails.ParameterValue = $@"
<body>
    <h3>Configuration Issue Detected</h3>
    <p>Unable to process custom field(s): <strong>{customFieldText}</strong></p>
    <p>These custom field(s) are not defined on 360 sync.</p>
    <hr>
    <p>Please contact user support sending this email to:<br>
    <a href=""mailto:help@helpdesk.example?Subject=360%20SYNC%20new%20input%20files"">help@helpdesk.example</a></p>
</body>";
                jsonData.Add(jsonDetails);

                success = emailSettings.SendEmail(to, subject, vaultName, jsonData);
            }
            catch (Exception ex)
            {
                LogMessage(String.Format(Constants.LogMessages.CustomFieldApiError, ex.ToString(), ex.Message, ex));
                LogMessage("API request for custom fields mapping check failed");
            }

            // The timestamp is written only after a successful send, so a failed send leaves the
            // window untouched and the next call tries again.
            if (success)
            {
                mailStatus = mailStatus ?? new ConnectionVerificationMailStatus();
                // The time captured before the send is stored, so the window counts from the start
                // of this call.
                mailStatus.LastMailSentAt = nowTimeStamp;

                // If saving fails, the mail has still gone out, but the old timestamp remains and
                // the next call can send again.
                if (SyncService.SaveMailStatus(mailStatus))
                {
                    LogMessage("Email has been sent to  mapping field");
                    return;
                }
                LogMessage("Could not send email mapping field");
            }
            else
            {
                LogMessage("API request to check mapping field has failed");
            }
        }


        /// <summary>
        /// Both directories must already exist; otherwise a DirectoryNotFoundException naming the
        /// missing path is thrown and no logger is created. The reports folder is resolved under
        /// the application's base directory, and the logs folder comes from the app setting named
        /// by Constants.LogsDirName.
        /// </summary>
        internal static Logger CreateLogger(string vaultName, Type currentType, string startUpMessage = null)
        {
            string reportsDir = Environment.ExpandEnvironmentVariables(AppDomain.CurrentDomain.BaseDirectory + Constants.ReportsDirName);

            if (!Directory.Exists(reportsDir))
                throw new DirectoryNotFoundException(Constants.LogMessages.ReportsDirDoesNotExist + reportsDir);

            // A missing setting becomes an empty path, which Directory.Exists reports as absent,
            // so the check below throws.
            string finalDir = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings[Constants.LogsDirName] ?? "");

            if (!Directory.Exists(finalDir))
                throw new DirectoryNotFoundException(Constants.LogMessages.LogsDirDoesNotExist + finalDir);

            var additionalContext = new Dictionary<string, string>
            {
                { "VaultName", vaultName }
            };

            // The vault name is handed to the logger as additional context alongside the logs
            // folder.
            var log = new Logger(finalDir, currentType, additionalContext);

            // This logs the process working directory, which need not match the finalDir passed to
            // the Logger.
            log.Info("Log directory: " + GetLogDirectory());

            if (!string.IsNullOrEmpty(startUpMessage))
                log.Info(startUpMessage);

            // Cleanup runs on each logger creation, after the startup message is written.
            RunLogCleanup();

            return log;
        }

        /// <summary>
        /// Returns the process's current working directory, not the configured logs folder.
        /// </summary>
        private static string GetLogDirectory()
        {
            return Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// Returns thirteen lists, one per catalog entry in the fixed order Vault01 to Vault13, so
        /// the outer index identifies the vault setting. Each inner list holds that entry's active
        /// connections. Both branches keep the same order and differ only in whether the passed
        /// settings or the shared Settings are read. Cast throws InvalidCastException if an element
        /// does not implement IConnectionSettings.
        /// </summary>
        public static List<List<IConnectionSettings>> RetrieveConnections(ApplicationSettings appSettings = null)
        {
            if (appSettings != null)
            {
                var connection = new List<List<IConnectionSettings>>();
                connection.Add(VaultCatalog.Vault01_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault02_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault03_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault04_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault05_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault06_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault07_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault08_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault09_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault10_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault11_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault12_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                connection.Add(VaultCatalog.Vault13_Settings.GetActiveConnections(appSettings).Cast<IConnectionSettings>().ToList());
                return connection;
            }

            // With no settings passed, the shared Settings are used instead.
            var mainConnections = new List<List<IConnectionSettings>>();
            mainConnections.Add(VaultCatalog.Vault01_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault02_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault03_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault04_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault05_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault06_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault07_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault08_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault09_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault10_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault11_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault12_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            mainConnections.Add(VaultCatalog.Vault13_Settings.GetActiveConnections<ApplicationSettings>(Settings).Cast<IConnectionSettings>().ToList());
            return mainConnections;
        }

        /// <summary>
        /// Deletes a file named with a leading tilde and an .html extension; for example, report
        /// becomes ~report.html. A missing file is skipped, and any error from the delete itself is
        /// ignored, so the caller is not told whether removal succeeded.
        /// </summary>
        private static void DeleteFileIfExists(string fileName)
        {
            var searchFileName = "~" + fileName + ".html";
            if (FileUtils.FileExists(searchFileName))
            {
                try { FileUtils.DeleteFile(searchFileName); }
                catch
                {
                }
            }
        }
    }
}
#endregion
