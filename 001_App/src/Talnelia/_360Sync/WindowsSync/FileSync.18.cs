/*
 * Part of the FileSync integration. It gathers connection names, reports which of them match no
 * display name among all integration connections, and folds per-folder results into one mapping
 * status. It also reads run results from the temp data folder (a completion marker in log files,
 * and the newest JSON data log), records errors into ErrorMessages, writes mapping log entries to
 * Context, and builds login text for mappings that need a web UI. CollectConnections outputs the
 * list-of-lists shape that GetFailedNonWindowsConnections searches.
 */
using Talnelia._360Sync;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;
using WelvaVia.Logging;
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using static Talnelia._360Sync.Platform.FourProjectsHelper;
using TaskSync = Microsoft.Win32.TaskScheduler.Task;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// Fills both outputs. The names come from the device's integration connections when it has
        /// any. Otherwise they come from the mapping's source and destination, in that order, but
        /// only for ends that are ConfigFileSyncMappingEndPoint.
        /// </summary>
        private void CollectConnections(out List<List<IConnectionSettings>> allIntegrationConnections, out List<string> nonWinsowsConnections)
        {
            allIntegrationConnections = FourPSync.GetAllIntegrationConnections();

            // GetIntegrationConnections(device) is called twice: once to test for any entries, and
            // once to project each connection to its name.
            nonWinsowsConnections = FourPSync.GetIntegrationConnections(device).Any() ? FourPSync.GetIntegrationConnections(device).Select(connection => connection.GetName()).ToList() : new List<string>();

            // This fallback runs only when the device yields no connections. An end of another
            // type gives an empty string and is skipped, so the list can stay empty.
            if (!nonWinsowsConnections.Any())
            {
                var data = Mapping.Source;
                var temp = data is ConfigFileSyncMappingEndPoint ? data.ToString() : string.Empty;
                if (!string.IsNullOrEmpty(temp))
                {
                    nonWinsowsConnections.Add(temp);
                }

                data = Mapping.Destination;
                temp = data is ConfigFileSyncMappingEndPoint ? data.ToString() : string.Empty;
                if (!string.IsNullOrEmpty(temp))
                {
                    nonWinsowsConnections.Add(temp);
                }
            }
        }

        /// <summary>
        /// Checks only the sides whose flag is set, and returns their unmatched names. A source
        /// entry comes before a destination entry, and the list is empty when nothing fails. With
        /// errorMessageFormat, the source or destination argument must be a string. It is used as
        /// the pattern, and the failure is reported through the format. Without errorMessageFormat,
        /// the pattern is the ConnectionName of the device's first connection end, which must be a
        /// FileSystemEndPoint.
        /// </summary>
        private List<string> GetFailedNonWindowsConnections(object source, object destination, bool isSourceNull, bool isDestinationNull, List<List<IConnectionSettings>> allConnections, string errorMessageFormat = null)
        {
            List<string> IntegrationConnectionsFailed = new List<string>();

            #region Check_Source
            if (isSourceNull)
            {
                Func<List<IConnectionSettings>, bool> FindConnection = null;
                IEnumerable<IConnectionSettings> conn = null;

                if (errorMessageFormat != null)
                {
                    // The name is treated as a case-insensitive regular expression that may match
                    // anywhere in DisplayName. For example, "share" matches "Main Share Drive".
                    // Regex metacharacters in a name change what matches.
                    conn = allConnections.FirstOrDefault(p => p.Exists(item => Regex.Match(item.DisplayName, (string)source, RegexOptions.IgnoreCase).Success));
                    if (conn is null)
                    {
                        IntegrationConnectionsFailed.Add(String.Format(errorMessageFormat, (string)source));
                    }
                }
                else
                {
                    // The device's connections are fetched again for every setting tested. The
                    // cast needs the first connection's Source to be a FileSystemEndPoint.
                    FindConnection = (List<IConnectionSettings> settings) => settings.Exists(item => Regex.Match(item.DisplayName, ((FileSystemEndPoint)FourPSync.GetIntegrationConnections(device).FirstOrDefault().Source).ConnectionName, RegexOptions.IgnoreCase).Success);
                    conn = allConnections.FirstOrDefault(p => FindConnection(p));
                    if (conn is null)
                    {
                        IntegrationConnectionsFailed.Add(((FileSystemEndPoint)FourPSync.GetIntegrationConnections(device).FirstOrDefault().Source).ConnectionName);
                    }
                }
            }
            #endregion

            #region Check_Destination
            if (isDestinationNull)
            {
                Func<List<IConnectionSettings>, bool> FindConnectionDest = null;
                IEnumerable<IConnectionSettings> connDest = null;

                if (errorMessageFormat != null)
                {
                    connDest = allConnections.FirstOrDefault(p => p.Exists(item => Regex.Match(item.DisplayName, (string)destination, RegexOptions.IgnoreCase).Success));
                    if (connDest is null)
                    {
                        IntegrationConnectionsFailed.Add(String.Format(errorMessageFormat, (string)destination));
                    }
                }
                else
                {
                    FindConnectionDest = (List<IConnectionSettings> settings) => settings.Exists(item => Regex.Match(item.DisplayName, ((FileSystemEndPoint)FourPSync.GetIntegrationConnections(device).FirstOrDefault().Destination).ConnectionName, RegexOptions.IgnoreCase).Success);
                    connDest = allConnections.FirstOrDefault(p => FindConnectionDest(p));
                    if (connDest is null)
                    {
                        IntegrationConnectionsFailed.Add(((FileSystemEndPoint)FourPSync.GetIntegrationConnections(device).FirstOrDefault().Destination).ConnectionName);
                    }
                }
            }
            #endregion

            return IntegrationConnectionsFailed;

        }

        /// <summary>
        /// Returns Failed unless the list has more entries than the numeric value of
        /// MappingStatus.Failed. Beyond that, all Success gives Success, all Descoped gives
        /// Descoped, and any Failed gives Failed. Any other mix gives Success, so [Success,
        /// Descoped] gives Success and [Success, Failed] gives Failed. A null list throws.
        /// </summary>
        public static int CalculateMappingStatus(List<int> folderStatuses)
        {
            int mappingProcessStatus = (int)MappingStatus.Failed;

            if (folderStatuses.Count > (int)MappingStatus.Failed)
            {
                if (folderStatuses.All(s => s == (int)MappingStatus.Success))
                {
                    mappingProcessStatus = (int)MappingStatus.Success;
                }
                else if (folderStatuses.All(s => s == (int)MappingStatus.Descoped))
                {
                    mappingProcessStatus = (int)MappingStatus.Descoped;
                }
                else if (folderStatuses.Any(s => s == (int)MappingStatus.Failed))
                {
                    mappingProcessStatus = (int)MappingStatus.Failed;
                }
                else
                {
                    mappingProcessStatus = (int)MappingStatus.Success;
                }
            }
            return mappingProcessStatus;
        }

        /// <summary>
        /// Looks in TempPathData for files named after the config file, without its extension, with
        /// any extension. It reads them one by one until one contains Logger.IndicatorComplete,
        /// since Select is lazy and FirstOrDefault stops there.
        /// </summary>
        public bool IsResumeAction()
        {
            var logFile = Directory.GetFiles(TempPathData, $"{Path.GetFileNameWithoutExtension(ConfigFile)}.*");
            var latestLogLine = logFile.Select(l => File.ReadAllText(l)).Where(l => l.Contains(Logger.IndicatorComplete)).FirstOrDefault();

            // Only the text after the last marker is parsed. For example, "...<marker>True"
            // returns true. Text that is not a boolean, or a missing marker, returns false.
            if (latestLogLine != null && bool.TryParse(latestLogLine.Split(new[] { Logger.IndicatorComplete }, StringSplitOptions.None).Last(), out bool success))
            {
                return success;
            }

            return false;
        }

        /// <summary>
        /// Returns null when the per-config folder is missing or empty.
        /// </summary>
        public FileSyncLog GetLatestDataLog(string configFileName)
        {
            var dataLogFolder = Path.Combine(TempPathData, configFileName);

            if (Directory.Exists(dataLogFolder))
            {
                // The newest file by LastWriteTime wins, whatever its extension. Its whole text
                // must be JSON for FileSyncLog, or JsonConvert throws.
                var dataLog = new DirectoryInfo(dataLogFolder).GetFiles().OrderByDescending(file => file.LastWriteTime).FirstOrDefault();

                if (dataLog != null)
                {
                    return JsonConvert.DeserializeObject<FileSyncLog>(File.ReadAllText(dataLog.FullName));
                }

            }

            return null;
        }

        internal static string DefaultLicenseId
        {
            get
            {
                return "";
            }
        }

        #region Public Properties
        public string LicenseId
        {
            get
            {
                return DefaultLicenseId;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can supply another icon. Logo and Thumbnail below follow the same
        /// pattern with PNG files.
        /// </summary>
        public virtual Icon Icon
        {
            get
            {
                return this.ReadIconFile("AST-ALVOFEN.ico");
            }
        }
        #endregion Public Properties

        internal virtual Image Logo
        {
            get
            {
                return this.ReadPngFile("ALVOFEN-Logo-SM.png");
            }
        }

        internal virtual Image Thumbnail
        {
            get
            {
                return this.ReadPngFile("ALVOFEN-Logo-DOcumentViewer.png");
            }
        }

        /// <summary>
        /// Always appends one entry to ErrorMessages. The entry is the message, or the exception's
        /// type name when tallyMessage is false and an exception is given.
        /// </summary>
        internal void ErrorEncountered(string message, Exception ex, bool tallyMessage = true)
        {
            // The check compares the exact runtime type, so subclasses of the do-not-retry type
            // take the else branch. For the do-not-retry type, only the exception's message is
            // appended to the log line, and the exception object is not passed to the logger.
            if (ex != null && ex.GetType() == Type.GetTypeFromHandle(App.DoNotRetryExceptionTypeHandle.GetTypeHandle()))
            {
                logger.Error($"{message}\n\nInner Exception:{ex.Message}");
            }
            else
            {
                logger.Error(message ?? "", ex);
            }

            // The support hint is logged, and the caller's message is swapped for the exception
            // type name. A null message with tallyMessage true is added as null.
            if (!tallyMessage && ex != null)
            {
                logger.Info("Error has been encounter and logged, contact support for assistance.");
                message = ex.GetType().ToString();
            }
            ErrorMessages.Add(message);
        }

        #region Private Methods

        /// <summary>
        /// Resolves each text against the matching Context side. The target is resolved only when
        /// one is given.
        /// </summary>
        private void UpdateMappingLog(string sourceText, string targetText = null, string details = null)
        {
            string source = ResolveText(Context.Source, sourceText);
            string target = targetText == null ? "" : ResolveText(Context.Destination, targetText);

            // When the source resolves to empty, the target moves into the source slot, so the
            // entry never starts with a blank source.
            if (source == "")
            {
                source = target;
                target = "";
            }

            Context.AddLogEntry(String.Format("", source, target, details));
            // After each entry, PendingValues and LastMessage are reset, so later entries start
            // clean.
            this.PendingValues = new Dictionary<string, string>();
            this.LastMessage = String.Empty;
        }
        #endregion Private Methods

        #region Static Methods
        /// <summary>
        /// Builds login fragments from the mapping ends, which must both be
        /// ConfigFileSyncMappingEndPoint or the casts throw. It returns true only when at least one
        /// requirement block ran and left text in outloginString.
        /// </summary>
        private static bool ValidateMapping(ConfigFileSyncMapping mapping, out string outloginString)
        {
            outloginString = string.Empty;

            // The single settings result is wrapped in an array so that both requirement checks
            // can use Any over it.
            var requirementCalls = new[] { Talnelia._360Sync.Platform.Program.Settings.GetRequirements() };

            if (requirementCalls.Any(item => item.Contains(Requirements.Requires360WebUI)))
            {
                var temp = new string[6];

                temp[0] = outloginString;
                temp[1] = "\"Name\":\"360\",";
                temp[2] = $@"""WebAppUrl"":""{((ConfigFileSyncMappingEndPoint)mapping.Source).ToString()}""";
                temp[3] = "},";
                temp[4] = "{";
                temp[5] = $@"""WebAppUrl"":""{((ConfigFileSyncMappingEndPoint)mapping.Destination).ToString()}""";
                outloginString = String.Join(Environment.NewLine, temp);
            }

            // This block runs after the 360 block and appends to its text when both requirements
            // are present.
            if (requirementCalls.Any(item => item.Contains(Requirements.RequiresWebUI)))
            {
                var temp = new string[4];

                temp[0] = outloginString;
                temp[1] = "\"Name\":\"Lobbyist Database\",";
                temp[2] = $@"""URL"":""{((ConfigFileSyncMappingEndPoint)mapping.Source).ToString()}""";
                temp[3] = "}";

                outloginString = String.Join(Environment.NewLine, temp);

                // The array is reused. Slot 0 now holds the joined source block, so the
                // destination block is appended after it rather than replacing it.
                temp[0] = outloginString;
                temp[1] = "\"Name\":\"Lobbyist Database\",";
                temp[2] = $@"""URL"":""{((ConfigFileSyncMappingEndPoint)mapping.Destination).ToString()}""";
                temp[3] = "}";
                outloginString = String.Join(Environment.NewLine, temp);
            }

            return String.IsNullOrEmpty(outloginString) ? false : true;
        }

        /// <summary>
        /// Returns null for null, empty or whitespace text, and for a failed match. Otherwise it
        /// returns the value of the named group.
        /// </summary>
        private static string ExtractVersionNumber(string text)
        {
            if (String.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            Match match = Regex.Match(text, "");
            if (!match.Success)
            {
                return null;
            }

            return match.Groups[""].Value;
        }
        #endregion Static Methods
    }
}
