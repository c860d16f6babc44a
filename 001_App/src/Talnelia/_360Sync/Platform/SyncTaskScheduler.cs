/*
 * Manages Windows Task Scheduler tasks for sync configurations, all kept in one scheduler folder
 * that is created on first use. It also builds desktop shortcuts that start the program with
 * command-line switches, checks Windows credentials through LogonUser, counts missed schedules to
 * send one alert email and record when it went out, and reads or switches the Task Scheduler
 * operational event log. Task lookups try the "360Sync_" prefixed name first and then fall back to
 * any path ending in the bare configuration id. Each public method takes one of the nested request
 * classes and returns an anonymous object.
 */
using App;
using Talnelia._360Sync.WindowsSync.Extension;
using IWshRuntimeLibrary;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Claims;
using System.Security.Principal;
using System.Text.RegularExpressions;

namespace Talnelia._360Sync.Platform
{
    public partial class SyncTaskScheduler
    {
        public class UpdateScheduleRequest
        {
            public string ConfigurationId { get; set; }
            public string ProjectName { get; set; }
            public SyncTaskScheduleInfo ScheduleInfo { get; set; }
            public bool IsPublishModel { get; set; }
            public string ProjectKind { get; set; }
            /// <summary>
            /// Defaults to true when the caller does not set it.
            /// </summary>
            public bool EnableTask { get; set; } = true;
        }

        public class GetScheduleRequest
        {
            public string ConfigurationId { get; set; }
        }

        public class GetSchedulesRequest
        {
            public List<string> ConfigurationIds { get; set; }
        }

        public class CreateShortcutRequest
        {
            public string ConfigurationId { get; set; }
            public bool IsPublishModel { get; set; }
            public string ProjectKind { get; set; }
            public string ShortcutName { get; set; }
        }

        public class ScheduledSlotAvailabilityRequest
        {
            public string StartTime { get; set; }
            public string ConfigurationId { get; set; }
        }

        public class ValidateCredentialsRequest
        {
            public string UserName { get; set; }
            public string Password { get; set; }
        }

        /// <summary>
        /// GetEventLogStatus and BuildLaunchResult write this same log name out literally rather
        /// than reading this constant.
        /// </summary>
        private const string SchedulerServicePath = "Microsoft-Windows-TaskScheduler/Operational";
        /// <summary>
        /// The backslash makes this a nested path, a 360Sync folder inside a Talnelia folder under
        /// the scheduler root.
        /// </summary>
        private static string FolderName = "Talnelia\\360Sync";

        /// <summary>
        /// Logon type and provider values passed to LogonUser by ValidateTaskSchedulerCredentials.
        /// </summary>
        private const int LOGON32_LOGON_NETWORK_CLEARTEXT = 8;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        private static string GetTaskName(string configurationId) => $"{configurationId}";
        private static string GetNewTaskName(string configurationId) => $"360Sync_{configurationId}";
        /// <summary>
        /// Strips everything but ASCII letters and digits from the project name, so id "abc" with
        /// project "My Project-2" gives "abc_MyProject2".
        /// </summary>
        private static string GetTaskFullName(string configurationId, string projectName) => string.Concat(configurationId, "_", RemoveSpecialCharacters(projectName));
        private static string RemoveSpecialCharacters(string value) => new Regex("[^a-zA-Z0-9]").Replace(value, "");

        /// <summary>
        /// Opens a new TaskService on every call. With exceptionOnExists false, CreateFolder
        /// returns the existing folder instead of failing, so the folder exists after any lookup.
        /// </summary>
        private static TaskFolder GetTaskRootFolder()
        {
            var taskService = new TaskService();
            var taskFolder = taskService.RootFolder.CreateFolder(FolderName, null, exceptionOnExists: false);

            return taskFolder;
        }

        /// <summary>
        /// Returns the prefixed name when a task path equals it exactly. Otherwise it returns the
        /// first path ending in the bare id, or null. The fallback is a plain suffix test, so id
        /// "abc" also matches a path ending in "xabc".
        /// </summary>
        private static string GetMatchingTaskPath(string configurationId, TaskFolder taskFolder = null)
        {
            taskFolder = taskFolder ?? GetTaskRootFolder();
            var tasks = taskFolder.Tasks;
            var matchTaskName = GetNewTaskName(configurationId);
            if (tasks.Any(task => task.Path == matchTaskName))
            {
                return matchTaskName;
            }
            var taskName = GetTaskName(configurationId);
            var matchingTask = tasks.FirstOrDefault(task => task.Path.EndsWith(taskName));
            if (matchingTask != null)
                return matchingTask.Path;
            return null;
        }

        /// <summary>
        /// Same two-step match as GetMatchingTaskPath, but it works on a dictionary built once by
        /// the caller, and the suffix test ignores case. When several keys end with the id, the one
        /// the enumeration reaches first wins.
        /// </summary>
        private static string MatchingTaskPath(string configurationId, IDictionary<string, Task> matchingTasks)
        {
            string fullTaskName = GetNewTaskName(configurationId);
            if (matchingTasks.ContainsKey(fullTaskName))
            {
                return fullTaskName;
            }

            string taskName = GetTaskName(configurationId);

            foreach (var kvPair in matchingTasks)
            {
                var task = kvPair;
                if (task.Key.EndsWith(taskName, StringComparison.CurrentCultureIgnoreCase))
                    return task.Key;
            }
            return null;
        }

        /// <summary>
        /// Uses the path of an existing task when one matches. Otherwise it returns the id_project
        /// name for a new task.
        /// </summary>
        private static string GetFullTaskPath(string configurationId, string projectName)
        {
            return GetMatchingTaskPath(configurationId)
                ?? GetTaskFullName(configurationId, projectName);
        }

        public static object CreateShortcut(CreateShortcutRequest request)
        {
            var shell = new WshShell();
            var shortcutLocation = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var target = typeof(Program).Assembly.Location;

            const string autoComplete = " /autocomplete";
            var configId = $" /configurationid {request.ConfigurationId}";
            // A non-null ProjectKind is used verbatim as the whole switch text in place of
            // /ispublish, so it has to carry its own leading space and switch.
            var isPublish = request.ProjectKind
                    ?? (request.IsPublishModel
                        ? " /ispublish yes"
                        : " /ispublish no");
            var isAutomatic = $" /ismanualrun no";
            // For ProjectKind null, IsPublishModel true and id X, this gives " /autocomplete
            // /configurationid X /ispublish yes /ismanualrun no".
            var shortcutArgs = autoComplete
                               + configId
                               + isPublish
                               + isAutomatic;
            // Normalises the desktop path to end in exactly one separator. The prefix check then
            // cannot accept a sibling folder such as "Desktop2".
            var baseFolder = Path.GetFullPath(string.IsNullOrEmpty(shortcutLocation) ? "." : shortcutLocation)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var shortcutPath = Path.GetFullPath(Path.Combine(baseFolder, $"{request.ShortcutName}"));
            // A ShortcutName with ".." segments or a rooted path resolves outside the desktop and
            // is rejected here.
            if (!shortcutPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                throw new Exception("Invalid request");
            // Nothing is written to disk until Save is called.
            var shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);
            shortcut.TargetPath = target;
            shortcut.Arguments = shortcutArgs;
            shortcut.WorkingDirectory = Path.GetDirectoryName(shortcut.TargetPath);
            shortcut.Save();

            return new { };
        }

        public static object GetSchedule(GetScheduleRequest request)
        {
            return new
            {
                Result = GetScheduleImplementation(request.ConfigurationId),
            };
        }

        public static object ValidateTaskSchedulerCredentials(ValidateCredentialsRequest request)
        {
            if (request == null || string.IsNullOrEmpty(request.UserName) || request.Password == null)
                throw new Exception("Invalid request");

            string computerDomain = Environment.MachineName;
            string userName = request.UserName;

            if (userName.Contains("\\"))
            {
                string[] domainandUser = userName.Split('\\');
                computerDomain = domainandUser[0];
                userName = domainandUser[1];
            }
            else if (userName.Contains("@"))
            {
                computerDomain = null;
            }

            IntPtr userHandle = IntPtr.Zero;

            try
            {
                bool userCredentialsisValid = NativeMethods.LogonUser(userName, computerDomain, request.Password, LOGON32_LOGON_NETWORK_CLEARTEXT, LOGON32_PROVIDER_DEFAULT, out userHandle);

                if (!userCredentialsisValid)
                {
                    // The Win32 error code is read straight after the failed call and put into the
                    // exception message.
                    int error = Marshal.GetLastWin32Error();
                    throw new Exception(string.Format("Credentials Provided are not valid. Error code = {0}", error));
                }

                return new { };
            }
            finally
            {
                // Runs on both success and failure, so a handle from a successful logon is always
                // released; the CloseHandle result is ignored.
                if (userHandle != IntPtr.Zero)
                {
                    bool returnValue = NativeMethods.CloseHandle(userHandle);
                }
            }
        }

        public static object GetSchedules(GetSchedulesRequest request)
        {
            var taskFolder = GetTaskRootFolder();
            // Enumerates the folder once into a case-insensitive path dictionary that every id
            // reuses, instead of querying the scheduler once per id.
            var taskScheduleInfoTable = taskFolder.Tasks.ToDictionary(x => x.Path, StringComparer.OrdinalIgnoreCase);

            return new
            {
                Result = request.ConfigurationIds.Select(cId => new
                {
                    ConfigurationId = cId,
                    TaskSchedule = GetScheduleImplementation(cId, taskScheduleInfoTable,true),
                }).ToList(),
            };
        }

        public static bool SendEmailForFailedSchedulesAsync(ApplicationSettings appSettings)
        {
            long missed24hourTasks = 0;
            var taskFolder = GetTaskRootFolder();
            var schedulesCount = SyncService.LoadScheduleStatus();
            // Holds the last alert time in Unix milliseconds, or null when no status has been
            // saved. It is handed to IsMissedSchedule for each task.
            long? totalSchedulesCount = schedulesCount == null ? (long?)null : schedulesCount.LastMailSentAt;
            foreach (var task in taskFolder.Tasks)
            {
                if (IsMissedSchedule(task, totalSchedulesCount))
                {
                    missed24hourTasks = missed24hourTasks + 1;
                }
            }

            if (missed24hourTasks > 0)
            {
                // The time is taken before sending, and it is stored only when SendMailAsync
                // reports success. A failed send therefore leaves the previous timestamp in place.
                var timePoint = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds();
                var result = SendMailAsync(missed24hourTasks, appSettings);

                if (result)
                    UpdateLastEmailAlerttimestamp(appSettings, timePoint);

                return result;
            }

            return false;
        }

        /// <summary>
        /// Reloads the status and starts a new one when none exists. Only LastMailSentAt is changed
        /// before saving.
        /// </summary>
        private static void UpdateLastEmailAlerttimestamp(ApplicationSettings appSettings, long timestamp)
        {
            var schedulesCount = SyncService.LoadScheduleStatus();
            if (schedulesCount == null)
            {
                schedulesCount = new ScheduleSyncStatus();
            }

            schedulesCount.LastMailSentAt = timestamp;

            SyncService.SaveScheduleStatus(schedulesCount);
        }

        /// <summary>
        /// Runs synchronously and returns the send result. Any exception becomes false, so the
        /// caller never records an alert time for a failed send.
        /// </summary>
        private static bool SendMailAsync(long schedulesCount, ApplicationSettings appSettings)
        {
            try
            {
                IEmailSettings emailSettings = new EmailSettings();
                var organization = appSettings.GetOrganization();

                var emailSubject = string.Format("Status report: Missed 24 hour schedules");
                var emailBody = "Missed 24 hour schedules in 360Sync.";
                var textParas = new List<EmailSettings.SendEmailByAPIRequest.Parameter>();
                var parameter = new EmailSettings.SendEmailByAPIRequest.Parameter();
                // The missed count travels as text under the "missed_sync" parameter code.
                parameter.ParameterCode = "missed_sync";
                parameter.ParameterValue = schedulesCount.ToString();
                textParas.Add(parameter);

                return emailSettings.SendEmail(organization, emailSubject, emailBody, textParas, null);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// GetManifestResourceStream returns null for an unknown name, and the StreamReader
        /// constructor then throws ArgumentNullException.
        /// </summary>
        private static string ReadEmbeddedResource(string resourceName)
        {
            using (var reader = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            using (var streamReader = new StreamReader(reader))
            {
                return streamReader.ReadToEnd();
            }
        }

        /// <summary>
        /// Steps from start in increments of interval and returns the first slot before end that is not in takenSlots.
        /// With start = 9:00, interval = 30 minutes and takenSlots = {9:00}, the result is 9:30. Returns
        /// DateTime.MaxValue when every slot is taken. interval must be positive, or the loop never
        /// advances.
        /// </summary>
        private static DateTime GetNextRunTime(DateTime start, DateTime end, List<DateTime> takenSlots, TimeSpan interval)
        {
            for (DateTime slot = start; slot < end; slot = slot.Add(interval))
            {
                // DateTime.Equals compares ticks only, so a taken time blocks a slot only if it
                // lands on it exactly. A taken 9:10 leaves both 9:00 and 9:30 free.
                if (!takenSlots.Any(taken => taken.Equals(slot)))
                    return slot;
            }

            return DateTime.MaxValue;
        }

        /// <summary>
        /// Compares each claim value of the current Windows identity with the string form of the
        /// built-in Administrators SID.
        /// </summary>
        internal static bool HasRequiredSidClaim()
        {
            var claims = new WindowsPrincipal(WindowsIdentity.GetCurrent()).Claims;
            string adminGroupName = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null).Value;
            return claims.Any(c => c.Value.Equals(adminGroupName));
        }

        /// <summary>
        /// The request argument is ignored. The admin check is returned as "success" and the log's
        /// enabled state as "isSuccess"; any exception, including a missing log, reaches the
        /// caller.
        /// </summary>
        internal static object GetEventLogStatus(object request)
        {
            bool checkUserAdmin = false;
            bool isSuccess = false;
            try
            {
                checkUserAdmin = HasRequiredSidClaim();

                isSuccess = new EventLogConfiguration("Microsoft-Windows-TaskScheduler/Operational").IsEnabled;
            }
            catch (EventLogNotFoundException)
            {
                throw;
            }

            return new
            {
                success = checkUserAdmin,
                isSuccess = isSuccess,
            };
        }

        internal static object BuildLaunchResult(bool request)
        {
            // The bool is formatted as "True" or "False", so the switch reads "/e:True" or
            // "/e:False".
            LaunchProcess("wevtutil.exe", string.Format("set-log \"{0}\" /e:{1}",
                "Microsoft-Windows-TaskScheduler/Operational",
                request));

            // Echoes the requested value, not the outcome of wevtutil, since the process is not
            // waited on.
            return new
            {
                result = request,
            };
        }

        internal static void LaunchProcess(string fileName, string arguments)
        {
            Process process = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = fileName;
            startInfo.Arguments = arguments;
            // Shell execute is required for the "runas" verb, which asks Windows for elevation. A
            // declined prompt surfaces as the rethrown Win32Exception.
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas";
            process.StartInfo = startInfo;
            System.Diagnostics.Process runProcess = process;
            try
            {
                runProcess.Start();
                // Close frees the process handle without waiting, so the exit code is never seen.
                runProcess.Close();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                throw;
            }
        }
    }
}
