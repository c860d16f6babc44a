/*
 * Tracks which controls on a form the user has changed by hooking change events on the leaf
 * controls under a root and recording each control that raises one. IsDirty combines that list
 * with a force flag. ConfirmExit uses it to decide whether to ask through Dialogs.AbandonChanges
 * before closing, and Reset clears it and raises OnClean. The constructor hooks the whole form,
 * controls added later must be hooked with AttachHandler, and SetNonEmptyControlsDirty can mark
 * controls that already hold values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WelvaVia
{
    class FormDirtyTracker
    {
        #region Constructors
        public FormDirtyTracker(Form form)
        {
            Form = form;
            SetTopLevelFormOrControl(Form);
        }
        #endregion Constructors

        #region public Properties
        public Form Form                                            { get; }
        public IEnumerable<Control> DirtyControls {  get { return _dirtyControls; } }
        #endregion Properties

        #region -= public =-
        public delegate void DirtyEvent(object sender, EventArgs e);

        /// <summary>
        /// Raised once per control, the first time it changes after construction,
        /// SetTopLevelFormOrControl or Reset; later changes to a control that is already dirty
        /// raise nothing.
        /// </summary>
        public event DirtyEvent OnControlDirty;
        public event DirtyEvent OnClean;

        
        /// <summary>
        /// Lets callers mark the form dirty without any control change; Reset clears it.
        /// </summary>
        public bool ForceDirtyFlag                                  { get; set; }
        public bool IsDirty                                         { get {return ForceDirtyFlag || _dirtyControls.Any(); } }

        public void Control_TextChanged(object sender, EventArgs e)
        {
            var control = (Control)sender;

            if(!_dirtyControls.Contains(control))
            {
                _dirtyControls.Add(control);
                OnControlDirty?.Invoke(sender, e);
            }
        }
        public void Control_CheckedChanged(object sender, EventArgs e)  { Control_TextChanged(sender, e); }

        public void SetTopLevelFormOrControl(Control topLevelFormOrControl)
        {
            // Starts a fresh dirty list before hooking the new root, so controls recorded earlier
            // no longer count.
            _dirtyControls = new List<Control>();
            ModifyHandlers(topLevelFormOrControl, true);
        }

        // use for dynamically added controls that need to be tracked.
        public void AttachHandler(Control control)
        {
            ModifyHandlers(control, true);
        }

        public void RemoveHandler(Control control)
        {
            ModifyHandlers(control, false);
        }

        public bool ConfirmExit()
        {
            // A form closing with DialogResult.OK, or with nothing dirty, passes without a prompt;
            // otherwise the user's answer decides.
            if (Form.DialogResult == DialogResult.OK || !IsDirty) { return true; }

            return Dialogs.AbandonChanges();
        }

        public void Reset()
        {
            ForceDirtyFlag = false;
            _dirtyControls.Clear();

            // The sender is the form and the event args are null, so OnClean handlers must not
            // rely on e.
            OnClean?.Invoke(Form, null);
        }

        // When switching edit contexts the controls might be reused, but this will cause  
        // the form to retain the "dirtyness" of the previous control (for example
        // if redo what was previously designed as a create operation unit to an editing unit)
        // So this sets all controls that are not empty to have their contents reaised so they will be rescanned
        public void SetNonEmptyControlsDirty(Control control = null)
        {
            // With no argument the walk starts at the form.
            control = control ?? Form; 

            if (control is CheckBox cb)
            {
                if (cb.Checked) { Control_CheckedChanged(cb, EventArgs.Empty); }
            }
            else if (control is CheckedListBox clb)
            {
                if (clb.CheckedItems.Count > 0) { Control_CheckedChanged(clb, EventArgs.Empty); }
            }
            else if (control is TextBox || control is ComboBox || control is DateTimePicker)
            {
                // These controls count as filled when Text is non-empty; other types fall through
                // to the child walk below.
                if (!string.IsNullOrEmpty(control.Text)) { Control_TextChanged(control, EventArgs.Empty); }
            }
            else
            {
                // Any control not matched above, including DataGridView and NumericUpDown, is only
                // searched through its children here, so its own value is not examined.
                foreach(Control childControl in control.Controls)
                {
                    SetNonEmptyControlsDirty(childControl);
                }
            }
        }
		#endregion -= public =-

        #region -= private =-
		#region Fields

        private List<Control> _dirtyControls = new List<Control>();
        

		#endregion Fields

		#region Functions
		/// <summary>
		/// Attaches or detaches the change handlers recursively. Grids, check boxes, checked list
		/// boxes and numeric spinners get their specific events, and other controls with no
		/// children get TextChanged. Containers are walked without hooking their own TextChanged.
		/// </summary>
		private void ModifyHandlers(Control control, bool addHandler)
        {
            if (control == null) { return; }

            if (control is DataGridView dgv)
            {
                if(addHandler)
                {
                    // Cell edits, added rows and removed rows all mark the grid dirty.
                    dgv.CellValueChanged += Control_TextChanged;
                    dgv.RowsAdded += Control_TextChanged;
                    dgv.RowsRemoved += Control_TextChanged;
                }
                else
                {
                    dgv.CellValueChanged -= Control_TextChanged;
                    dgv.RowsAdded     -= Control_TextChanged;
                    dgv.RowsRemoved   -= Control_TextChanged;
                }
            }
            else if (control is CheckBox cb)
            {
                if (addHandler)   { cb.CheckedChanged += Control_CheckedChanged; }
                else              { cb.CheckedChanged -= Control_CheckedChanged; }
            }
            else if (control is CheckedListBox cbl)
            {
                if (addHandler) { cbl.ItemCheck += Control_CheckedChanged; }
                else            { cbl.ItemCheck-= Control_CheckedChanged; }
            }
            else if (control is NumericUpDown nud)
            {
                if (addHandler) { nud.ValueChanged += Control_TextChanged; }
                else            { nud.ValueChanged -= Control_TextChanged; }
            }
            else  if(control.Controls.Count == 0)
            {
                if (addHandler) { control.TextChanged += Control_TextChanged; }
                else            { control.TextChanged -= Control_TextChanged; }
            }
            else
            {
                foreach (Control childControl in control.Controls)
                {
                    ModifyHandlers(childControl, addHandler);
                }
            }
        }

		#endregion Functions
        #endregion -= private =-
    }
}
