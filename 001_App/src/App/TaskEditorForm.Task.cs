using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;

namespace App
{
    internal sealed partial class TaskEditorForm
    {
        /// <summary>
        /// Opens the editor of one task of the group folder, which is created when missing; the
        /// controls show the task's first weekly schedule and its user, or defaults for a new task.
        /// </summary>
        public TaskEditorForm(string taskName, string taskGroupPath, CommandAction command)
        {
            this.InitializeComponent();
            this.taskName = taskName;
            this.taskGroupPath = taskGroupPath;
            this.TaskCommandToExecute = command;
            this.UserChangedValueFeedbackColor = Color.Tomato;
            this.taskFolder = new TaskService().RootFolder.CreateFolder(taskGroupPath, null, false);
            this.Text += ": " + taskName;

            Task task = this.FindTask(taskName);
            WeeklyTrigger trigger = task?.Definition.Triggers.OfType<WeeklyTrigger>().FirstOrDefault() ?? new WeeklyTrigger(DaysOfTheWeek.AllDays);
            foreach (DaysOfTheWeek day in Enum.GetValues(typeof(DaysOfTheWeek)).Cast<DaysOfTheWeek>().Where(day => day != DaysOfTheWeek.AllDays))
            {
                this.checkedListBoxDays.Items.Add(day.ToString(), (trigger.DaysOfWeek & day) == day);
            }
            this.StartDate = trigger.StartBoundary;
            this.IsRepeatEnabled = trigger.Repetition.Interval > TimeSpan.Zero;
            if (this.IsRepeatEnabled)
            {
                this.RepeatInterval = (decimal)trigger.Repetition.Interval.TotalMinutes;
                this.RepeatDuration = (decimal)trigger.Repetition.Duration.TotalMinutes;
            }
            this.UserName = task?.Definition.Principal.LogonType == TaskLogonType.Password ? task.Definition.Principal.UserId : "";
        }
    }

    /// <summary>
    /// The program a scheduled task runs.
    /// </summary>
    internal sealed class CommandAction
    {
        public string Path { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
    }

    /// <summary>
    /// Tracks whether the user changed an input control of a form since it was read or last reset.
    /// </summary>
    internal sealed class ChangeTracker
    {
        internal ChangeTracker(Form form)
        {
            this.Track(form.Controls);
        }

        internal event EventHandler DirtyTrackerMainSaveButtonUpdated;

        internal event EventHandler DirtyTrackerValuesReset;

        /// <summary>
        /// True once a tracked control changed; false again after ResetDirtyState.
        /// </summary>
        internal bool DataReadSuccessfully { get; private set; }

        internal void ResetDirtyState()
        {
            this.DataReadSuccessfully = false;
            this.DirtyTrackerValuesReset?.Invoke(this, EventArgs.Empty);
        }

        private void Track(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                switch (control)
                {
                    case TextBox textBox: textBox.TextChanged += this.MarkDirty; break;
                    case CheckBox checkBox: checkBox.CheckedChanged += this.MarkDirty; break;
                    case RadioButton radioButton: radioButton.CheckedChanged += this.MarkDirty; break;
                    case NumericUpDown numericUpDown: numericUpDown.ValueChanged += this.MarkDirty; break;
                    case DateTimePicker dateTimePicker: dateTimePicker.ValueChanged += this.MarkDirty; break;
                    case CheckedListBox checkedListBox: checkedListBox.ItemCheck += (sender, e) => this.MarkDirty(sender, e); break;
                }
                this.Track(control.Controls);
            }
        }

        private void MarkDirty(object sender, EventArgs e)
        {
            this.DataReadSuccessfully = true;
            this.DirtyTrackerMainSaveButtonUpdated?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Message boxes with an OK button.
    /// </summary>
    internal static class MessageBoxHelper
    {
        internal static void ShowInfoMessage(string text, string caption) => MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);

        internal static void ShowErrorMessage(string text, string caption) => MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
}
