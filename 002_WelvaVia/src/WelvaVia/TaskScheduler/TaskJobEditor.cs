/*
 * Edits one named task in a group folder under the Windows Task Scheduler root through a small
 * form. The constructor connects to the service, creates the group folder if needed, finds the
 * task by name and fills the controls from its first exec action, first weekly trigger and logon
 * principal. The Load handler attaches a dirty tracker. Save either deletes the task or rebuilds
 * and registers it through TaskSave, which reads the controls back through the Task* properties.
 * TaskAction is rewritten before each step so that error messages can name the step that failed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using DaysOfTheWeek = Microsoft.Win32.TaskScheduler.DaysOfTheWeek;
using Task = Microsoft.Win32.TaskScheduler.Task;

namespace WelvaVia.TaskScheduler
{
    internal class TaskJobEditor : Form
    {
        /// <summary>
        /// The group folder that every lookup, delete and register goes through; it stays null when
        /// the constructor fails before the folder is created.
        /// </summary>
        readonly TaskFolder TaskFolder;
        /// <summary>
        /// Created in the Load handler, so the Save click handler relies on the form having been
        /// loaded first.
        /// </summary>
        FormDirtyTracker DirtyTracker { get; set; }
        /// <summary>
        /// Back color the Save button takes while the form holds unsaved changes.
        /// </summary>
        public Color UserChangedValueFeedbackColor { get; set; }
        public string TaskName { get; }
        public string TaskSchedulerGroup { get; }
        /// <summary>
        /// Description of the step in progress, overwritten before each service call and appended
        /// to error text.
        /// </summary>
        public string TaskAction { get; private set; }

        /// <summary>
        /// Form controls must exist before the loading code writes to them, so InitializeComponent
        /// runs first. Any failure is caught at the end: the dialog is shown only when
        /// showInitializeError is set, and the exception is rethrown only when throwErrors is set.
        /// </summary>
        public TaskJobEditor(string taskName, string taskSchedulerGroup, TaskCommand command = null, bool showInitializeError = true, bool throwErrors = false)
        {
            InitializeComponent();
            TaskName               = taskName;
            TaskSchedulerGroup     = taskSchedulerGroup;
            TaskCommandToExecute   = command;
            UserChangedValueFeedbackColor = Color.Tomato;
            TaskFolder = null;

            try
            {
                TaskAction = "Connecting to Task Scheduler service";

                // Get a reference to the root task folder: *\Task Scheduler Library
                var taskService = new TaskService();

                //Get a reference to the group folder: *\Task Scheduler Library\<group>
                TaskAction = "Creating group folder";
                // With exceptionOnExists false, an existing folder is returned rather than raising
                // an error.
                TaskFolder = taskService.RootFolder.CreateFolder(TaskSchedulerGroup, exceptionOnExists: false);

                // Update title
                Text += ": " + TaskName;

                // Update about
                AboutTextBox.Text = string.Format(AboutTextBox.Text, TaskSchedulerGroup);

                // Update user name text on run as logged in
                RunAsLoggedInUserRadioButton.Text = string.Format(RunAsLoggedInUserRadioButton.Text, Environment.UserDomainName + @"\" + Environment.UserName);

                // Load Task
                var task = GetTask(TaskName);
                // The lookup above leaves its own "Locating" text in TaskAction, so this label is
                // only set once the lookup has finished.
                TaskAction = "Loading task data: " + TaskName;

                // A command passed by the caller wins. Otherwise the first stored action is
                // reused, but only when it is an exec action.
                if (TaskCommandToExecute == null)
                {
                    if (task?.Definition.Actions.FirstOrDefault() is ExecAction exec)
                    {
                        TaskCommandToExecute = new TaskCommand
                        {
                            Executable = exec.Path,
                            Parameters = exec.Arguments,
                            WorkingDirectory = exec.WorkingDirectory,
                        };
                    }
                }

                // Load schedule
                RunOnScheduleCheckBox.Checked = task != null;

                // Sunday is sorted under the AllDays key (127), which is above Saturday (64), so
                // the list reads Monday through Saturday and ends with Sunday.
                var daysOfWeek     = Enums.GetEntries<DaysOfTheWeek>()
                    .Where(x       => x != DaysOfTheWeek.AllDays)
                    .OrderBy( x    => x == DaysOfTheWeek.Sunday ? DaysOfTheWeek.AllDays : x);
                // Default trigger with no days set, so a new task shows every day unchecked.
                var weeklyTrigger  = new WeeklyTrigger();

                if ( RunOnScheduleCheckBox.Checked)
                {
                    // The cast of a null FirstOrDefault result stays null, so the ?? fallback
                    // still applies when the task has no weekly trigger.
                    weeklyTrigger = (WeeklyTrigger)task.Definition.Triggers
                        .Where(x => x.TriggerType == TaskTriggerType.Weekly)
                        .FirstOrDefault()
                                    ?? new WeeklyTrigger();
                }

                // Load list of week days with checks
                foreach (var day in daysOfWeek)
                {
                    // A day is checked when its flag bit is set. Example: DaysOfWeek 34 (Monday 2
                    // + Friday 32) gives 34 & 2 = 2, so Monday is checked and Tuesday is not.
                    DaysCheckedListBox.Items.Add(day.ToString(), (weeklyTrigger.DaysOfWeek & day) == day);
                }

                // Only the time part shows, because the picker is in time format.
                StartTimeDateTimePicker.Value = weeklyTrigger.StartBoundary ;

                // A zero repetition interval means no repeat. In that case the up-downs keep their
                // designer defaults of 120 and 480.
                RepeatCheckBox.Checked = weeklyTrigger.Repetition.Interval.TotalMinutes != 0;
                if (RepeatCheckBox.Checked)
                {
                    // The up-downs accept 15 to 1440 minutes. A stored value outside that range
                    // raises an exception, which the catch below reports.
                    RepeatEveryNumericUpDown.Value = (decimal)weeklyTrigger.Repetition.Interval.TotalMinutes;
                    TotalMinutesNumericUpDown.Value = (decimal)weeklyTrigger.Repetition.Duration.TotalMinutes;
                }

                // Load user
                if (task == null || task.Definition.Principal.LogonType == TaskLogonType.InteractiveToken)
                {
                    // A new task, or one stored with an interactive token, maps to the logged-in
                    // user option.
                    RunAsLoggedInUserRadioButton.Checked = true;
                }
                else
                {
                    RunAsSpecifiedUserRadioButton.Checked = true;
                    // The password is not loaded, so saving a task that runs as a specified user
                    // requires typing it again.
                    RunAsUserTextBox.Text = task.Definition.Principal.UserId;
                }
            }
            catch (System.Exception ex)
            {
                // TaskAction holds the last step reached, which tells the user where loading
                // stopped.
                if (showInitializeError) Dialogs.Error(ex.Message + "\nAction: " + TaskAction, "Administrator Rights Required");
                if (throwErrors) throw;
            }
        }
        private void TaskJobEditor_Load(object sender, EventArgs e)
        {
            DirtyTracker              =  new FormDirtyTracker(this);
            DirtyTracker.OnControlDirty += DirtyChanged;
            DirtyTracker.OnClean        += DirtyChanged;
        }
        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            // Without changes the click does nothing, not even a re-register.
            if (!DirtyTracker.IsDirty) return;

            // Unchecking the schedule removes the task from the folder instead of disabling it.
            if (!RunOnScheduleCheckBox.Checked)
            {
                try
                {
                    TaskDelete();
                }
                catch (Exception ex)
                {
                    Dialogs.Error(ex.Message, "Error");
                    // Returning before Reset leaves the form dirty, so the Save button keeps its
                    // highlight after a failure.
                    return;
                }

                Dialogs.Notice("Task was successfully deleted.", "Notice");
            }
            else
            {
                try
                {
                    TaskSave();
                }
                catch (Exception ex)
                {
                    Dialogs.Error(ex.Message, "Error");
                    return;
                }

                Dialogs.Notice("Task was successfully created/updated.", "Notice");
            }

            // Reached only after a successful delete or save, which clears the highlight through
            // the OnClean event.
            DirtyTracker.Reset();
        }
        private void OpenTaskSchedulerToolStripButton_Click(object sender, EventArgs e)
        {

            // Recorded only for consistency with other steps, since nothing reads it here.
            TaskAction = OpenTaskSchedulerToolStripButton.Text;

            // https://ss64.com/nt/taskschd.html
            System.Diagnostics.Process.Start("taskschd.msc");
        }
        private void RunOnScheduleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the group box greys out all schedule inputs together.
            ScheduleGroupBox.Enabled = RunOnScheduleCheckBox.Checked;
        }
        private void RepeatCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Repeat values stay stored while the group box is disabled, but TaskSave writes zero
            // when repeat is off.
            RepeatGroupBox.Enabled = RepeatCheckBox.Checked;
        }
        public void TaskDelete()
        {
            TaskAction = "Deleting task: " + TaskName;
            // With false as the second argument, deleting a task that does not exist raises no
            // error.
            TaskFolder.DeleteTask(TaskName, false);
        }
        /// <summary>
        /// The checks run before anything touches the service, so a missing command or incomplete
        /// credentials fail without side effects.
        /// </summary>
        public void TaskSave()
        {
            if(TaskCommandToExecute == null)
                throw new Exception("No command information is provided.");


            if (!TaskRunAsLoggedInUser)
            {
                if(string.IsNullOrEmpty(TaskRunAsSpecifiedUser) || string.IsNullOrEmpty(TaskRunAsSpecifiedUserPassword))
                    throw new Exception($"When {RunAsSpecifiedUserRadioButton.Text} is selected, a value for {RunAsUserLabel.Text} and {RunAsPasswordLabel.Text} must be provided.");
            }

            var task = GetTask(TaskName);

            const string taskAction = "Building task > ";
            TaskAction = taskAction;
            var taskDefinition  = TaskFolder.TaskService.NewTask();

            // An existing definition is reused so that settings this form does not edit are kept;
            // only actions, triggers, a few settings and the principal are replaced.
            if (task != null) taskDefinition = task.Definition;



            TaskAction = taskAction + "Command";
            // Cleared first so that the task ends up with exactly one exec action.
            taskDefinition.Actions.Clear();

            taskDefinition.Actions.Add(
                TaskCommandToExecute.Executable,
                TaskCommandToExecute.Parameters,
                TaskCommandToExecute.WorkingDirectory);

            TaskAction = taskAction + "Trigger";
            var weeklyTrigger     = new WeeklyTrigger();

            // Each day has its own bit, so summing the checked names equals OR-ing them. Example:
            // Monday (2) + Wednesday (8) gives 10.
            weeklyTrigger.DaysOfWeek = (DaysOfTheWeek)DaysCheckedListBox
                .CheckedItems
                .Cast<string>()
                .Sum(x=> Enums.GetValue<DaysOfTheWeek,short>(x));

            // The picker's date and time go through the current culture's short date and short
            // time strings and are parsed back, so seconds are dropped when the short time pattern
            // has none.
            weeklyTrigger.StartBoundary = DateTime.Parse(TaskStartTime.Date.ToShortDateString() + " " + TaskStartTime.ToShortTimeString());
            // Minutes are converted to a TimeSpan. Example: every 120 for a total of 480 repeats
            // every two hours across eight hours. With repeat off, both values are zero.
            weeklyTrigger.Repetition.Interval = new TimeSpan(0, TaskRepeatEnabled ? Convert.ToInt32(TaskRepeatEvery) : 0, 0);
            weeklyTrigger.Repetition.Duration = new TimeSpan(0, TaskRepeatEnabled ? Convert.ToInt32(TaskRepeatForTotalOf) : 0, 0);

            taskDefinition.Triggers.Clear();
            // With no day checked, the task is saved with no trigger at all rather than with an
            // empty weekly trigger.
            if((short)(weeklyTrigger.DaysOfWeek) > 0) taskDefinition.Triggers.Add(weeklyTrigger);

            TaskAction = taskAction + "Settings";
            taskDefinition.Settings.AllowDemandStart      = true;
            taskDefinition.Settings.StartWhenAvailable    = true;
            // Queue makes a start that arrives while a run is still going wait for that run to
            // end.
            taskDefinition.Settings.MultipleInstances     = TaskInstancesPolicy.Queue;
            taskDefinition.Settings.Enabled               = TaskEnabled;

            // Null user and password with an interactive token run the task in the caller's
            // session. The Password branch below passes the typed credentials.
            var logonType                 = TaskLogonType.InteractiveToken;
            string userId                 = null;
            string userPassword           = null;

            if (!TaskRunAsLoggedInUser)
            {
                logonType = TaskLogonType.Password;
                userId = TaskRunAsSpecifiedUser;
                userPassword = TaskRunAsSpecifiedUserPassword;
            }

            TaskAction = "Registering task: " + TaskName;

            try
            {
                task = TaskFolder.RegisterTaskDefinition(TaskName, taskDefinition, TaskCreation.CreateOrUpdate, userId, userPassword, logonType);
            }
            catch (Exception exception)
            {
                // The wrapped message adds a hint about permissions and passwords to the service's
                // own text.
                throw new InvalidOperationException(exception.Message +
                    $"{Environment.NewLine}{Environment.NewLine}Verify the current user has permission to create this task and that any provided password is correct.");
            }
            // Enables the returned registered task object, separately from the definition's
            // Settings.Enabled above.
            task.Enabled = true;
        }
        public TaskCommand TaskCommandToExecute { get; set; }
        /// <summary>
        /// Same checkbox that decides in the Save handler between delete and save.
        /// </summary>
        public bool TaskEnabled
        {
            get => RunOnScheduleCheckBox.Checked;
            set => RunOnScheduleCheckBox.Checked = value;
        }
        public DateTime TaskStartTime
        {
            get => StartTimeDateTimePicker.Value;
            set => StartTimeDateTimePicker.Value = value;
        }
        /// <summary>
        /// The checked names are parsed as System.DayOfWeek. This works because the list items are
        /// the day names the constructor added.
        /// </summary>
        public IEnumerable<DayOfWeek> TaskDaysToRun
        {
            get
            {
                foreach (string day in DaysCheckedListBox.CheckedItems)
                {
                    yield return (DayOfWeek)Enum.Parse(typeof(DayOfWeek), day);
                }
            }
            set
            {
                for (var i = 0; i < DaysCheckedListBox.Items.Count; i++)
                {
                    // Items are matched by name, so a day is checked exactly when its name appears
                    // in the given sequence, and every other day is unchecked.
                    DaysCheckedListBox.SetItemChecked(i, value.Select(x=>x.ToString()).Contains((string) DaysCheckedListBox.Items[i]));
                }
            }
        }
        public bool TaskRepeatEnabled
        {
            get => RepeatCheckBox.Checked;
            set => RepeatCheckBox.Checked = value;
        }
        public decimal TaskRepeatEvery
        {
            get => RepeatEveryNumericUpDown.Value;
            set => RepeatEveryNumericUpDown.Value = value;
        }
        public decimal TaskRepeatForTotalOf
        {
            get => TotalMinutesNumericUpDown.Value;
            set => TotalMinutesNumericUpDown.Value = value;
        }
        public bool TaskRunAsLoggedInUser
        {
            get => RunAsLoggedInUserRadioButton.Checked;
            set
            {
                // Setting either radio button clears the other, since both sit in the same panel.
                if (value) RunAsLoggedInUserRadioButton.Checked = true;
                else RunAsSpecifiedUserRadioButton.Checked = true;
            }
        }
        public string TaskRunAsSpecifiedUser
        {
            get => RunAsUserTextBox.Text;
            set
            {
                // A null or empty user switches to the logged-in option and clears the password.
                // Any other value selects the specified user option.
                TaskRunAsLoggedInUser = string.IsNullOrEmpty(value);
                RunAsUserTextBox.Text = value ?? "";
                if (string.IsNullOrEmpty(value)) TaskRunAsSpecifiedUserPassword = "";

            }
        }
        public string TaskRunAsSpecifiedUserPassword
        {
            // The getter is private, so outside code can set the password but not read it back.
            private get => RunAsPasswordTextBox.Text;
            set => RunAsPasswordTextBox.Text = value;
        }

        Task GetTask(string jobTaskName)
        {
            TaskAction = "Locating task: " + jobTaskName;
            // Returns null when no task matches, which callers treat as "task does not exist yet".
            return TaskFolder.AllTasks.FirstOrDefault(task => WelvaVia.Text.EqualsText(task.Name, jobTaskName));
        }
        private void DirtyChanged(object sender, EventArgs e)
        {
            // A fresh ToolStripButton supplies the default back color, restoring the normal look
            // once the tracker reports clean.
            SaveToolStripButton.BackColor = DirtyTracker.IsDirty ? UserChangedValueFeedbackColor : new ToolStripButton().BackColor;
        }
        /// <summary>
        /// Static, so it can list the group's tasks without building the form. It returns an empty
        /// array when the group folder does not exist.
        /// </summary>
        public static string[] GetAllTaskNames(string taskSchedulerGroup, bool throwExceptions = true)
        {
            try
            {
                // Get a reference to the root task folder: *\Task Scheduler Library
                var taskService = new Microsoft.Win32.TaskScheduler.TaskService();

                // Existence is checked first so that a missing folder yields the empty result
                // instead of a failed lookup.
                if (taskService.RootFolder.SubFolders.Exists(taskSchedulerGroup))
                {
                    return taskService.RootFolder.SubFolders[taskSchedulerGroup].AllTasks.Select(x => x.Name).ToArray();
                }
            }
            catch (Exception) when (!throwExceptions)
            {
                // ignored
            }

            return Array.Empty<string>();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripContainer MainToolStripContainer;
        private System.Windows.Forms.GroupBox ScheduleGroupBox;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton SaveToolStripButton;
        private System.Windows.Forms.TableLayoutPanel TaskTableLayoutPanel;
        private System.Windows.Forms.GroupBox DaysGroupBox;
        private System.Windows.Forms.CheckedListBox DaysCheckedListBox;
        private System.Windows.Forms.Panel TaskPanel;
        private System.Windows.Forms.CheckBox RunOnScheduleCheckBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton OpenTaskSchedulerToolStripButton;
        private System.Windows.Forms.TextBox AboutTextBox;
        private System.Windows.Forms.Panel RunAsPanel;
        private System.Windows.Forms.RadioButton RunAsSpecifiedUserRadioButton;
        private System.Windows.Forms.RadioButton RunAsLoggedInUserRadioButton;
        private System.Windows.Forms.GroupBox RunAsUserGroupBox;
        private System.Windows.Forms.TextBox RunAsPasswordTextBox;
        private System.Windows.Forms.Label RunAsPasswordLabel;
        private System.Windows.Forms.TextBox RunAsUserTextBox;
        private System.Windows.Forms.Label RunAsUserLabel;
        private System.Windows.Forms.Panel SchedulePanel;
        private System.Windows.Forms.CheckBox RepeatCheckBox;
        private System.Windows.Forms.GroupBox RepeatGroupBox;
        private System.Windows.Forms.NumericUpDown TotalMinutesNumericUpDown;
        private System.Windows.Forms.NumericUpDown RepeatEveryNumericUpDown;
        private System.Windows.Forms.Label TotalMinutesLabel;
        private System.Windows.Forms.Label RepeatEveryLabel;
        private System.Windows.Forms.DateTimePicker StartTimeDateTimePicker;
        private System.Windows.Forms.Label StartTimeLabel;

        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only when called from Dispose rather than
            // the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Both repeat up-downs are limited to 15 through 1440 minutes, with
        /// defaults of 120 and 480, and the schedule and repeat checkboxes start checked. The
        /// logged-in option's {0} is later filled with the domain and user name, and the about text
        /// is formatted with the group name.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskJobEditor));
            this.MainToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.RunOnScheduleCheckBox = new System.Windows.Forms.CheckBox();
            this.ScheduleGroupBox = new System.Windows.Forms.GroupBox();
            this.TaskTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.DaysGroupBox = new System.Windows.Forms.GroupBox();
            this.DaysCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.TaskPanel = new System.Windows.Forms.Panel();
            this.SchedulePanel = new System.Windows.Forms.Panel();
            this.RepeatCheckBox = new System.Windows.Forms.CheckBox();
            this.RepeatGroupBox = new System.Windows.Forms.GroupBox();
            this.TotalMinutesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.RepeatEveryNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.TotalMinutesLabel = new System.Windows.Forms.Label();
            this.RepeatEveryLabel = new System.Windows.Forms.Label();
            this.StartTimeDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.StartTimeLabel = new System.Windows.Forms.Label();
            this.RunAsPanel = new System.Windows.Forms.Panel();
            this.RunAsSpecifiedUserRadioButton = new System.Windows.Forms.RadioButton();
            this.RunAsLoggedInUserRadioButton = new System.Windows.Forms.RadioButton();
            this.RunAsUserGroupBox = new System.Windows.Forms.GroupBox();
            this.RunAsPasswordTextBox = new System.Windows.Forms.TextBox();
            this.RunAsPasswordLabel = new System.Windows.Forms.Label();
            this.RunAsUserTextBox = new System.Windows.Forms.TextBox();
            this.RunAsUserLabel = new System.Windows.Forms.Label();
            this.AboutTextBox = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.SaveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.OpenTaskSchedulerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.MainToolStripContainer.ContentPanel.SuspendLayout();
            this.MainToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.MainToolStripContainer.SuspendLayout();
            this.ScheduleGroupBox.SuspendLayout();
            this.TaskTableLayoutPanel.SuspendLayout();
            this.DaysGroupBox.SuspendLayout();
            this.TaskPanel.SuspendLayout();
            this.SchedulePanel.SuspendLayout();
            this.RepeatGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TotalMinutesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepeatEveryNumericUpDown)).BeginInit();
            this.RunAsPanel.SuspendLayout();
            this.RunAsUserGroupBox.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainToolStripContainer
            // 
            this.MainToolStripContainer.ContentPanel.Controls.Add(this.RunOnScheduleCheckBox);
            this.MainToolStripContainer.ContentPanel.Controls.Add(this.ScheduleGroupBox);
            this.MainToolStripContainer.ContentPanel.Padding = new System.Windows.Forms.Padding(8);
            this.MainToolStripContainer.ContentPanel.Size = new System.Drawing.Size(449, 407);
            this.MainToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.MainToolStripContainer.Name = "MainToolStripContainer";
            this.MainToolStripContainer.Size = new System.Drawing.Size(449, 432);
            this.MainToolStripContainer.TabIndex = 0;
            this.MainToolStripContainer.Text = "MainToolStripContainer";
            this.MainToolStripContainer.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // RunOnScheduleCheckBox
            // 
            this.RunOnScheduleCheckBox.AutoSize = true;
            this.RunOnScheduleCheckBox.Checked = true;
            this.RunOnScheduleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RunOnScheduleCheckBox.Location = new System.Drawing.Point(21, 4);
            this.RunOnScheduleCheckBox.Name = "RunOnScheduleCheckBox";
            this.RunOnScheduleCheckBox.Size = new System.Drawing.Size(118, 17);
            this.RunOnScheduleCheckBox.TabIndex = 5;
            this.RunOnScheduleCheckBox.Text = "Run on a Schedule";
            this.RunOnScheduleCheckBox.UseVisualStyleBackColor = true;
            this.RunOnScheduleCheckBox.CheckedChanged += new System.EventHandler(this.RunOnScheduleCheckBox_CheckedChanged);
            // 
            // ScheduleGroupBox
            // 
            this.ScheduleGroupBox.Controls.Add(this.TaskTableLayoutPanel);
            this.ScheduleGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScheduleGroupBox.Location = new System.Drawing.Point(8, 8);
            this.ScheduleGroupBox.Name = "ScheduleGroupBox";
            this.ScheduleGroupBox.Padding = new System.Windows.Forms.Padding(6);
            this.ScheduleGroupBox.Size = new System.Drawing.Size(433, 391);
            this.ScheduleGroupBox.TabIndex = 2;
            this.ScheduleGroupBox.TabStop = false;
            // 
            // TaskTableLayoutPanel
            // 
            this.TaskTableLayoutPanel.ColumnCount = 1;
            this.TaskTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TaskTableLayoutPanel.Controls.Add(this.DaysGroupBox, 0, 0);
            this.TaskTableLayoutPanel.Controls.Add(this.TaskPanel, 0, 1);
            this.TaskTableLayoutPanel.Controls.Add(this.AboutTextBox, 0, 2);
            this.TaskTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TaskTableLayoutPanel.Location = new System.Drawing.Point(6, 19);
            this.TaskTableLayoutPanel.Name = "TaskTableLayoutPanel";
            this.TaskTableLayoutPanel.RowCount = 3;
            this.TaskTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.TaskTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.TaskTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TaskTableLayoutPanel.Size = new System.Drawing.Size(421, 366);
            this.TaskTableLayoutPanel.TabIndex = 1;
            // 
            // DaysGroupBox
            // 
            this.DaysGroupBox.Controls.Add(this.DaysCheckedListBox);
            this.DaysGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DaysGroupBox.Location = new System.Drawing.Point(3, 3);
            this.DaysGroupBox.Name = "DaysGroupBox";
            this.DaysGroupBox.Size = new System.Drawing.Size(415, 104);
            this.DaysGroupBox.TabIndex = 0;
            this.DaysGroupBox.TabStop = false;
            this.DaysGroupBox.Text = "Days to Run";
            // 
            // DaysCheckedListBox
            // 
            this.DaysCheckedListBox.CheckOnClick = true;
            this.DaysCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DaysCheckedListBox.FormattingEnabled = true;
            this.DaysCheckedListBox.Location = new System.Drawing.Point(3, 16);
            this.DaysCheckedListBox.MultiColumn = true;
            this.DaysCheckedListBox.Name = "DaysCheckedListBox";
            this.DaysCheckedListBox.Size = new System.Drawing.Size(409, 85);
            this.DaysCheckedListBox.TabIndex = 0;
            // 
            // TaskPanel
            // 
            this.TaskPanel.Controls.Add(this.SchedulePanel);
            this.TaskPanel.Controls.Add(this.RunAsPanel);
            this.TaskPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TaskPanel.Location = new System.Drawing.Point(3, 113);
            this.TaskPanel.Name = "TaskPanel";
            this.TaskPanel.Size = new System.Drawing.Size(415, 144);
            this.TaskPanel.TabIndex = 1;
            // 
            // SchedulePanel
            // 
            this.SchedulePanel.Controls.Add(this.RepeatCheckBox);
            this.SchedulePanel.Controls.Add(this.RepeatGroupBox);
            this.SchedulePanel.Controls.Add(this.StartTimeDateTimePicker);
            this.SchedulePanel.Controls.Add(this.StartTimeLabel);
            this.SchedulePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.SchedulePanel.Location = new System.Drawing.Point(0, 0);
            this.SchedulePanel.Name = "SchedulePanel";
            this.SchedulePanel.Size = new System.Drawing.Size(214, 144);
            this.SchedulePanel.TabIndex = 5;
            // 
            // RepeatCheckBox
            // 
            this.RepeatCheckBox.AutoSize = true;
            this.RepeatCheckBox.Checked = true;
            this.RepeatCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RepeatCheckBox.Location = new System.Drawing.Point(15, 44);
            this.RepeatCheckBox.Name = "RepeatCheckBox";
            this.RepeatCheckBox.Size = new System.Drawing.Size(131, 17);
            this.RepeatCheckBox.TabIndex = 7;
            this.RepeatCheckBox.Text = "Repeat during the day";
            this.RepeatCheckBox.UseVisualStyleBackColor = true;
            this.RepeatCheckBox.CheckedChanged += new System.EventHandler(this.RepeatCheckBox_CheckedChanged);
            // 
            // RepeatGroupBox
            // 
            this.RepeatGroupBox.Controls.Add(this.TotalMinutesNumericUpDown);
            this.RepeatGroupBox.Controls.Add(this.RepeatEveryNumericUpDown);
            this.RepeatGroupBox.Controls.Add(this.TotalMinutesLabel);
            this.RepeatGroupBox.Controls.Add(this.RepeatEveryLabel);
            this.RepeatGroupBox.Location = new System.Drawing.Point(6, 46);
            this.RepeatGroupBox.Name = "RepeatGroupBox";
            this.RepeatGroupBox.Size = new System.Drawing.Size(201, 85);
            this.RepeatGroupBox.TabIndex = 6;
            this.RepeatGroupBox.TabStop = false;
            // 
            // TotalMinutesNumericUpDown
            // 
            this.TotalMinutesNumericUpDown.Location = new System.Drawing.Point(131, 53);
            this.TotalMinutesNumericUpDown.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.TotalMinutesNumericUpDown.Minimum = new decimal(new int[] { 15, 0, 0, 0 });
            this.TotalMinutesNumericUpDown.Name = "TotalMinutesNumericUpDown";
            this.TotalMinutesNumericUpDown.Size = new System.Drawing.Size(56, 20);
            this.TotalMinutesNumericUpDown.TabIndex = 3;
            this.TotalMinutesNumericUpDown.Value = new decimal(new int[] { 480, 0, 0, 0 });
            // 
            // RepeatEveryNumericUpDown
            // 
            this.RepeatEveryNumericUpDown.Location = new System.Drawing.Point(131, 25);
            this.RepeatEveryNumericUpDown.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.RepeatEveryNumericUpDown.Minimum = new decimal(new int[] { 15, 0, 0, 0 });
            this.RepeatEveryNumericUpDown.Name = "RepeatEveryNumericUpDown";
            this.RepeatEveryNumericUpDown.Size = new System.Drawing.Size(56, 20);
            this.RepeatEveryNumericUpDown.TabIndex = 2;
            this.RepeatEveryNumericUpDown.Value = new decimal(new int[] { 120, 0, 0, 0 });
            // 
            // TotalMinutesLabel
            // 
            this.TotalMinutesLabel.AutoSize = true;
            this.TotalMinutesLabel.Location = new System.Drawing.Point(6, 55);
            this.TotalMinutesLabel.Name = "TotalMinutesLabel";
            this.TotalMinutesLabel.Size = new System.Drawing.Size(114, 13);
            this.TotalMinutesLabel.TabIndex = 1;
            this.TotalMinutesLabel.Text = "For a total of (minutes):";
            // 
            // RepeatEveryLabel
            // 
            this.RepeatEveryLabel.AutoSize = true;
            this.RepeatEveryLabel.Location = new System.Drawing.Point(6, 27);
            this.RepeatEveryLabel.Name = "RepeatEveryLabel";
            this.RepeatEveryLabel.Size = new System.Drawing.Size(119, 13);
            this.RepeatEveryLabel.TabIndex = 0;
            this.RepeatEveryLabel.Text = "Repeat every (minutes):";
            // 
            // StartTimeDateTimePicker
            // 
            this.StartTimeDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.StartTimeDateTimePicker.Location = new System.Drawing.Point(73, 13);
            this.StartTimeDateTimePicker.Name = "StartTimeDateTimePicker";
            this.StartTimeDateTimePicker.ShowUpDown = true;
            this.StartTimeDateTimePicker.Size = new System.Drawing.Size(113, 20);
            this.StartTimeDateTimePicker.TabIndex = 5;
            // 
            // StartTimeLabel
            // 
            this.StartTimeLabel.AutoSize = true;
            this.StartTimeLabel.Location = new System.Drawing.Point(12, 16);
            this.StartTimeLabel.Name = "StartTimeLabel";
            this.StartTimeLabel.Size = new System.Drawing.Size(55, 13);
            this.StartTimeLabel.TabIndex = 4;
            this.StartTimeLabel.Text = "Start Time";
            // 
            // RunAsPanel
            // 
            this.RunAsPanel.Controls.Add(this.RunAsSpecifiedUserRadioButton);
            this.RunAsPanel.Controls.Add(this.RunAsLoggedInUserRadioButton);
            this.RunAsPanel.Controls.Add(this.RunAsUserGroupBox);
            this.RunAsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.RunAsPanel.Location = new System.Drawing.Point(220, 0);
            this.RunAsPanel.Name = "RunAsPanel";
            this.RunAsPanel.Size = new System.Drawing.Size(195, 144);
            this.RunAsPanel.TabIndex = 4;
            // 
            // RunAsSpecifiedUserRadioButton
            // 
            this.RunAsSpecifiedUserRadioButton.AutoSize = true;
            this.RunAsSpecifiedUserRadioButton.Location = new System.Drawing.Point(9, 40);
            this.RunAsSpecifiedUserRadioButton.Name = "RunAsSpecifiedUserRadioButton";
            this.RunAsSpecifiedUserRadioButton.Size = new System.Drawing.Size(127, 17);
            this.RunAsSpecifiedUserRadioButton.TabIndex = 2;
            this.RunAsSpecifiedUserRadioButton.TabStop = true;
            this.RunAsSpecifiedUserRadioButton.Text = "Run as specified user";
            this.RunAsSpecifiedUserRadioButton.UseVisualStyleBackColor = true;
            // 
            // RunAsLoggedInUserRadioButton
            // 
            this.RunAsLoggedInUserRadioButton.Location = new System.Drawing.Point(9, 5);
            this.RunAsLoggedInUserRadioButton.Name = "RunAsLoggedInUserRadioButton";
            this.RunAsLoggedInUserRadioButton.Size = new System.Drawing.Size(164, 34);
            this.RunAsLoggedInUserRadioButton.TabIndex = 1;
            this.RunAsLoggedInUserRadioButton.TabStop = true;
            this.RunAsLoggedInUserRadioButton.Text = "Run only when {0} is logged in";
            this.RunAsLoggedInUserRadioButton.UseVisualStyleBackColor = true;
            // 
            // RunAsUserGroupBox
            // 
            this.RunAsUserGroupBox.Controls.Add(this.RunAsPasswordTextBox);
            this.RunAsUserGroupBox.Controls.Add(this.RunAsPasswordLabel);
            this.RunAsUserGroupBox.Controls.Add(this.RunAsUserTextBox);
            this.RunAsUserGroupBox.Controls.Add(this.RunAsUserLabel);
            this.RunAsUserGroupBox.Location = new System.Drawing.Point(3, 43);
            this.RunAsUserGroupBox.Name = "RunAsUserGroupBox";
            this.RunAsUserGroupBox.Size = new System.Drawing.Size(189, 85);
            this.RunAsUserGroupBox.TabIndex = 0;
            this.RunAsUserGroupBox.TabStop = false;
            // 
            // RunAsPasswordTextBox
            // 
            this.RunAsPasswordTextBox.Location = new System.Drawing.Point(65, 52);
            this.RunAsPasswordTextBox.Name = "RunAsPasswordTextBox";
            this.RunAsPasswordTextBox.Size = new System.Drawing.Size(118, 20);
            this.RunAsPasswordTextBox.TabIndex = 3;
            this.RunAsPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // RunAsPasswordLabel
            // 
            this.RunAsPasswordLabel.AutoSize = true;
            this.RunAsPasswordLabel.Location = new System.Drawing.Point(6, 55);
            this.RunAsPasswordLabel.Name = "RunAsPasswordLabel";
            this.RunAsPasswordLabel.Size = new System.Drawing.Size(53, 13);
            this.RunAsPasswordLabel.TabIndex = 2;
            this.RunAsPasswordLabel.Text = "Password";
            // 
            // RunAsUserTextBox
            // 
            this.RunAsUserTextBox.Location = new System.Drawing.Point(65, 24);
            this.RunAsUserTextBox.Name = "RunAsUserTextBox";
            this.RunAsUserTextBox.Size = new System.Drawing.Size(118, 20);
            this.RunAsUserTextBox.TabIndex = 1;
            // 
            // RunAsUserLabel
            // 
            this.RunAsUserLabel.AutoSize = true;
            this.RunAsUserLabel.Location = new System.Drawing.Point(6, 27);
            this.RunAsUserLabel.Name = "RunAsUserLabel";
            this.RunAsUserLabel.Size = new System.Drawing.Size(29, 13);
            this.RunAsUserLabel.TabIndex = 0;
            this.RunAsUserLabel.Text = "User";
            // 
            // AboutTextBox
            // 
            this.AboutTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AboutTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AboutTextBox.Location = new System.Drawing.Point(3, 263);
            this.AboutTextBox.Multiline = true;
            this.AboutTextBox.Name = "AboutTextBox";
            this.AboutTextBox.ReadOnly = true;
            this.AboutTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.AboutTextBox.Size = new System.Drawing.Size(415, 100);
            this.AboutTextBox.TabIndex = 2;
            this.AboutTextBox.Text = resources.GetString("AboutTextBox.Text");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveToolStripButton,
            this.toolStripSeparator1,
            this.OpenTaskSchedulerToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(449, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            // 
            // SaveToolStripButton
            // 
            this.SaveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveToolStripButton.Image")));
            this.SaveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveToolStripButton.Name = "SaveToolStripButton";
            this.SaveToolStripButton.Size = new System.Drawing.Size(51, 22);
            this.SaveToolStripButton.Text = "Save";
            this.SaveToolStripButton.Click += new System.EventHandler(this.SaveToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // OpenTaskSchedulerToolStripButton
            // 
            this.OpenTaskSchedulerToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("OpenTaskSchedulerToolStripButton.Image")));
            this.OpenTaskSchedulerToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenTaskSchedulerToolStripButton.Name = "OpenTaskSchedulerToolStripButton";
            this.OpenTaskSchedulerToolStripButton.Size = new System.Drawing.Size(253, 22);
            this.OpenTaskSchedulerToolStripButton.Text = "Open Windows Task Scheduler (Advanced)";
            this.OpenTaskSchedulerToolStripButton.Click += new System.EventHandler(this.OpenTaskSchedulerToolStripButton_Click);
            // 
            // TaskJobEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 432);
            this.Controls.Add(this.MainToolStripContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TaskJobEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Task Scheduler";
            this.Load += new System.EventHandler(this.TaskJobEditor_Load);
            this.MainToolStripContainer.ContentPanel.ResumeLayout(false);
            this.MainToolStripContainer.ContentPanel.PerformLayout();
            this.MainToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.MainToolStripContainer.TopToolStripPanel.PerformLayout();
            this.MainToolStripContainer.ResumeLayout(false);
            this.MainToolStripContainer.PerformLayout();
            this.ScheduleGroupBox.ResumeLayout(false);
            this.TaskTableLayoutPanel.ResumeLayout(false);
            this.TaskTableLayoutPanel.PerformLayout();
            this.DaysGroupBox.ResumeLayout(false);
            this.TaskPanel.ResumeLayout(false);
            this.SchedulePanel.ResumeLayout(false);
            this.SchedulePanel.PerformLayout();
            this.RepeatGroupBox.ResumeLayout(false);
            this.RepeatGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TotalMinutesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepeatEveryNumericUpDown)).EndInit();
            this.RunAsPanel.ResumeLayout(false);
            this.RunAsPanel.PerformLayout();
            this.RunAsUserGroupBox.ResumeLayout(false);
            this.RunAsUserGroupBox.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
