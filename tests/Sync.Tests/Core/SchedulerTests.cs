using System;
using System.IO;
using Talnelia._360Sync.Platform;
using Xunit;

namespace Sync.Tests.Core
{
    /// <summary>
    /// Schedules kept on the Task Scheduler stand-in, in a folder of its own per test.
    /// </summary>
    public class SchedulerTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "core-tasks-" + Guid.NewGuid().ToString("N"));

        public SchedulerTests()
        {
            Environment.SetEnvironmentVariable("TaskSchedulerRoot", root);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TaskSchedulerRoot", null);
            Directory.Delete(root, true);
        }

        private static object Result(object reply) => reply.GetType().GetProperty("Result").GetValue(reply);

        private static void Schedule(string configurationId, string startTime) =>
            SyncTaskScheduler.UpdateSchedule(new SyncTaskScheduler.UpdateScheduleRequest
            {
                ConfigurationId = configurationId,
                ProjectName = "Tower A",
                ScheduleInfo = new SyncTaskScheduleInfo { StartTime = startTime, RepeatMinutes = 60, RepeatDurationMinutes = 600 },
            });

        [Fact]
        public void ScheduleIsCreatedAndReadBack()
        {
            Schedule("cfg1", "2024-05-01T09:30:00");

            var info = (SyncTaskScheduleInfo)Result(SyncTaskScheduler.GetSchedule(new SyncTaskScheduler.GetScheduleRequest { ConfigurationId = "cfg1" }));

            Assert.Equal("2024-05-01T09:30:00", info.StartTime);
            Assert.Equal(60, info.RepeatMinutes);
            Assert.Equal(600, info.RepeatDurationMinutes);
            Assert.True(info.Enabled);
            Assert.False(info.RunAsUser);
            Assert.Null(Result(SyncTaskScheduler.GetSchedule(new SyncTaskScheduler.GetScheduleRequest { ConfigurationId = "other" })));
        }

        [Fact]
        public void SlotTakenByAnotherConfigurationIsRefusedAndTheNextFreeOneRecommended()
        {
            Schedule("cfg1", "2024-05-01T09:30:00");
            Schedule("cfg2", "2024-05-01T10:00:00");
            var request = new SyncTaskScheduler.ScheduledSlotAvailabilityRequest { ConfigurationId = "cfg3", StartTime = "2024-05-02T09:30:00" };

            Assert.False((bool)Result(SyncTaskScheduler.IsSlotAvailable(request)));
            Assert.Equal(new DateTime(2024, 5, 2, 10, 30, 0), (DateTime)Result(SyncTaskScheduler.RecommendBestTime(request)));
            // A configuration's own task does not block its slot.
            request.ConfigurationId = "cfg1";
            Assert.True((bool)Result(SyncTaskScheduler.IsSlotAvailable(request)));
        }
    }
}
