/*
 * Edits one Windows Task Scheduler task, named by TaskName inside taskFolder, through a dialog
 * whose controls back the public properties. Save either deletes the task when Enabled is
 * unchecked, or builds a TaskDefinition from the controls and registers it as create-or-update.
 * When FindTask finds an existing task, its definition is reused. A ChangeTracker created on Load
 * blocks saving until DataReadSuccessfully is true and sets the save button's color through its
 * two events. TaskAction is rewritten before each step, so a caller can read which step ran last,
 * including after an exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;

namespace App
{
    internal sealed partial class TaskEditorForm : Form
    {
        #region Private Member Variables
        private readonly string taskName;
        private readonly string taskGroupPath;
        /// <summary>
        /// Every scheduler call goes through this folder: lookup, delete, register, and creating a
        /// blank definition through its TaskService.
        /// </summary>
        private readonly TaskFolder taskFolder;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.GroupBox groupBoxSchedule;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBoxDays;
        private System.Windows.Forms.CheckedListBox checkedListBoxDays;
        private System.Windows.Forms.Panel panelSettings;
        private System.Windows.Forms.CheckBox checkBoxEnabled;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpenScheduler;
        private System.Windows.Forms.TextBox textBoxHelp;
        private System.Windows.Forms.Panel panelUser;
        private System.Windows.Forms.RadioButton radioButtonOtherUser;
        private System.Windows.Forms.RadioButton radioButtonCurrentUser;
        private System.Windows.Forms.GroupBox groupBoxCredentials;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Panel panelStart;
        private System.Windows.Forms.CheckBox checkBoxRepeat;
        private System.Windows.Forms.GroupBox groupBoxRepeat;
        private System.Windows.Forms.NumericUpDown numericUpDownRepeatDuration;
        private System.Windows.Forms.NumericUpDown numericUpDownRepeatInterval;
        private System.Windows.Forms.Label labelRepeatDuration;
        private System.Windows.Forms.Label labelRepeatInterval;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.Label labelStart;
        #endregion

        #region Public Properties

        /// <summary>
        /// Exists only after the Load handler runs, so the save handler must not run before Load.
        /// </summary>
        private ChangeTracker DirtyTracker { get; set; }

        /// <summary>
        /// Back color of the save button while there are unsaved changes.
        /// </summary>
        public Color UserChangedValueFeedbackColor { get; set; }

        public string TaskName 
        { 
            get => this.taskName;
        }

        public string TaskSchedulerGroup 
        { 
            get => this.taskGroupPath;
        }
        
        public string TaskAction { get; private set; }

        /// <summary>
        /// Must be assigned before SaveTask, which throws while it is null; its Path, Arguments and
        /// WorkingDirectory become the task's single action.
        /// </summary>
        public CommandAction TaskCommandToExecute { get; set; } = null;

        public bool IsEnabled
        {
            get => this.checkBoxEnabled.Checked;
            set => this.checkBoxEnabled.Checked = value;
        }

        public DateTime StartDate
        {
            get => this.dateTimePickerStart.Value;
            set => this.dateTimePickerStart.Value = value;
        }

        /// <summary>
        /// The getter is lazy, so the checked items are read when the sequence is enumerated, not
        /// when the property is read. Item texts are parsed as enum names, and Enum.Parse throws on
        /// any other text.
        /// </summary>
        public IEnumerable<DayOfWeek> SelectedDays
        {
            get
            {
                foreach (string day in this.checkedListBoxDays.CheckedItems.Cast<string>())
                {
                    yield return (DayOfWeek)Enum.Parse(typeof(DayOfWeek), day);
                }
            }
            set
            {
                for (int i = 0; i < this.checkedListBoxDays.Items.Count; i++)
                {
                    // Rebuilds the name list for each item and checks the item only if its exact
                    // text is among the given day names. Items not in the set are unchecked, and a
                    // null value throws.
                    this.checkedListBoxDays.SetItemChecked(i, value.Select(d => d.ToString()).Contains((string)this.checkedListBoxDays.Items[i]));
                }
            }
        }

        public bool IsRepeatEnabled
        {
            get => this.checkBoxRepeat.Checked;
            set => this.checkBoxRepeat.Checked = value;
        }

        public decimal RepeatInterval
        {
            get => this.numericUpDownRepeatInterval.Value;
            set => this.numericUpDownRepeatInterval.Value = value;
        }

        public decimal RepeatDuration
        {
            get => this.numericUpDownRepeatDuration.Value;
            set => this.numericUpDownRepeatDuration.Value = value;
        }

        public bool RunAsCurrentUser
        {
            get => this.radioButtonCurrentUser.Checked;
            // Both radio buttons sit in panelUser, so checking one unchecks the other; false
            // selects the other-user option instead of clearing both.
            set
            {
                if (value)
                {
                    this.radioButtonCurrentUser.Checked = true;
                    return;
                }
                this.radioButtonOtherUser.Checked = true;
            }
        }

        public string UserName
        {
            get => this.textBoxUserName.Text;
            // The user switches before the text is set. Null or empty selects the logged-on user
            // and clears Password. Any other value selects the other user and keeps the password.
            // Null is stored as an empty string.
            set
            {
                this.RunAsCurrentUser = string.IsNullOrEmpty(value);
                this.textBoxUserName.Text = value ?? "";
                if (string.IsNullOrEmpty(value))
                {
                    this.Password = "";
                }
            }
        }

        public string Password
        {
            // Readable only inside the form, where SaveTask passes it to registration.
            private get => this.textBoxPassword.Text;
            set => this.textBoxPassword.Text = value;
        }
        
        #endregion


        #region Form Level Events
        private void TaskEditorForm_Load(object sender, EventArgs e)
        {
            this.DirtyTracker = new ChangeTracker(this);
            this.DirtyTracker.DirtyTrackerMainSaveButtonUpdated += this.DirtyTracker_VisualFlagRefreshed;
            this.DirtyTracker.DirtyTrackerValuesReset += this.DirtyTracker_VisualFlagRefreshed;
        }

        #endregion

        #region buttons

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            // Nothing is written or deleted until the tracker reports a successful read.
            if (!this.DirtyTracker.DataReadSuccessfully)
            {
                return;
            }

            // Unchecked Enabled means delete: LoadTask removes the task rather than saving it
            // disabled.
            if (!this.checkBoxEnabled.Checked)
            {
                this.LoadTask();
                MessageBoxHelper.ShowInfoMessage("The scheduled task was removed.", "Scheduled task");
            }
            else
            {
                try
                {
                    this.SaveTask();
                }
                catch (Exception exc)
                {
                    MessageBoxHelper.ShowErrorMessage(exc.ToString(), "Error");
                    return;
                }
                MessageBoxHelper.ShowInfoMessage("The scheduled task was saved.", "Scheduled task");
            }
            // Runs after both branches, but not after a failed save, which returns early and
            // leaves the dirty state in place.
            this.DirtyTracker.ResetDirtyState();
        }

        private void toolStripButtonOpenScheduler_Click(object sender, EventArgs e)
        {
            this.TaskAction = this.toolStripButtonOpenScheduler.Text;
            // Starts the Task Scheduler management console, letting the shell resolve the .msc
            // file.
            Process.Start("taskschd.msc");
        }
        #endregion

        #region ui validation

        private void checkBoxEnabled_CheckedChanged(object sender, EventArgs e)
        {
            this.groupBoxSchedule.Enabled = this.checkBoxEnabled.Checked;
        }

        private void checkBoxRepeat_CheckedChanged(object sender, EventArgs e)
        {
            this.groupBoxRepeat.Enabled = this.checkBoxRepeat.Checked;
        }
        #endregion

        #region scheduled task

        public void LoadTask()
        {
            this.TaskAction = "Deleting task " + this.TaskName;
            // Deletes by name from taskFolder; the false argument tells the library not to throw
            // when no such task exists.
            this.taskFolder.DeleteTask(this.TaskName, false);
        }

        public void SaveTask()
        {
            if (this.TaskCommandToExecute == null)
            {
                throw new Exception("Bad programming error; TaskCommandToExecute must be supplied");
            }

            if (!this.RunAsCurrentUser)
            {
                // Both fields are required only for the other-user option; the message quotes the
                // controls' own texts.
                if (string.IsNullOrEmpty(this.UserName) || string.IsNullOrEmpty(this.Password))
                {
                    throw new Exception(string.Format("When \"{0}\" is selected, \"{1}\" and \"{2}\" must be filled in.", this.radioButtonOtherUser.Text, this.labelUserName.Text, this.labelPassword.Text));
                }
            }

            Task task = this.FindTask(this.TaskName);
            string status = "Saving task";
            this.TaskAction = status;
            // A blank definition is created first and replaced by the existing task's definition
            // when one is found. Its actions and triggers are then cleared and rebuilt, while
            // other settings it already holds carry over.
            TaskDefinition definition = this.taskFolder.TaskService.NewTask();
            if (task != null)
            {
                definition = task.Definition;
            }

            this.TaskAction = status + ": actions";
            definition.Actions.Clear();
            definition.Actions.Add(this.TaskCommandToExecute.Path, this.TaskCommandToExecute.Arguments, this.TaskCommandToExecute.WorkingDirectory);

            this.TaskAction = status + ": triggers";
            WeeklyTrigger trigger = new WeeklyTrigger(DaysOfTheWeek.Sunday, 1);
            // Each checked name parses to a distinct single-bit flag, so the sum equals a bitwise
            // OR. For example, Monday plus Wednesday is 2 + 8 = 10.
            trigger.DaysOfWeek = (DaysOfTheWeek)(short)this.checkedListBoxDays.CheckedItems.Cast<string>()
                                                               .Sum(day => (short)(DaysOfTheWeek)Enum.Parse(typeof(DaysOfTheWeek), day));
            // Formats the date and time, then reparses them under the current culture, which drops
            // seconds: a picker value of 14:30:45 starts at 14:30.
            trigger.StartBoundary = DateTime.Parse(this.StartDate.Date.ToShortDateString() + " " + this.StartDate.ToShortTimeString());
            // Minutes from controls limited to 1 to 1440. With repeat off, both interval and
            // duration become zero; with the defaults of 15 and 60, the task reruns every 15
            // minutes for an hour after each start.
            trigger.Repetition.Interval = new TimeSpan(0, this.IsRepeatEnabled ? Convert.ToInt32(this.RepeatInterval) : 0, 0);
            trigger.Repetition.Duration = new TimeSpan(0, this.IsRepeatEnabled ? Convert.ToInt32(this.RepeatDuration) : 0, 0);
            definition.Triggers.Clear();
            // With no day checked the flag sum is 0, so no trigger is added and the task is
            // registered with no triggers.
            if ((short)trigger.DaysOfWeek > 0)
            {
                definition.Triggers.Add(trigger);
            }

            this.TaskAction = status + ": settings";
            definition.Settings.DisallowStartIfOnBatteries = false;
            definition.Settings.StopIfGoingOnBatteries = false;
            // A start that arrives while an instance is still running is skipped.
            definition.Settings.MultipleInstances = TaskInstancesPolicy.IgnoreNew;
            // Save only reaches SaveTask when Enabled is checked, so this is true on that path.
            definition.Settings.Enabled = this.IsEnabled;

            TaskLogonType logonType = TaskLogonType.InteractiveToken;
            string userId = null;
            string password = null;
            // For the logged-on user, no account is passed and an interactive token is used; for
            // the other user, the stored name and password are passed.
            if (!this.RunAsCurrentUser)
            {
                logonType = TaskLogonType.Password;
                userId = this.UserName;
                password = this.Password;
            }

            this.TaskAction = "Registering task " + this.TaskName;
            try
            {
                task = this.taskFolder.RegisterTaskDefinition(this.TaskName, definition, TaskCreation.CreateOrUpdate, userId, password, logonType, null);
            }
            catch (Exception exc)
            {
                // Appends the account running this process to the wrapped error text.
                throw new Exception(exc.ToString() + " Current user: " + Environment.UserName);
            }
            task.Enabled = true;
        }

        private Task FindTask(string name)
        {
            this.TaskAction = "Looking for task " + name;
            // The first task whose name matches exactly, case-sensitively, or null when none does.
            return this.taskFolder.Tasks.FirstOrDefault(t => string.Equals(t.Name, name));
        }

        #endregion

        #region DirtyTracker

        /// <summary>
        /// Handles both tracker events the same way; the color depends only on
        /// DataReadSuccessfully. A fresh ToolStripButton supplies the default back color.
        /// </summary>
        private void DirtyTracker_VisualFlagRefreshed(object sender, EventArgs e)
        {
            Color backColor;
            if (!this.DirtyTracker.DataReadSuccessfully)
            {
                backColor = new ToolStripButton().BackColor;
            }
            else
            {
                backColor = this.UserChangedValueFeedbackColor;
            }
            this.toolStripButtonSave.BackColor = backColor;
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer checks Enabled and Repeat by default, sets interval 15 and duration 60
        /// within a range of 1 to 1440, and checks neither radio button, so RunAsCurrentUser reads
        /// false until set. The start picker shows only the time, so the date part of StartDate
        /// comes from its Value.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskEditorForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
            this.groupBoxSchedule = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxDays = new System.Windows.Forms.GroupBox();
            this.checkedListBoxDays = new System.Windows.Forms.CheckedListBox();
            this.panelSettings = new System.Windows.Forms.Panel();
            this.panelStart = new System.Windows.Forms.Panel();
            this.checkBoxRepeat = new System.Windows.Forms.CheckBox();
            this.groupBoxRepeat = new System.Windows.Forms.GroupBox();
            this.numericUpDownRepeatDuration = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRepeatInterval = new System.Windows.Forms.NumericUpDown();
            this.labelRepeatDuration = new System.Windows.Forms.Label();
            this.labelRepeatInterval = new System.Windows.Forms.Label();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.labelStart = new System.Windows.Forms.Label();
            this.panelUser = new System.Windows.Forms.Panel();
            this.radioButtonOtherUser = new System.Windows.Forms.RadioButton();
            this.radioButtonCurrentUser = new System.Windows.Forms.RadioButton();
            this.groupBoxCredentials = new System.Windows.Forms.GroupBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.textBoxHelp = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonOpenScheduler = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.groupBoxSchedule.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxDays.SuspendLayout();
            this.panelSettings.SuspendLayout();
            this.panelStart.SuspendLayout();
            this.groupBoxRepeat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRepeatDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRepeatInterval)).BeginInit();
            this.panelUser.SuspendLayout();
            this.groupBoxCredentials.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.checkBoxEnabled);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.groupBoxSchedule);
            this.toolStripContainer1.ContentPanel.Padding = new System.Windows.Forms.Padding(5);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(520, 395);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(520, 420);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // checkBoxEnabled
            // 
            this.checkBoxEnabled.AutoSize = true;
            this.checkBoxEnabled.Checked = true;
            this.checkBoxEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEnabled.Location = new System.Drawing.Point(12, 8);
            this.checkBoxEnabled.Name = "checkBoxEnabled";
            this.checkBoxEnabled.Size = new System.Drawing.Size(65, 17);
            this.checkBoxEnabled.TabIndex = 0;
            this.checkBoxEnabled.Text = "Enabled";
            this.checkBoxEnabled.UseVisualStyleBackColor = true;
            this.checkBoxEnabled.CheckedChanged += new System.EventHandler(this.checkBoxEnabled_CheckedChanged);
            // 
            // groupBoxSchedule
            // 
            this.groupBoxSchedule.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxSchedule.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxSchedule.Location = new System.Drawing.Point(5, 30);
            this.groupBoxSchedule.Name = "groupBoxSchedule";
            this.groupBoxSchedule.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxSchedule.Size = new System.Drawing.Size(510, 360);
            this.groupBoxSchedule.TabIndex = 1;
            this.groupBoxSchedule.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxDays, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelSettings, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxHelp, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(500, 337);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBoxDays
            // 
            this.groupBoxDays.Controls.Add(this.checkedListBoxDays);
            this.groupBoxDays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDays.Location = new System.Drawing.Point(3, 3);
            this.groupBoxDays.Name = "groupBoxDays";
            this.groupBoxDays.Size = new System.Drawing.Size(494, 84);
            this.groupBoxDays.TabIndex = 0;
            this.groupBoxDays.TabStop = false;
            this.groupBoxDays.Text = "Days";
            // 
            // checkedListBoxDays
            // 
            this.checkedListBoxDays.CheckOnClick = true;
            this.checkedListBoxDays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxDays.FormattingEnabled = true;
            this.checkedListBoxDays.Location = new System.Drawing.Point(3, 16);
            this.checkedListBoxDays.MultiColumn = true;
            this.checkedListBoxDays.Name = "checkedListBoxDays";
            this.checkedListBoxDays.Size = new System.Drawing.Size(488, 65);
            this.checkedListBoxDays.TabIndex = 0;
            // 
            // panelSettings
            // 
            this.panelSettings.Controls.Add(this.panelUser);
            this.panelSettings.Controls.Add(this.panelStart);
            this.panelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSettings.Location = new System.Drawing.Point(3, 93);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(494, 164);
            this.panelSettings.TabIndex = 1;
            // 
            // panelStart
            // 
            this.panelStart.Controls.Add(this.checkBoxRepeat);
            this.panelStart.Controls.Add(this.groupBoxRepeat);
            this.panelStart.Controls.Add(this.dateTimePickerStart);
            this.panelStart.Controls.Add(this.labelStart);
            this.panelStart.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelStart.Location = new System.Drawing.Point(0, 0);
            this.panelStart.Name = "panelStart";
            this.panelStart.Size = new System.Drawing.Size(240, 164);
            this.panelStart.TabIndex = 0;
            // 
            // checkBoxRepeat
            // 
            this.checkBoxRepeat.AutoSize = true;
            this.checkBoxRepeat.Checked = true;
            this.checkBoxRepeat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRepeat.Location = new System.Drawing.Point(6, 35);
            this.checkBoxRepeat.Name = "checkBoxRepeat";
            this.checkBoxRepeat.Size = new System.Drawing.Size(88, 17);
            this.checkBoxRepeat.TabIndex = 2;
            this.checkBoxRepeat.Text = "Repeat task";
            this.checkBoxRepeat.UseVisualStyleBackColor = true;
            this.checkBoxRepeat.CheckedChanged += new System.EventHandler(this.checkBoxRepeat_CheckedChanged);
            // 
            // groupBoxRepeat
            // 
            this.groupBoxRepeat.Controls.Add(this.numericUpDownRepeatDuration);
            this.groupBoxRepeat.Controls.Add(this.numericUpDownRepeatInterval);
            this.groupBoxRepeat.Controls.Add(this.labelRepeatDuration);
            this.groupBoxRepeat.Controls.Add(this.labelRepeatInterval);
            this.groupBoxRepeat.Location = new System.Drawing.Point(6, 58);
            this.groupBoxRepeat.Name = "groupBoxRepeat";
            this.groupBoxRepeat.Size = new System.Drawing.Size(228, 80);
            this.groupBoxRepeat.TabIndex = 3;
            this.groupBoxRepeat.TabStop = false;
            // 
            // numericUpDownRepeatDuration
            // 
            this.numericUpDownRepeatDuration.Location = new System.Drawing.Point(120, 45);
            this.numericUpDownRepeatDuration.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.numericUpDownRepeatDuration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRepeatDuration.Name = "numericUpDownRepeatDuration";
            this.numericUpDownRepeatDuration.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownRepeatDuration.TabIndex = 1;
            this.numericUpDownRepeatDuration.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // numericUpDownRepeatInterval
            // 
            this.numericUpDownRepeatInterval.Location = new System.Drawing.Point(120, 17);
            this.numericUpDownRepeatInterval.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.numericUpDownRepeatInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRepeatInterval.Name = "numericUpDownRepeatInterval";
            this.numericUpDownRepeatInterval.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownRepeatInterval.TabIndex = 0;
            this.numericUpDownRepeatInterval.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // labelRepeatDuration
            // 
            this.labelRepeatDuration.AutoSize = true;
            this.labelRepeatDuration.Location = new System.Drawing.Point(6, 47);
            this.labelRepeatDuration.Name = "labelRepeatDuration";
            this.labelRepeatDuration.Size = new System.Drawing.Size(100, 13);
            this.labelRepeatDuration.TabIndex = 3;
            this.labelRepeatDuration.Text = "Duration (minutes):";
            // 
            // labelRepeatInterval
            // 
            this.labelRepeatInterval.AutoSize = true;
            this.labelRepeatInterval.Location = new System.Drawing.Point(6, 19);
            this.labelRepeatInterval.Name = "labelRepeatInterval";
            this.labelRepeatInterval.Size = new System.Drawing.Size(96, 13);
            this.labelRepeatInterval.TabIndex = 2;
            this.labelRepeatInterval.Text = "Interval (minutes):";
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerStart.Location = new System.Drawing.Point(70, 6);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.ShowUpDown = true;
            this.dateTimePickerStart.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerStart.TabIndex = 1;
            // 
            // labelStart
            // 
            this.labelStart.AutoSize = true;
            this.labelStart.Location = new System.Drawing.Point(6, 10);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(54, 13);
            this.labelStart.TabIndex = 0;
            this.labelStart.Text = "Start time:";
            // 
            // panelUser
            // 
            this.panelUser.Controls.Add(this.radioButtonOtherUser);
            this.panelUser.Controls.Add(this.radioButtonCurrentUser);
            this.panelUser.Controls.Add(this.groupBoxCredentials);
            this.panelUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUser.Location = new System.Drawing.Point(240, 0);
            this.panelUser.Name = "panelUser";
            this.panelUser.Size = new System.Drawing.Size(254, 164);
            this.panelUser.TabIndex = 1;
            // 
            // radioButtonOtherUser
            // 
            this.radioButtonOtherUser.AutoSize = true;
            this.radioButtonOtherUser.Location = new System.Drawing.Point(6, 29);
            this.radioButtonOtherUser.Name = "radioButtonOtherUser";
            this.radioButtonOtherUser.Size = new System.Drawing.Size(108, 17);
            this.radioButtonOtherUser.TabIndex = 1;
            this.radioButtonOtherUser.TabStop = true;
            this.radioButtonOtherUser.Text = "Run as other user";
            this.radioButtonOtherUser.UseVisualStyleBackColor = true;
            // 
            // radioButtonCurrentUser
            // 
            this.radioButtonCurrentUser.Location = new System.Drawing.Point(6, 6);
            this.radioButtonCurrentUser.Name = "radioButtonCurrentUser";
            this.radioButtonCurrentUser.Size = new System.Drawing.Size(150, 17);
            this.radioButtonCurrentUser.TabIndex = 0;
            this.radioButtonCurrentUser.TabStop = true;
            this.radioButtonCurrentUser.Text = "Run as logged-on user";
            this.radioButtonCurrentUser.UseVisualStyleBackColor = true;
            // 
            // groupBoxCredentials
            // 
            this.groupBoxCredentials.Controls.Add(this.textBoxPassword);
            this.groupBoxCredentials.Controls.Add(this.labelPassword);
            this.groupBoxCredentials.Controls.Add(this.textBoxUserName);
            this.groupBoxCredentials.Controls.Add(this.labelUserName);
            this.groupBoxCredentials.Location = new System.Drawing.Point(6, 52);
            this.groupBoxCredentials.Name = "groupBoxCredentials";
            this.groupBoxCredentials.Size = new System.Drawing.Size(242, 80);
            this.groupBoxCredentials.TabIndex = 2;
            this.groupBoxCredentials.TabStop = false;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(80, 45);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(150, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(6, 48);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(80, 19);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(150, 20);
            this.textBoxUserName.TabIndex = 1;
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(6, 22);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(61, 13);
            this.labelUserName.TabIndex = 0;
            this.labelUserName.Text = "User name:";
            // 
            // textBoxHelp
            // 
            this.textBoxHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHelp.Location = new System.Drawing.Point(3, 263);
            this.textBoxHelp.Multiline = true;
            this.textBoxHelp.Name = "textBoxHelp";
            this.textBoxHelp.ReadOnly = true;
            this.textBoxHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxHelp.Size = new System.Drawing.Size(494, 71);
            this.textBoxHelp.TabIndex = 2;
            this.textBoxHelp.Text = resources.GetString("textBoxHelp.Text");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripSeparator1,
            this.toolStripButtonOpenScheduler});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(517, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSave.Image")));
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(51, 22);
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonOpenScheduler
            // 
            this.toolStripButtonOpenScheduler.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOpenScheduler.Image")));
            this.toolStripButtonOpenScheduler.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOpenScheduler.Name = "toolStripButtonOpenScheduler";
            this.toolStripButtonOpenScheduler.Size = new System.Drawing.Size(110, 22);
            this.toolStripButtonOpenScheduler.Text = "Task Scheduler";
            this.toolStripButtonOpenScheduler.Click += new System.EventHandler(this.toolStripButtonOpenScheduler_Click);
            // 
            // TaskEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 420);
            this.Controls.Add(this.toolStripContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TaskEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scheduled Task";
            this.Load += new System.EventHandler(this.TaskEditorForm_Load);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.groupBoxSchedule.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBoxDays.ResumeLayout(false);
            this.panelSettings.ResumeLayout(false);
            this.panelStart.ResumeLayout(false);
            this.panelStart.PerformLayout();
            this.groupBoxRepeat.ResumeLayout(false);
            this.groupBoxRepeat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRepeatDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRepeatInterval)).EndInit();
            this.panelUser.ResumeLayout(false);
            this.panelUser.PerformLayout();
            this.groupBoxCredentials.ResumeLayout(false);
            this.groupBoxCredentials.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
