using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelvaVia.TaskScheduler;
using Xunit;

namespace WelvaVia.Tests
{
    /// <summary>
    /// The task editor form, opened under Xvfb, on the Task Scheduler stand-in kept in a temporary folder.
    /// </summary>
    [Collection("Dialogs")]
    public class TaskJobEditorTests : IDisposable
    {
        const string Group = "Talnelia\\360Sync";
        readonly string root = Path.Combine(Path.GetTempPath(), "tasks-" + Guid.NewGuid().ToString("N"));
        readonly List<string> notices = new List<string>();

        public TaskJobEditorTests()
        {
            Environment.SetEnvironmentVariable("TaskSchedulerRoot", root);
            Dialogs.NoticeOverride = (message, title) => notices.Add(message);
            Dialogs.ErrorOverride = (message, title) => notices.Add("Error: " + message);
        }

        public void Dispose() => Directory.Delete(root, true);

        static void Save(TaskJobEditor editor, Action<TaskJobEditor> change)
        {
            editor.Show();
            change(editor);
            ((ToolStripButton)typeof(TaskJobEditor).GetField("SaveToolStripButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor)).PerformClick();
            editor.Close();
        }

        [Fact]
        public void Saves_a_new_task_and_reads_its_command_back()
        {
            var command = new TaskCommand { Executable = "/usr/bin/sync", Parameters = "/configurationid 7", WorkingDirectory = "/tmp" };
            Save(new TaskJobEditor("360Sync_7", Group, command, throwErrors: true), editor =>
            {
                editor.TaskEnabled = true;
                editor.TaskDaysToRun = new[] { DayOfWeek.Friday, DayOfWeek.Monday };
            });

            Assert.Equal(new[] { "Task was successfully created/updated." }, notices);
            using (var reopened = new TaskJobEditor("360Sync_7", Group, throwErrors: true))
            {
                var read = reopened.TaskCommandToExecute;
                Assert.Equal((command.Executable, command.Parameters, command.WorkingDirectory), (read.Executable, read.Parameters, read.WorkingDirectory));
                Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Friday }, reopened.TaskDaysToRun.ToArray());
                Assert.True(reopened.TaskEnabled);
            }
        }

        [Fact]
        public void Saving_with_the_schedule_off_deletes_the_task()
        {
            Save(new TaskJobEditor("360Sync_8", Group, new TaskCommand { Executable = "sync" }, throwErrors: true), editor => editor.TaskEnabled = true);
            Save(new TaskJobEditor("360Sync_8", Group, throwErrors: true), editor => editor.TaskEnabled = false);

            Assert.Equal("Task was successfully deleted.", notices.Last());
            Assert.Empty(TaskJobEditor.GetAllTaskNames(Group));
        }
    }
}
