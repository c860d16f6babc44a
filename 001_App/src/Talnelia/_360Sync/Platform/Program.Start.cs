using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using App;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.DataSources;

namespace Talnelia._360Sync.Platform
{
    public static partial class Program
    {
        /// <summary>
        /// The start: /configurationid &lt;id&gt; names Published\&lt;id&gt;.json (Publish_&lt;id&gt;.json with
        /// /ispublish yes) under the application folder. Returns 0 when the sync succeeded.
        /// </summary>
        public static int Main(string[] args)
        {
            Settings = ApplicationSettings.Load();
            AppHost = new FeatureLockRegistry();
            AppLogger = CreateLogger(Settings.VaultName, typeof(Program));
            // The licence server is the one the settings name, never a built-in address.
            LorbenixClient.ApiKey = Settings.Deployment.LicenseServer;
            LicenseManager.Activate(ProductName, null, ProductName, FileVersionInfo.GetVersionInfo(typeof(Program).Assembly.Location).FileVersion);

            string configurationId = GetSwitch(args, "/configurationid");
            bool isPublish = string.Equals(GetSwitch(args, "/ispublish"), "yes", StringComparison.OrdinalIgnoreCase);
            string configPath = ResolveRelativePath(Path.Combine("Published", (isPublish ? "Publish_" : "") + configurationId + ".json"));
            AppLogger.Info("Configuration " + configPath + ": " + ParseConfig(configPath));

            bool success = false;
            string consoleOutput;
            try
            {
                success = ExecuteSync(configPath, args, out consoleOutput, out string configError);
                if (!string.IsNullOrEmpty(configError))
                {
                    consoleOutput = consoleOutput + configError;
                }
            }
            catch (Exception ex)
            {
                consoleOutput = ex.Message;
                AppLogger.Error("Sync stopped", ex);
            }

            Console.WriteLine(consoleOutput);
            try
            {
                SendNotificationEmail(configurationId, !success, consoleOutput);
            }
            catch (Exception ex)
            {
                AppLogger.Error("Notification e-mail not sent", ex);
            }
            return success ? 0 : 1;
        }

        /// <summary>
        /// The value after the switch, or null.
        /// </summary>
        private static string GetSwitch(string[] args, string name)
        {
            int index = Array.FindIndex(args, a => string.Equals(a, name, StringComparison.OrdinalIgnoreCase));
            return index >= 0 && index + 1 < args.Length ? args[index + 1] : null;
        }

        /// <summary>
        /// One custom field of the mapping-check mail, as an HTML list entry.
        /// </summary>
        private static string BuildUrl(string customField)
        {
            return "<li>" + WebUtility.HtmlEncode(customField) + "</li>";
        }

        /// <summary>
        /// A licence that ends within 30 days is announced.
        /// </summary>
        private static bool ShouldNotifyLicenseExpiration(DateTime? expirationDate)
        {
            return expirationDate.HasValue && (expirationDate.Value - DateTime.Now).TotalDays <= 30;
        }

        /// <summary>
        /// A connection is loaded only when its data source sees no reason not to connect; that
        /// reason becomes the error.
        /// </summary>
        private static bool LoadConnection(IIntegrationProvider connectionRow, IIntegration integration, List<IIntegrationConnection> connectionSet, out string errMessage)
        {
            return connectionRow.ShouldAttemptConnection(integration, connectionSet, out errMessage);
        }
    }
}
