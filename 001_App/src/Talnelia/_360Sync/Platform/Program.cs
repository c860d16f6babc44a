/*
 * Holds process-wide state for the sync application: the loaded settings, logger, a per-run GUID,
 * and identifiers taken from deployment settings, with the assembly name as fallback.
 * SetIsValidConnectionFlag rereads the settings file, runs connector verification, writes each
 * result onto the matching connection by display name, and collects descriptions of failed
 * connections. UpdateIsConnectionValid saves the current Settings to file. Settings must be
 * assigned before DataRoot or ClientIdentifier are read.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using App;
using WelvaVia.Logging;
using Talnelia._360Sync.WindowsSync.Extension;

namespace Talnelia._360Sync.Platform
{
    public static partial class Program
    {
        internal const string ProductName = "360 Sync for Windows";
        internal static FeatureLockRegistry AppHost;
        internal static ApplicationSettings Settings;
        private static readonly string ConfigFilePath = "Settings.ini";
        internal static Logger AppLogger = WelvaVia.Logging.Logger.INSTANCE;
        /// <summary>
        /// Generated once when the class is initialized, so it stays the same for the whole process
        /// run.
        /// </summary>
        public static string ExecutionId = Guid.NewGuid().ToString();

        internal static string FallbackIdentifier
        {
            get
            {
                return typeof(Program).Assembly.GetName().Name;
            }
        }

        internal static string DataRoot
        {
            get
            {
                // Throws if Settings or its Deployment is still null; an empty or null value falls
                // back to the assembly name.
                string dataRoot = Settings.Deployment.DataRoot;
                if (!string.IsNullOrEmpty(dataRoot))
                {
                    return dataRoot;
                }
                return FallbackIdentifier;
            }
        }

        internal static string ClientIdentifier
        {
            get
            {
                string clientIdentifier = Settings.Deployment.ClientIdentifier;
                if (!string.IsNullOrEmpty(clientIdentifier))
                {
                    return clientIdentifier;
                }
                return FallbackIdentifier;
            }
        }

        internal static BrandExtensions.Brand Brand
        {
            get
            {
                return BrandExtensions.Brand.Default;
            }
        }

        #region IS_CONNECTION_VALID

        public static void UpdateIsConnectionValid()
        {
            ApplicationSettings.saveSettings(Settings);
        }

        public static List<string> SetIsValidConnectionFlag(ConnectorsToVerify connectorsListToVerify, List<string> failedConnections, List<List<IConnectionSettings>> allConnections)
        {

            // Replaces the shared Settings with a fresh read from file, so in-memory changes that
            // were never saved are dropped before verification.
            Settings = ApplicationSettings.ReadSettingsFile();
            List<object> mappingsListByConnectorsToVerify = Connector.Verify(connectorsListToVerify, Settings, AppLogger);
            // Connections from all lists are keyed by DisplayName; two connections with the same
            // name make ToDictionary throw.
            Dictionary<string, IConnectionSettings> allConectionsByName = allConnections.SelectMany(setConnectionList => setConnectionList).ToDictionary(csl => csl.DisplayName, csl => csl);
            // Seeded from the caller's list, so messages already present are not added twice; that
            // same list is appended to and returned.
            HashSet<string> failedConnectionsSet = new HashSet<string>(failedConnections);

            foreach(var connector in mappingsListByConnectorsToVerify)
            {
                // Results are read through dynamic, so each must expose Login and
                // IsValidConnection or a binder exception is thrown; Login is matched against
                // DisplayName.
                string connectorLogin = ((dynamic)connector).Login;
                bool isConnectionValid = ((dynamic)connector).IsValidConnection;
                if(allConectionsByName.TryGetValue(connectorLogin, out IConnectionSettings connectonToSet))
                {
                    connectonToSet.IsConnectionValid = isConnectionValid;
                    var bim360Connection = connectonToSet as Bim360ConnectionSettings;
                    // The flag is always set, but a failure is reported only for non-BIM 360
                    // connections, or BIM 360 ones whose root folder is empty or still "Select
                    // Folder".
                    if(bim360Connection == null || (String.IsNullOrEmpty(bim360Connection.RootFolder) || bim360Connection.RootFolder.Equals("Select Folder", StringComparison.OrdinalIgnoreCase)))
                    {
                        if(!isConnectionValid)
                        {
                            // For a non-BIM 360 connection the null-conditional gives null, which
                            // concatenates as empty, so the message ends in ",RootFolder,".
                            string connectionNotValidMessage = connectonToSet.ToString().Replace("IsConnectionValid", "") + ",RootFolder," + bim360Connection?.RootFolder;
                            if(failedConnectionsSet.Add(connectionNotValidMessage))  
                            {
                                failedConnections.Add(connectionNotValidMessage);   
                            }
                        }
                    }
                }
            }
            return failedConnections;   
        }
        #endregion


        internal static void LogMessage(string message)
        {
            try
            {
                string extMessage = string.Format(Talnelia._360Sync.Platform.Properties.Resources.WinSync_ExceptionMsg, DateTime.Now, message, System.Environment.NewLine);
                // Any failure here, such as a missing Logs folder, is swallowed, so logging never
                // throws to the caller.
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "error.log"), extMessage);
            }
            catch { }
        }

        /// <summary>
        /// Returns a list size, not an exit code: unset gives 1000, "250" gives 250, and "0" or
        /// "abc" gives 1000 after logging a message.
        /// </summary>
        private static int GetExitCode()
        {
            int max;

            try
            {
                string sync360MaxListSize = ConfigurationManager.AppSettings["SYNC_360_MAX_FILE_LIST_SIZE"];
                if (string.IsNullOrEmpty(sync360MaxListSize))
                {
                    LogMessage("System environment variable 'SYNC_360_MAX_FILE_LIST_SIZE' is not set. Setting default MAX_LIST_SIZE to 1000.");
                    return 1000;
                }

                if (int.TryParse(sync360MaxListSize, out max))
                {
                    if (max > 0)
                    {
                        return max;
                    }
                }

                LogMessage("Invalid MAX_LIST_SIZE value '" + sync360MaxListSize + "' in environment variable 'SYNC_360_MAX_FILE_LIST_SIZE'. Setting MAX_LIST_SIZE to 1000.");
                return 1000;
            }
            catch (Exception exception)
            {
                LogMessage("Setting default MAX_LIST_SIZE to 1000." + $"[{exception}]");
                return 1000;
            }
        }
    }
}
