using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;

namespace Talnelia._360Sync.Platform
{
    public partial class SyncTaskScheduler
    {
        /// <summary>
        /// Creates or replaces the configuration's task in the 360Sync folder: it runs the program
        /// with the configuration's switches from the start time every day, repeated as the
        /// schedule says. A configuration without a task gets "360Sync_{id}".
        /// </summary>
        public static object UpdateSchedule(UpdateScheduleRequest request)
        {
            var taskFolder = GetTaskRootFolder();
            var schedule = request.ScheduleInfo;
            var definition = taskFolder.TaskService.NewTask();
            var program = typeof(Program).Assembly.Location;
            definition.Actions.Add(program, $" /autocomplete /configurationid {request.ConfigurationId}"
                + (request.ProjectKind ?? (request.IsPublishModel ? " /ispublish yes" : " /ispublish no")) + " /ismanualrun no", Path.GetDirectoryName(program));
            var trigger = definition.Triggers.Add(new WeeklyTrigger(DaysOfTheWeek.AllDays) { StartBoundary = DateTime.Parse(schedule.StartTime) });
            trigger.Repetition.Interval = TimeSpan.FromMinutes(schedule.RepeatMinutes ?? 0);
            trigger.Repetition.Duration = TimeSpan.FromMinutes(schedule.RepeatDurationMinutes ?? 0);
            definition.Settings.Enabled = request.EnableTask;
            definition.Settings.MultipleInstances = TaskInstancesPolicy.IgnoreNew;

            var taskPath = GetMatchingTaskPath(request.ConfigurationId, taskFolder) ?? GetNewTaskName(request.ConfigurationId);
            taskFolder.RegisterTaskDefinition(taskPath.Substring(taskPath.LastIndexOf('\\') + 1), definition, TaskCreation.CreateOrUpdate,
                schedule.RunAsUser ? schedule.UserName : null, schedule.RunAsUser ? schedule.Password : null,
                schedule.RunAsUser ? TaskLogonType.Password : TaskLogonType.InteractiveToken);
            return new { };
        }

        /// <summary>
        /// True when no other configuration's task starts at the requested time of day.
        /// </summary>
        public static object IsSlotAvailable(ScheduledSlotAvailabilityRequest request)
        {
            var startTime = DateTime.Parse(request.StartTime);
            return new { Result = !GetTakenSlots(request.ConfigurationId, startTime.Date).Contains(startTime) };
        }

        /// <summary>
        /// The first free half-hour slot from the requested time on, within the next day.
        /// </summary>
        public static object RecommendBestTime(ScheduledSlotAvailabilityRequest request)
        {
            var startTime = DateTime.Parse(request.StartTime);
            return new { Result = GetNextRunTime(startTime, startTime.AddDays(1), GetTakenSlots(request.ConfigurationId, startTime.Date), TimeSpan.FromMinutes(30)) };
        }

        /// <summary>
        /// Start times, on the given day, of the tasks of every other configuration.
        /// </summary>
        private static List<DateTime> GetTakenSlots(string configurationId, DateTime day)
        {
            var taskFolder = GetTaskRootFolder();
            var ownTaskPath = GetMatchingTaskPath(configurationId, taskFolder);
            return taskFolder.Tasks.Where(task => task.Path != ownTaskPath)
                .SelectMany(task => task.Definition.Triggers)
                .Select(trigger => day + trigger.StartBoundary.TimeOfDay).ToList();
        }

        /// <summary>
        /// The schedule of the configuration's task, or null when it has none. With a table of the
        /// folder's tasks the lookup ignores case, as MatchingTaskPath does.
        /// </summary>
        private static SyncTaskScheduleInfo GetScheduleImplementation(string configurationId, IDictionary<string, Task> tasks = null, bool useTable = false)
        {
            var taskFolder = useTable ? null : GetTaskRootFolder();
            var taskPath = useTable ? MatchingTaskPath(configurationId, tasks) : GetMatchingTaskPath(configurationId, taskFolder);
            if (taskPath == null)
                return null;

            var task = useTable ? tasks[taskPath] : taskFolder.Tasks.First(t => t.Path == taskPath);
            var trigger = task.Definition.Triggers.FirstOrDefault();
            var principal = task.Definition.Principal;
            return new SyncTaskScheduleInfo
            {
                StartTime = trigger?.StartBoundary.ToString("s"),
                RepeatMinutes = trigger == null ? (int?)null : (int)trigger.Repetition.Interval.TotalMinutes,
                RepeatDurationMinutes = trigger == null ? (int?)null : (int)trigger.Repetition.Duration.TotalMinutes,
                RunAsUser = principal.LogonType == TaskLogonType.Password,
                UserName = principal.UserId,
                Enabled = task.Enabled,
            };
        }

        /// <summary>
        /// An enabled task is missed when the Task Scheduler's log holds no run of it in the last
        /// 24 hours; none counts while the last alert is less than 24 hours old.
        /// </summary>
        private static bool IsMissedSchedule(Task task, long? lastAlertTimestamp)
        {
            var since = DateTimeOffset.UtcNow.AddHours(-24);
            if (!task.Enabled || lastAlertTimestamp > since.ToUnixTimeMilliseconds())
                return false;

            var query = new EventLogQuery(SchedulerServicePath, PathType.LogName,
                $"*[System[TimeCreated[@SystemTime>='{since.UtcDateTime:yyyy-MM-ddTHH:mm:ss.fffZ}']]] and *[EventData[Data[@Name='TaskName']='{task.Path}']]");
            using (var reader = new EventLogReader(query))
            {
                return reader.ReadEvent() == null;
            }
        }
    }
}
