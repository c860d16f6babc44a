using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Xunit;

namespace Sync.Tests.Core
{
    /// <summary>
    /// The program's own forms, opened on the display Xvfb provides.
    /// </summary>
    public class FormsTests
    {
        [Fact]
        public void TaskEditorFormOpensWithEveryDayOfANewTask()
        {
            string root = Path.Combine(Path.GetTempPath(), "core-editor-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("TaskSchedulerRoot", root);
            try
            {
                using (var form = new TaskEditorForm("360Sync_cfg1", "Talnelia\\360Sync", new CommandAction { Path = "Sync.exe" }))
                {
                    form.Show();
                    Assert.EndsWith(": 360Sync_cfg1", form.Text);
                    Assert.Equal(7, form.SelectedDays.Count());
                    Assert.True(form.RunAsCurrentUser);
                    form.Close();
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TaskSchedulerRoot", null);
                Directory.Delete(root, true);
            }
        }
    }
}
