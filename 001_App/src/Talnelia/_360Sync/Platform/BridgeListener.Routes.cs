using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App;
using WelvaVia.Logging;

namespace Talnelia._360Sync.Platform
{
    public partial class BridgeListener
    {
        private static readonly Logger logger = Program.AppLogger;

        /// <summary>
        /// Hands the text back, so the user interface can check the bridge answers.
        /// </summary>
        private object test(string message)
        {
            return message;
        }

        private object log(string message)
        {
            logger.Info(message);
            return new { };
        }

        private object GetAppSettingsData(object request)
        {
            return applicationSettings;
        }

        private object GetAccounts(LoginCredentials credentials)
        {
            return applicationSettings.UserDetails;
        }

        private object GetLocalConfigObj(object request)
        {
            return applicationSettings.GetConnection<IConnectionSettings>().ToList();
        }

        private object InitializeConnection(object request)
        {
            applicationSettings = ApplicationSettings.Load();
            return new SuccessResult<bool>(true);
        }

        private object HandleSessionRequest(object request)
        {
            return new { Program.ExecutionId };
        }

        private object HandlePathRequest(string path)
        {
            return new SuccessResult<bool>(Directory.Exists(path));
        }

        /// <summary>
        /// Deletes the log files of each configuration: the files in the Logs folder whose names
        /// start with its id.
        /// </summary>
        private object DeleteProjectLogs(List<DeleteProjectLogsRequest> requests)
        {
            string logsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            foreach (DeleteProjectLogsRequest request in requests)
            {
                foreach (string logFile in Directory.GetFiles(logsFolder, request.ConfigurationId + "*"))
                {
                    File.Delete(logFile);
                }
            }
            return new SuccessResult<bool>(true);
        }

        private object SaveEmailSettings(EmailSettings settings)
        {
            EmailUserSettings.Default.SendEmailOnSuccess = settings.SendOnSuccess;
            EmailUserSettings.Default.SendEmailOnError = settings.SendOnError;
            EmailUserSettings.Default.SendDailySummaryEmail = settings.SendDailySummary;
            EmailUserSettings.Default.IncludeLogsInEmail = settings.IncludeLogs;
            EmailUserSettings.Default.Save();
            return new SuccessResult<bool>(true);
        }

        /// <summary>
        /// Creates the comma-separated projects on the destination connection.
        /// </summary>
        private object CreateMultipleProjects(MultipleProjectsInput input)
        {
            List<string> projectNames = input.ProjectNames.Split(',').Select(name => name.Trim()).ToList();
            return CreateProjects(FindConnectionSettings(input.DestinationConnectorId), input, projectNames, null);
        }

        /// <summary>
        /// Starts the program when asked to.
        /// </summary>
        private object HandleLaunchRequest(bool request)
        {
            if (request)
            {
                SyncTaskScheduler.LaunchProcess(typeof(Program).Assembly.Location, string.Empty);
            }
            return new { result = request };
        }
    }

    internal static class StopwatchExtensions
    {
        /// <summary>
        /// Starts timing a logged interval.
        /// </summary>
        internal static void StartLogStopwatch(this System.Diagnostics.Stopwatch stopwatch)
        {
            stopwatch.Start();
        }
    }
}
