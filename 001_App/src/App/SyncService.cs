/*
 * Records repeated sync errors per source in a JSON error-log file, decides when an alert should
 * go to the support team, and sends those alerts as templated emails. GetMappedResult routes an
 * incoming key either to the connection list (UpsertConnection) or to the mapping list
 * (ResolveMappingResult). Each update loads the whole error-log file, appends the message to the
 * matching entry, bumps that entry's repeat counter and rewrites the file. SendTeamAutomail and
 * ArchiveErrorLogs send the stored messages once a counter passes its threshold and then reset the
 * entry. The same class also loads and saves the schedule-status and verification-mail JSON files,
 * and it builds mail bodies that carry version, machine and user details.
 */
using Talnelia._360Sync.Platform;
using static Talnelia._360Sync.Platform.EmailSettings;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.Extension;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace App
{
    /// <summary>
    /// Every member is static, and the only state kept between calls lives in the files on disk;
    /// the fields hold nothing but paths and texts fixed when the type first initializes.
    /// </summary>
    internal static class SyncService
    {
        #region Variables

        /// <summary>
        /// These paths are resolved only once, during type initialization. If any initializer here
        /// throws, the type fails to initialize and every later use of SyncService throws
        /// TypeInitializationException.
        /// </summary>
        private static readonly string __errorLogFilePath = ResolvePath(StringTable.Get(63092));
        private static readonly string __scheduleSyncStatusFilePath = ResolvePath(StringTable.Get(63129));
        private static readonly string __verificationMailFilePath = ResolvePath(StringTable.Get(63184));
        /// <summary>
        /// ConfigurationManager.AppSettings returns null for a missing key, in which case SendEmail
        /// passes a null sender.
        /// </summary>
        private static readonly string __fromAddress = ConfigurationManager.AppSettings[StringTable.Get(63259)];
        private static readonly string __archiveMailSubject = StringTable.Get(63292);
        private static readonly string __connectionAlertSubject = StringTable.Get(63349);
        private static readonly string __mappingAlertSubject = StringTable.Get(63412);
        private static readonly string __errorLogAlertSubject = StringTable.Get(63469);
        /// <summary>
        /// Unlike the readonly fields above, this is evaluated on every access, so it reflects the
        /// current value of Program.FallbackIdentifier.
        /// </summary>
        private static string __globalSettingsFilePath => Path.Combine(Talnelia._360Sync.Platform.Program.FallbackIdentifier, StringTable.Get(58947));

        internal static string EmailExtensionPath
        {
            // A configured templates folder is used only when it has non-whitespace text; null,
            // empty or blank values fall back to the folder of the Platform assembly.
            get
            {
                string folder = EmailExtention.AppSettings.Mail.TemplatesPath;
                if (!String.IsNullOrWhiteSpace(folder))
                    return folder;
                return DefaultEmailFolder;
            }
        }

        /// <summary>
        /// Assembly.Location gives the full file path of the loaded assembly, and GetDirectoryName
        /// strips it to its folder.
        /// </summary>
        internal static string DefaultEmailFolder => Path.GetDirectoryName(typeof(Talnelia._360Sync.Platform.Program).Assembly.Location);

        #endregion

        #region UpsertConnection

        /// <summary>
        /// Returns an UpsertConnectionResult, a MaapingResult or null, so callers must test the
        /// runtime type. Both lookup tables are rebuilt on every call. The ignore list is checked
        /// first, and a hit goes to the connection error log under its normalized provider name.
        /// Otherwise the key is matched against each group's method names, and a hit goes to the
        /// mapping error log under that group's Requirements name.
        /// </summary>
        public static object GetMappedResult(string key, string errorMessage)
        {
            // Array slots that no line fills stay null, because new string arrays start with null
            // elements.
            string[] ignoreSources = new string[ConstantTable.Get(11276)];
            ignoreSources[ConstantTable.Get(11280)] = StringTable.Get(58984);
            ignoreSources[ConstantTable.Get(11284)] = StringTable.Get(59037);
            ignoreSources[ConstantTable.Get(11288)] = StringTable.Get(59086);
            ignoreSources[ConstantTable.Get(11292)] = StringTable.Get(59133);
            ignoreSources[ConstantTable.Get(11296)] = StringTable.Get(59184);
            ignoreSources[ConstantTable.Get(11300)] = StringTable.Get(59239);
            ignoreSources[ConstantTable.Get(11304)] = StringTable.Get(59282);
            ignoreSources[ConstantTable.Get(11308)] = StringTable.Get(59325);
            ignoreSources[ConstantTable.Get(11312)] = StringTable.Get(59378);
            ignoreSources[ConstantTable.Get(11316)] = StringTable.Get(59421);
            ignoreSources[ConstantTable.Get(11320)] = StringTable.Get(59536);

            // Each MaapingMethods entry pairs one Requirements enum name with the method keys that
            // report mapping errors for it.
            var listOfSources = new List<MaapingMethods>();
            MaapingMethods source;
            string[] extension;

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11324)).ToString();
            extension = new string[ConstantTable.Get(11328)];
            extension[ConstantTable.Get(11332)] = StringTable.Get(59585);
            extension[ConstantTable.Get(11336)] = StringTable.Get(59638);
            extension[ConstantTable.Get(11340)] = StringTable.Get(59675);
            extension[ConstantTable.Get(11344)] = StringTable.Get(59722);
            extension[ConstantTable.Get(11348)] = StringTable.Get(59722);
            extension[ConstantTable.Get(11352)] = StringTable.Get(59763);
            extension[ConstantTable.Get(11356)] = StringTable.Get(59808);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11360)).ToString();
            extension = new string[ConstantTable.Get(11364)];
            extension[ConstantTable.Get(11368)] = StringTable.Get(59861);
            extension[ConstantTable.Get(11372)] = StringTable.Get(59900);
            extension[ConstantTable.Get(11376)] = StringTable.Get(59935);
            extension[ConstantTable.Get(11380)] = StringTable.Get(59978);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11384)).ToString();
            extension = new string[ConstantTable.Get(11388)];
            extension[ConstantTable.Get(11392)] = StringTable.Get(60019);
            extension[ConstantTable.Get(11396)] = StringTable.Get(60058);
            extension[ConstantTable.Get(11400)] = StringTable.Get(60095);
            extension[ConstantTable.Get(11404)] = StringTable.Get(60134);
            extension[ConstantTable.Get(11408)] = StringTable.Get(60175);
            extension[ConstantTable.Get(11412)] = StringTable.Get(60216);
            extension[ConstantTable.Get(11416)] = StringTable.Get(60255);
            extension[ConstantTable.Get(11420)] = StringTable.Get(60292);
            extension[ConstantTable.Get(11424)] = StringTable.Get(60335);
            extension[ConstantTable.Get(11428)] = StringTable.Get(60380);
            extension[ConstantTable.Get(11432)] = StringTable.Get(60427);
            extension[ConstantTable.Get(11436)] = StringTable.Get(60476);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11440)).ToString();
            extension = new string[ConstantTable.Get(11444)];
            extension[ConstantTable.Get(11448)] = StringTable.Get(60505);
            extension[ConstantTable.Get(11452)] = StringTable.Get(60540);
            extension[ConstantTable.Get(11456)] = StringTable.Get(60577);
            extension[ConstantTable.Get(11460)] = StringTable.Get(60622);
            extension[ConstantTable.Get(11464)] = StringTable.Get(60667);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11468)).ToString();
            extension = new string[ConstantTable.Get(11472)];
            extension[ConstantTable.Get(11476)] = StringTable.Get(60710);
            extension[ConstantTable.Get(11480)] = StringTable.Get(60755);
            extension[ConstantTable.Get(11484)] = StringTable.Get(60804);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11488)).ToString();
            extension = new string[ConstantTable.Get(11492)];
            extension[ConstantTable.Get(11496)] = StringTable.Get(60851);
            extension[ConstantTable.Get(11500)] = StringTable.Get(60876);
            extension[ConstantTable.Get(11504)] = StringTable.Get(60909);
            extension[ConstantTable.Get(11508)] = StringTable.Get(60942);
            extension[ConstantTable.Get(11512)] = StringTable.Get(60975);
            extension[ConstantTable.Get(11516)] = StringTable.Get(61010);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11520)).ToString();
            extension = new string[ConstantTable.Get(11524)];
            extension[ConstantTable.Get(11528)] = StringTable.Get(61071);
            extension[ConstantTable.Get(11532)] = StringTable.Get(61096);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11536)).ToString();
            extension = new string[ConstantTable.Get(11540)];
            extension[ConstantTable.Get(11544)] = StringTable.Get(61131);
            extension[ConstantTable.Get(11548)] = StringTable.Get(61180);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11552)).ToString();
            extension = new string[ConstantTable.Get(11556)];
            extension[ConstantTable.Get(11560)] = StringTable.Get(61223);
            extension[ConstantTable.Get(11564)] = StringTable.Get(61260);
            extension[ConstantTable.Get(11568)] = StringTable.Get(61307);
            extension[ConstantTable.Get(11572)] = StringTable.Get(61362);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11576)).ToString();
            extension = new string[ConstantTable.Get(11580)];
            extension[ConstantTable.Get(11584)] = StringTable.Get(61411);
            extension[ConstantTable.Get(11588)] = StringTable.Get(61468);
            extension[ConstantTable.Get(11592)] = StringTable.Get(61517);
            extension[ConstantTable.Get(11596)] = StringTable.Get(61576);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11600)).ToString();
            extension = new string[ConstantTable.Get(11604)];
            extension[ConstantTable.Get(11608)] = StringTable.Get(61631);
            extension[ConstantTable.Get(11612)] = StringTable.Get(61670);
            extension[ConstantTable.Get(11616)] = StringTable.Get(61707);
            extension[ConstantTable.Get(11620)] = StringTable.Get(61750);
            extension[ConstantTable.Get(11624)] = StringTable.Get(61783);
            source.Methods = extension;
            listOfSources.Add(source);

            source = new MaapingMethods();
            source.Connection = ((IntegrationExtensions.Requirements)ConstantTable.Get(11628)).ToString();
            extension = new string[ConstantTable.Get(11632)];
            extension[ConstantTable.Get(11636)] = StringTable.Get(61824);
            extension[ConstantTable.Get(11640)] = StringTable.Get(61863);
            extension[ConstantTable.Get(11644)] = StringTable.Get(61906);
            extension[ConstantTable.Get(11648)] = StringTable.Get(61949);
            source.Methods = extension;
            listOfSources.Add(source);

            // Array.IndexOf gives -1 when the key is absent, and the result is compared with the
            // looked-up constant to decide whether the key counts as an ignore-list hit.
            if (Array.IndexOf(ignoreSources, key) != ConstantTable.Get(11652))
                return UpsertConnection(NormalizeProviderName(key), errorMessage);
            // Matching uses exact string equality. If a key appears under more than one
            // connection, FirstOrDefault picks the group that was added earliest.
            if (listOfSources.Where(x => x.Methods.Contains(key)).Any())
                return ResolveMappingResult(listOfSources.Where(x => x.Methods.Contains(key)).Select(x => x.Connection).FirstOrDefault(), errorMessage);
            // A key found in neither table changes no file and yields null.
            return null;
        }

        /// <summary>
        /// Runs a load-modify-save cycle on the connection list of the error log. The name is
        /// normalized first, so raw provider names and their enum names end up in the same entry.
        /// Matching on Source is exact and case-sensitive; when several entries share a Source,
        /// FirstOrDefault and Find both pick the first one, so only that entry is ever updated.
        /// </summary>
        public static UpsertConnectionResult UpsertConnection(string connection, string errorMessage)
        {
            var error = LoadTelematryError();
            connection = NormalizeProviderName(connection);
            var logs = error.Connection.Where(x => x.Source == connection).Select(x => x).FirstOrDefault();

            // The stored errors are copied into a new list, so the entry still holds its old array
            // until the replacement on the write-back below.
            var list = logs != null
                ? new List<string>(logs.Error.ToList())
                : new List<string>();

            // The new message is appended after the existing ones, so the stored array keeps the
            // order in which messages arrived.
            list.Add(errorMessage);

            if (logs != null)
            {
                var log = error.Connection.Find(x => x.Source == connection);
                // Attemt is a per-entry repeat counter raised once per logged error, not a time
                // span. It is only reset by SendTeamAutomail or ArchiveErrorLogs.
                log.Attemt = log.Attemt + ConstantTable.Get(11656);
                error.Connection.Find(x => x.Source == connection).Error = list.ToArray();
            }
            else
            {
                // A first error for a source creates the entry with the starting counter set by
                // CreateErrorLog, and no increment follows.
                var errorLog = CreateErrorLog(connection, list);
                error.Connection.Add(errorLog);
            }

            // The whole file is rewritten before the result is built, so the counter read below
            // already includes this call.
            SaveTelematryError(error);

            var result = new UpsertConnectionResult();
            result.Success = ConstantTable.Get(11660) != 0;
            // The incoming message is handed back unchanged as the reason.
            result.DoNotAttemptReason = errorMessage;
            // The limit rests on the repeat counter in Attemt, not on how many messages are
            // stored. The inner comparison yields 1 or 0, and that flag is matched against a
            // constant to get the bool.
            result.IsContactSupportTeam = (error.Connection.Find(x => x.Source == connection).Attemt < ConstantTable.Get(11664) ? 1 : 0) == ConstantTable.Get(11668);
            return result;
        }

        #endregion

        #region Maaping

        /// <summary>
        /// Mirrors UpsertConnection on the mapping list of the error log, except that the
        /// connection name is not normalized. Names coming from GetMappedResult are already
        /// Requirements enum names.
        /// </summary>
        public static MaapingResult ResolveMappingResult(string connection, string errorMessage)
        {
            var error = LoadTelematryError();
            var logs = error.Mapping.Where(x => x.Source == connection).Select(x => x).FirstOrDefault();

            var list = logs != null
                ? new List<string>(logs.Error.ToList())
                : new List<string>();

            list.Add(errorMessage);

            if (logs != null)
            {
                var log = error.Mapping.Find(x => x.Source == connection);
                log.Attemt = log.Attemt + ConstantTable.Get(11672);
                error.Mapping.Find(x => x.Source == connection).Error = list.ToArray();
            }
            else
            {
                var errorLog = CreateErrorLog(connection, list);
                error.Mapping.Add(errorLog);
            }

            SaveTelematryError(error);

            var result = new MaapingResult();
            result.Success = ConstantTable.Get(11676) != 0;
            result.Error = errorMessage;
            // Uses its own threshold and comparison constants, separate from those of the
            // connection path.
            result.IsContactSupportTeam = (error.Mapping.Find(x => x.Source == connection).Attemt < ConstantTable.Get(11680) ? 1 : 0) == ConstantTable.Get(11684);
            return result;
        }

        #endregion

        #region SendMail

        /// <summary>
        /// Keeps a per-file error entry in the schedule list of the error log. Once an existing
        /// entry's counter is above the threshold, its stored items plus the new message are zipped
        /// into a temp file named after fileName and mailed as an alert, and the entry is reset.
        /// Otherwise the counter is raised and the message appended. A first error just creates the
        /// entry.
        /// </summary>
        public static void ArchiveErrorLogs(string fileName, string errorMessage)
        {
            var error = LoadTelematryError();
            var logs = error.Schedule.Where(x => x.Source == fileName).Select(x => x).FirstOrDefault();

            var list = logs != null
                ? new List<string>(logs.Error.ToList())
                : new List<string>();

            list.Add(errorMessage);

            if (logs != null)
            {
                if (logs.Attemt > ConstantTable.Get(11688))
                {
                    //Compresses the error log to a ZIP file type
                    var FilePath_ZipFile = Path.Combine(Path.GetTempPath(), fileName + StringTable.Get(61990));
                    // Any leftover archive at this path is removed before the archive is opened. A
                    // failed delete is swallowed, so ZipFile.Open is then the call that reports
                    // the problem.
                    DeleteFileIfExists(FilePath_ZipFile);
                    using (ZipArchive archive = ZipFile.Open(FilePath_ZipFile, (ZipArchiveMode)ConstantTable.Get(11692)))
                    {
                        foreach (var _fileName in list)
                            archive.CreateEntryFromFile(_fileName, Path.GetFileName(_fileName));
                    }
                    //Sends an alert mail
                    SendEmail(__errorLogAlertSubject, BuildArchivePath(fileName), FilePath_ZipFile, String.Empty);
                    error.Schedule.Find(x => x.Source == fileName).Attemt = ConstantTable.Get(11696);
                    // After a reset the new message is kept only inside the archive. The
                    // replacement array starts filled with nulls, and later appends go after those
                    // nulls.
                    error.Schedule.Find(x => x.Source == fileName).Error = new string[ConstantTable.Get(11700)];
                }
                else
                {
                    var log = error.Schedule.Find(x => x.Source == fileName);
                    log.Attemt = log.Attemt + ConstantTable.Get(11704);
                    error.Schedule.Find(x => x.Source == fileName).Error = list.ToArray();
                }
            }
            else
            {
                var errorLog = CreateErrorLog(fileName, list);
                error.Schedule.Add(errorLog);
            }
            SaveTelematryError(error);
        }

        /// <summary>
        /// Sends the message with the environment details appended and with no attachment argument;
        /// server is passed straight through to the mail sender.
        /// </summary>
        public static void SendMail(string subject, string message, string server)
        {
            SendEmail(subject, BuildLogPath(message), null, server);
        }

        /// <summary>
        /// Zips one file from the folder named in the app settings into a temp archive. The
        /// archive's name comes from the string table alone, so every call reuses and overwrites
        /// the same temp path.
        /// </summary>
        public static void CreateArchive(string fileName, string server)
        {
            string archivePath = Path.Combine(Path.GetTempPath(), StringTable.Get(61990));
            // ResolvePath dereferences its argument, so a missing app-settings key (a null value)
            // throws here, before anything is deleted or mailed.
            string filePath = Path.Combine(ResolvePath(ConfigurationManager.AppSettings[StringTable.Get(62007)]), fileName);
            DeleteFileIfExists(archivePath);
            using (ZipArchive archive = ZipFile.Open(archivePath, (ZipArchiveMode)ConstantTable.Get(11708)))
            {
                archive.CreateEntryFromFile(filePath, Path.GetFileName(filePath));
            }
            SendEmail(__archiveMailSubject, GetArchiveFileName(), archivePath, server);
        }

        /// <summary>
        /// Acts only when TelematryType matches one of two looked-up strings. Any other type just
        /// loads and re-saves the log unchanged. A cancel resets the entry without mailing. A
        /// non-cancel mails the stored messages once the counter passes the threshold, then resets.
        /// Any exception, whether from the lookup, the mail or the save, is swallowed and becomes
        /// the failure result.
        /// </summary>
        public static object SendTeamAutomail(AutomailTeam team)
        {
            try
            {
                var error = LoadTelematryError();
                if (team.TelematryType == StringTable.Get(62032))
                {
                    var log = error.Connection.Find(x => x.Source == team.Source);
                    // The entry for team.Source must already exist. A null log throws here,
                    // and the catch below turns that into the failure result with nothing saved.
                    if (log.Attemt > ConstantTable.Get(11712))
                    {
                        if (!team.IsCancel)
                        {
                            string body = BuildMailSubject(team.TelematryType, String.Join(StringTable.Get(62053), log.Error), team.Source);
                            SendEmail(__connectionAlertSubject, body, null, String.Empty);
                        }
                    }
                    // The operator && binds tighter than ||, so this reads IsCancel || (count >
                    // threshold && !IsCancel). For example, IsCancel = false with a count above
                    // both thresholds sends the mail above and then resets the entry.
                    if (team.IsCancel || log.Attemt > ConstantTable.Get(11716) && !team.IsCancel)
                    {
                        error.Connection.Find(x => x.Source == team.Source).Attemt = ConstantTable.Get(11720);
                        error.Connection.Find(x => x.Source == team.Source).Error = new string[ConstantTable.Get(11724)];
                    }
                }
                else if (team.TelematryType == StringTable.Get(62064))
                {
                    var log = error.Mapping.Find(x => x.Source == team.Source);
                    // The mapping branch follows the same rules as the connection branch. It needs
                    // an existing entry for team.Source or it ends in the catch.
                    if (log.Attemt > ConstantTable.Get(11728) && !team.IsCancel)
                    {
                        string body = BuildMailSubject(team.TelematryType, String.Join(StringTable.Get(62053), log.Error), team.Source);
                        SendEmail(__mappingAlertSubject, body, null, String.Empty);
                    }
                    if (team.IsCancel || log.Attemt > ConstantTable.Get(11732) && !team.IsCancel)
                    {
                        error.Mapping.Find(x => x.Source == team.Source).Attemt = ConstantTable.Get(11736);
                        error.Mapping.Find(x => x.Source == team.Source).Error = new string[ConstantTable.Get(11740)];
                    }
                }
                // The save runs only when nothing above has thrown. If the mail send fails, the
                // counter is not reset, and the alert can be sent again on a later call.
                SaveTelematryError(error);
                return new SuccessResult<bool>(ConstantTable.Get(11744) != 0);
            }
            catch
            {
                return new SuccessResult<bool>(ConstantTable.Get(11748) != 0);
            }
        }

        #endregion

        #region ErrorLog

        /// <summary>
        /// Creates the error-log file on first use, holding a serialized empty TelematryError, so
        /// the read that follows always has a file. Unreadable JSON makes JsonConvert throw to the
        /// caller, and only SendTeamAutomail catches it.
        /// </summary>
        public static TelematryError LoadTelematryError()
        {
            var error = new TelematryError();
            if (!File.Exists(__errorLogFilePath))
            {
                // File.CreateText then opens the same path again and overwrites it, so the empty
                // file made here exists only until the JSON is written.
                File.Create(__errorLogFilePath).Dispose();
                using (TextWriter sw = File.CreateText(__errorLogFilePath))
                {
                    string json = JsonConvert.SerializeObject(error);
                    sw.Write(json);
                }
            }
            return JsonConvert.DeserializeObject<TelematryError>(File.ReadAllText(__errorLogFilePath));
        }

        /// <summary>
        /// Replaces the entire file with the given object. The one-argument SerializeObject
        /// overload writes JSON without indentation.
        /// </summary>
        public static void SaveTelematryError(TelematryError errorLog)
        {
            var jsonString = JsonConvert.SerializeObject(errorLog);
            File.WriteAllText(__errorLogFilePath, jsonString);
        }

        /// <summary>
        /// The label becomes the entry's Source and the list becomes its Error array, copied by
        /// ToArray. The counter starts at a looked-up constant.
        /// </summary>
        public static Talnelia._360Sync.WindowsSync.Extension.ErrorLog CreateErrorLog(string label, List<string> path)
        {
            var errorLog = new Talnelia._360Sync.WindowsSync.Extension.ErrorLog();
            errorLog.Attemt = ConstantTable.Get(11752);
            errorLog.Source = label;
            errorLog.Error = path.ToArray();
            return errorLog;
        }

        #endregion

        #region Schedule Sync Status

        /// <summary>
        /// Returns null when the file does not exist, but a new empty status when the file's
        /// content deserializes to null. Callers must handle both cases. Parse errors are not
        /// caught here.
        /// </summary>
        public static ScheduleSyncStatus LoadScheduleStatus()
        {
            if (!File.Exists(__scheduleSyncStatusFilePath)) return null;

            var result = JsonConvert.DeserializeObject<ScheduleSyncStatus>(File.ReadAllText(__scheduleSyncStatusFilePath));
            if (result == null) result = new ScheduleSyncStatus();
            return result;
        }

        public static void SaveScheduleStatus(ScheduleSyncStatus schedeSyncStatus)
        {
            // The indentation mode is cast from a constant to Newtonsoft's Formatting enum.
            var jsonString = JsonConvert.SerializeObject(schedeSyncStatus, (Formatting)ConstantTable.Get(11892));
            File.WriteAllText(__scheduleSyncStatusFilePath, jsonString);
        }

        #endregion

        #region Verification Mail

        /// <summary>
        /// A missing file and an unreadable file both return
        /// ConnectionVerificationMailStatus.Empty, so callers cannot tell them apart. Content that
        /// deserializes to null yields a new instance instead of Empty. Failures are logged with
        /// the innermost exception's message and the stack trace.
        /// </summary>
        public static ConnectionVerificationMailStatus LoadMailStatus()
        {
            try
            {
                if (!File.Exists(__verificationMailFilePath)) return ConnectionVerificationMailStatus.Empty;

                var result = JsonConvert.DeserializeObject<ConnectionVerificationMailStatus>(File.ReadAllText(__verificationMailFilePath));
                if (result == null) result = new ConnectionVerificationMailStatus();
                return result;
            }
            catch (Exception ex)
            {
                Talnelia._360Sync.Platform.Program.LogMessage(StringTable.Get(62936) + ex.GetBaseException().Message + StringTable.Get(18526) + ex.StackTrace);
                return ConnectionVerificationMailStatus.Empty;
            }
        }

        /// <summary>
        /// Reports success or failure as a bool built from two constants instead of throwing, and
        /// logs the failure in the same format as LoadMailStatus.
        /// </summary>
        public static bool SaveMailStatus(ConnectionVerificationMailStatus schedeSyncStatus)
        {
            try
            {
                var jsonString = JsonConvert.SerializeObject(schedeSyncStatus, (Formatting)ConstantTable.Get(11896));
                File.WriteAllText(__verificationMailFilePath, jsonString);
                return ConstantTable.Get(11900) != 0;
            }
            catch (Exception ex)
            {
                Talnelia._360Sync.Platform.Program.LogMessage(StringTable.Get(63021) + ex.GetBaseException().Message + StringTable.Get(18526) + ex.StackTrace);
                return ConstantTable.Get(11904) != 0;
            }
        }

        #endregion

        #region File Operation

        /// <summary>
        /// Every delete error is swallowed, so the file may still exist after this returns.
        /// </summary>
        public static void DeleteFileIfExists(string itemfile)
        {
            if (File.Exists(itemfile))
            {
                try
                {
                    File.Delete(itemfile);
                }
                catch { }
            }
        }

        /// <summary>
        /// A path that starts with the looked-up prefix is returned unchanged. So is one that
        /// contains the looked-up separator character. Any other value is taken as relative to the
        /// application base directory. A null path throws at StartsWith.
        /// </summary>
        private static string ResolvePath(string path)
        {
            if (!path.StartsWith(StringTable.Get(62819)))
            {
                if (!path.Contains((char)ConstantTable.Get(11792)))
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }
            return path;
        }

        #endregion

        #region Helper

        /// <summary>
        /// Returns the caller's message followed by the looked-up separator and the environment
        /// block from BuildMailBody.
        /// </summary>
        public static string BuildLogPath(string message)
        {
            return message + StringTable.Get(62053) + BuildMailBody();
        }

        /// <summary>
        /// Returns mail body text, not a file name; CreateArchive sends it as the body of the
        /// archive mail.
        /// </summary>
        public static string GetArchiveFileName()
        {
            return StringTable.Get(62079) + StringTable.Get(62114) + BuildMailBody();
        }

        /// <summary>
        /// Despite the name, the result is used as the mail body by SendTeamAutomail. The real
        /// subject is passed separately. The text carries the category, the connection, the
        /// environment block and then the joined error messages.
        /// </summary>
        public static string BuildMailSubject(string category, string message, string connection)
        {
            return StringTable.Get(62079) + StringTable.Get(62211) + category + StringTable.Get(62288)
                + StringTable.Get(62301) + connection + StringTable.Get(62344)
                + BuildMailBody()
                + StringTable.Get(62355) + message + StringTable.Get(62053);
        }

        /// <summary>
        /// Builds the body for the error-log alert sent by ArchiveErrorLogs, naming the file the
        /// archive came from.
        /// </summary>
        public static string BuildArchivePath(string fileName)
        {
            return StringTable.Get(62079) + StringTable.Get(62420) + StringTable.Get(62531) + fileName + StringTable.Get(62344) + BuildMailBody();
        }

        /// <summary>
        /// Each mail-building helper calls this, so every alert rereads the settings and version
        /// files. A null result from SettingsReader becomes a default ApplicationSettings, but a
        /// global file whose content deserializes to null leaves settings null and throws at the
        /// UserDetails check.
        /// </summary>
        public static string BuildMailBody()
        {
            ApplicationSettings settings;
            if (!File.Exists(__globalSettingsFilePath))
                settings = SettingsReader.Read<ApplicationSettings>(__errorLogFilePath, ConstantTable.Get(11756) != 0, ConstantTable.Get(11760) != 0) ?? new ApplicationSettings();
            else
                settings = JsonConvert.DeserializeObject<ApplicationSettings>(File.ReadAllText(__globalSettingsFilePath));

            // FileVersionInfo.GetVersionInfo throws FileNotFoundException when the file is
            // missing, which makes the whole mail helper fail.
            string versionFile = ResolvePath(Path.Combine(EmailExtensionPath, StringTable.Get(62568)));
            string body = StringTable.Get(62591) + FileVersionInfo.GetVersionInfo(versionFile).FileVersion + StringTable.Get(62344);
            body = body + StringTable.Get(62624) + FileVersionInfo.GetVersionInfo(typeof(Talnelia._360Sync.Platform.Program).Assembly.Location).FileVersion + StringTable.Get(62344);

            // The pieces are joined with String.Concat, which treats unassigned (null) slots as
            // empty strings.
            string[] parts = new string[ConstantTable.Get(11764)];
            parts[ConstantTable.Get(11768)] = body;
            parts[ConstantTable.Get(11772)] = StringTable.Get(62663);
            parts[ConstantTable.Get(11776)] = Environment.MachineName;
            parts[ConstantTable.Get(11780)] = StringTable.Get(12706);
            parts[ConstantTable.Get(11784)] = Environment.UserName;
            parts[ConstantTable.Get(11788)] = StringTable.Get(62344);
            body = String.Concat(parts);

            // Without user details the label is followed by nothing; a null Username is likewise
            // concatenated as empty.
            string userText = settings.UserDetails == null ? String.Empty : settings.UserDetails.Username;
            body = body + StringTable.Get(62702) + userText;
            return body;
        }

        /// <summary>
        /// Maps known raw provider names to Connections enum names by exact, case-sensitive
        /// comparison. The first match wins, and null or unlisted names come back unchanged. It
        /// covers most ignore-list names from GetMappedResult plus two names that appear only here,
        /// but one ignore-list name is not listed and passes through as is.
        /// </summary>
        public static string NormalizeProviderName(string connection)
        {
            if (connection != null)
            {
                if (connection == StringTable.Get(58984)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11844)).ToString();
                if (connection == StringTable.Get(59037)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11848)).ToString();
                if (connection == StringTable.Get(59086)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11852)).ToString();
                if (connection == StringTable.Get(59133)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11856)).ToString();
                if (connection == StringTable.Get(59184)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11860)).ToString();
                if (connection == StringTable.Get(59325)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11864)).ToString();
                if (connection == StringTable.Get(59239)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11868)).ToString();
                if (connection == StringTable.Get(59282)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11872)).ToString();
                if (connection == StringTable.Get(59378)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11876)).ToString();
                if (connection == StringTable.Get(62873)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11880)).ToString();
                if (connection == StringTable.Get(62824)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11884)).ToString();
                if (connection == StringTable.Get(59536)) return ((IntegrationExtensions.Connections)ConstantTable.Get(11888)).ToString();
            }
            return connection;
        }

        /// <summary>
        /// A new settings object is created from the factory for each mail. The prepared body
        /// travels as the only template parameter, with the parameter code and template name taken
        /// from the string table. Exceptions from sending reach the caller, except in
        /// SendTeamAutomail, which catches them.
        /// </summary>
        public static void SendEmail(string subject, string preparedBody, string attachmentPath = null, string server = null)
        {
            IEmailSettings emailSettings = EmailSettingsFactory.Create();
            string sender = __fromAddress;
            string subject_email = subject;
            string template = StringTable.Get(62735);
            List<SendEmailByAPIRequest.Parameter> messageBody = new List<SendEmailByAPIRequest.Parameter>();
            SendEmailByAPIRequest.Parameter bodyParam = new SendEmailByAPIRequest.Parameter();
            bodyParam.ParameterCode = StringTable.Get(62794);
            bodyParam.ParameterValue = preparedBody;
            messageBody.Add(bodyParam);
            emailSettings.SendEmail(sender, subject_email, template, messageBody, server);
        }

        #endregion
    }
}
