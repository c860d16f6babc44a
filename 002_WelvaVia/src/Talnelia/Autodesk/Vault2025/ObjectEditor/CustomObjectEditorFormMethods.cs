/*
 * Builds Windows Forms editors for Vault custom objects and connects their controls to a
 * CustomObjectEditor. CreateCustomObjectEditorForm creates the editor and form, runs Initialize,
 * then hands the form back to the editor. Initialize binds controls to properties, highlights
 * required fields, adds clear-value menus to date and number labels, and blanks controls whose
 * stored value is null once the form loads. The lifecycle-state combo box is handled separately.
 * BindLifeCycleStateComboBox fills it with the allowed transitions. Its SelectedIndexChanged
 * handler asks the editor to change state. A per-combo-box handler in the weak table rebinds the
 * list after each state change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Talnelia.Autodesk.Vault2025.Util;
using Talnelia.Autodesk.Vault2025.ObjectEditor;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WelvaVia;

#nullable disable
namespace Talnelia.Autodesk.Vault2025.ObjectEditor;

public static class CustomObjectEditorFormMethods
{
    /// <summary>
    /// Finds the editor through the control's containing form, so it only works once the control
    /// sits on a form that implements ICustomObjectEditorForm and has its Editor set.
    /// </summary>
    private static Func<Control, ICustomObjectEditorForm> getEditorForm = control => (ICustomObjectEditorForm)control.FindForm();

    /// <summary>
    /// Keyed weakly by combo box, this table holds the exact delegate last attached to that combo
    /// box's editor, so a later rebind can detach it.
    /// </summary>
    private static readonly ConditionalWeakTable<ComboBox, CustomObjectEditor.AfterLifeCycleStateChangeHandler> stateChangeHandlers = new ConditionalWeakTable<ComboBox, CustomObjectEditor.AfterLifeCycleStateChangeHandler>();

    /// <summary>
    /// The definition, category and lifecycle ids are passed as the new-object data. Any exception
    /// is shown to the user and default(T) is returned, which is null for form classes, so callers
    /// must check the result.
    /// </summary>
    public static T CreateCustomObjectEditorForm<T>(
      Connection connection,
      long existingId,
      long customObjectDefId,
      long categoryId,
      long lifeCycleDefId = 0,
      WebServiceManager service = null)
      where T : ICustomObjectEditorForm, new()
    {
      try
      {
        CustomObjectEditor editor = new CustomObjectEditor(connection, existingId, new CustomObjectEditor.NewCustomObject?(new CustomObjectEditor.NewCustomObject()
        {
          DefinitionId = customObjectDefId,
          CategoryId = categoryId,
          LifeCycleDefId = lifeCycleDefId
        }), service);
        T form = Activator.CreateInstance<T>();
        // The form gets the editor and its bindings first and is then registered back on the
        // editor, so the two reference each other.
        CustomObjectEditorFormMethods.Initialize(form, editor);
        editor.SetForm(form);
        return form;
      }
      catch (Exception ex)
      {
        ErrorCodes.DisplayErrorMessage(ex);
        return default (T);
      }
    }

    public static void Initialize(ICustomObjectEditorForm form, CustomObjectEditor editor)
    {
      form.Editor = editor;
      form.RequiredFieldColor = Color.Khaki;
      IEnumerable<FormPropertyBindingDefinition> propertyBindings = form.GetPropertyBindings();
      // Every definition is first bound by display name. Names that match no property yield null
      // and are skipped inside BindProperty.
      form.Editor.PropertyBinder.BindProperties(propertyBindings.Select<FormPropertyBindingDefinition, Tuple<string, Control, Control>>(x => new Tuple<string, Control, Control>(x.PropertyName, x.DataControl, x.LabelControl)).ToArray<Tuple<string, Control, Control>>(), form.Editor.PropertyInfo);
      // Fixed-label definitions are bound again with labelTextIsFixed set, so RefreshLabels
      // restores their designer text rather than the property name. Tracking removes the earlier
      // binding first, so nothing is duplicated.
      foreach (FormPropertyBindingDefinition fixedLabel in propertyBindings.Where<FormPropertyBindingDefinition>(x => !x.SyncLabelWithPropertyName))
      {
        PropDefInfo propertyInfo = form.Editor.PropertyInfo.FirstOrDefault<PropDefInfo>(x => x.PropDef.DispName == fixedLabel.PropertyName);
        if (propertyInfo != null)
          form.Editor.PropertyBinder.BindProperty(propertyInfo, fixedLabel.DataControl, fixedLabel.LabelControl, true, true);
      }
      List<ComboBox> requiredComboBoxes = new List<ComboBox>();
      // The name control is always highlighted, even when it is not flagged Required. The check is
      // an exact type match, so ComboBox subclasses are not collected.
      foreach (FormPropertyBindingDefinition requiredBinding in propertyBindings.Where<FormPropertyBindingDefinition>(x => x.Required || x.DataControl == form.NameControl))
      {
        requiredBinding.DataControl.BackColor = form.RequiredFieldColor;
        if (requiredBinding.DataControl.GetType() == typeof (ComboBox))
          requiredComboBoxes.Add((ComboBox) requiredBinding.DataControl);
      }
      // This helper is true when the stored Vault value is null. It is only meant for bound
      // controls, because GetControlPropertyDef returns null for unbound ones.
      Func<Control, bool> controlPropertyIsNull = control => form.Editor.GetVaultPropertyValue(form.Editor.PropertyBinder.GetControlPropertyDef(control).DispName) == null;
      List<FormPropertyBindingDefinition> nullValueProperties = new List<FormPropertyBindingDefinition>();
      foreach (FormPropertyBindingDefinition dateBinding in propertyBindings.Where<FormPropertyBindingDefinition>(x => x.DataControl.GetType() == typeof (DateTimePicker)))
      {
        DateTimePicker dateControl = (DateTimePicker) dateBinding.DataControl;
        Control labelControl = dateBinding.LabelControl;
        // The designer format is captured here so that any value change restores it, undoing the
        // blank " " custom format that ClearDateTimePickerValue uses to show an empty date.
        DateTimePickerFormat currentDateFormat = dateControl.Format;
        string currentDateCustomFormat = dateControl.CustomFormat;
        dateControl.ValueChanged += (s, e) =>
        {
          dateControl.Format = currentDateFormat;
          dateControl.CustomFormat = currentDateCustomFormat;
        };
        if (labelControl != null)
          labelControl.ContextMenu = new ContextMenu(new MenuItem[1]
          {
            new MenuItem("Clear Date Value", (s, e) => CustomObjectEditorFormMethods.ClearDateTimePickerValue(form.Editor, dateControl, labelControl.Text))
          });
        // Null values are only recorded here and are blanked in the Load handler below.
        if (controlPropertyIsNull(dateControl))
          nullValueProperties.Add(dateBinding);
        // Assigning the normalized Value raises ValueChanged again. On that second pass the value
        // already equals its normalized form, so the handler stops without looping.
        if (dateBinding.NormalizeDate)
          dateControl.ValueChanged += (s, e) =>
          {
            if (controlPropertyIsNull(dateControl))
              return;
            DateTime dateTime = Methods.NormalizeDate(dateControl.Value);
            if (dateTime != dateControl.Value)
              dateControl.Value = dateTime;
          };
      }
      foreach (FormPropertyBindingDefinition numberBinding in propertyBindings.Where<FormPropertyBindingDefinition>(x => x.DataControl.GetType() == typeof (NumericUpDown)))
      {
        NumericUpDown numberControl = (NumericUpDown) numberBinding.DataControl;
        Control labelControl = numberBinding.LabelControl;
        if (labelControl != null)
          labelControl.ContextMenu = new ContextMenu(new MenuItem[1]
          {
            new MenuItem("Clear Number Value", (s, e) => CustomObjectEditorFormMethods.ClearNumericUpDownValue(form.Editor, numberControl, labelControl.Text))
          });
        if (controlPropertyIsNull(numberControl))
          nullValueProperties.Add(numberBinding);
      }
      // The implementation must be a Form, otherwise this cast throws.
      Form formControl = (Form) form;
      formControl.StartPosition = FormStartPosition.CenterScreen;
      formControl.Load += (s, e) =>
      {
        foreach (FormPropertyBindingDefinition propertyBindingDefinition in nullValueProperties)
        {
          if (propertyBindingDefinition.DataControl.GetType() == typeof (DateTimePicker))
            CustomObjectEditorFormMethods.ClearDateTimePickerValue(form.Editor, (DateTimePicker) propertyBindingDefinition.DataControl, propertyBindingDefinition.LabelControl?.Text);
          else if (propertyBindingDefinition.DataControl.GetType() == typeof (NumericUpDown))
            CustomObjectEditorFormMethods.ClearNumericUpDownValue(form.Editor, (NumericUpDown) propertyBindingDefinition.DataControl, propertyBindingDefinition.LabelControl?.Text);
        }
        foreach (ComboBox requiredComboBox in requiredComboBoxes)
        {
          if (requiredComboBox.DropDownStyle == ComboBoxStyle.DropDownList)
            requiredComboBox.FlatStyle = FlatStyle.Flat;
        }
        _ = form.Editor.IsNew;
      };
      // The form's own Initialize runs last, after all wiring and the Load handler are in place.
      form.Initialize();
    }

    /// <summary>
    /// Removes the combo box from the property binder so RefreshBindings no longer writes into it.
    /// It then fills the allowed transitions from the current state and re-subscribes, and is
    /// called again after each state change to refill the list.
    /// </summary>
    public static void BindLifeCycleStateComboBox(
      ComboBox lifeCycleStateComboBox,
      LfCycDef[] lifeCycleDefinitions,
      long[] allowedStateTransitions)
    {
      CustomObjectEditor editor = CustomObjectEditorFormMethods.getEditorForm(lifeCycleStateComboBox).Editor;
      // On the first call the control may be unbound. That gives a null PropDef and null controls,
      // so RemovePropertyBinding does nothing and repeated calls are harmless.
      editor.PropertyBinder.RemovePropertyBinding(editor.PropertyBinder.GetControlPropertyDef(lifeCycleStateComboBox), null, null);
      lifeCycleStateComboBox.Enabled = !editor.IsNew;
      CustomObjectEditor.AfterLifeCycleStateChangeHandler stateChangeHandler = changedEditor => CustomObjectEditorFormMethods.BindLifeCycleStateComboBox(lifeCycleStateComboBox, lifeCycleDefinitions, allowedStateTransitions);
      // Both handlers are removed before they are added again, so repeated calls never stack them.
      // The previous lambda is kept per combo box, so that exact delegate instance can be removed.
      lifeCycleStateComboBox.SelectedIndexChanged -= new EventHandler(CustomObjectEditorFormMethods.LifeCycleStateComboBox_SelectedIndexChanged);
      if (CustomObjectEditorFormMethods.stateChangeHandlers.TryGetValue(lifeCycleStateComboBox, out CustomObjectEditor.AfterLifeCycleStateChangeHandler previousHandler))
      {
        editor.AfterLifeCycleStateChange -= previousHandler;
        CustomObjectEditorFormMethods.stateChangeHandlers.Remove(lifeCycleStateComboBox);
      }
      // For new objects, or objects without a lifecycle, both handlers stay detached and the list
      // is left unfilled.
      if (editor.IsNew || editor.CustomObject.LfCyc == null)
        return;
      Forms.BindAvailableStateChanges(editor.CustomObject.LfCyc.LfCycStateId, lifeCycleDefinitions, allowedStateTransitions, lifeCycleStateComboBox);
      lifeCycleStateComboBox.SelectedIndexChanged += new EventHandler(CustomObjectEditorFormMethods.LifeCycleStateComboBox_SelectedIndexChanged);
      CustomObjectEditorFormMethods.stateChangeHandlers.Add(lifeCycleStateComboBox, stateChangeHandler);
      editor.AfterLifeCycleStateChange += stateChangeHandler;
    }

    /// <summary>
    /// Lists the highlighted fields, with the name control first, and reports and focuses the first
    /// empty one. It returns true only when none is empty.
    /// </summary>
    public static bool ValidateRequiredFields(ICustomObjectEditorForm form)
    {
      // A field counts as required when its bound value control still has RequiredFieldColor,
      // which Initialize set. Its label text comes from the bound label control, or is empty when
      // there is none.
      List<Tuple<Control, string>> requiredFields = form.Editor.PropertyBinder.GetBoundPropertyDefs().Where<PropDef>(x => form.Editor.PropertyBinder.GetControlBoundToProperty(x.DispName).BackColor == form.RequiredFieldColor).Select<PropDef, Tuple<Control, string>>(x => new Tuple<Control, string>(form.Editor.PropertyBinder.GetControlBoundToProperty(x.DispName), (form.Editor.PropertyBinder.GetControlBoundToProperty(x.DispName, false) ?? new Control()).Text)).ToList<Tuple<Control, string>>();
      if (form.NameControl != null && !requiredFields.Any<Tuple<Control, string>>(x => x.Item1 == form.NameControl))
        requiredFields.Insert(0, Tuple.Create<Control, string>(form.NameControl, "<Name>"));
      // Text that is only whitespace counts as empty.
      requiredFields = requiredFields.Where<Tuple<Control, string>>(x => string.IsNullOrWhiteSpace(x.Item1.Text)).ToList<Tuple<Control, string>>();
      if (requiredFields.Count > 0)
      {
        Dialogs.Warning("The following required fields are empty:\n" + string.Join("\n", requiredFields.Select<Tuple<Control, string>, string>(x => x.Item2)));
        requiredFields.First<Tuple<Control, string>>().Item1.Focus();
        return false;
      }
      return true;
    }

    /// <summary>
    /// Only the display is blanked, with a single-space custom format. Value itself is unchanged.
    /// The editor parameter is not read here.
    /// </summary>
    public static void ClearDateTimePickerValue(
      CustomObjectEditor editor,
      DateTimePicker dateControl,
      string labelText)
    {
      if (dateControl.Enabled)
      {
        dateControl.Format = DateTimePickerFormat.Custom;
        dateControl.CustomFormat = " ";
      }
      else
        Dialogs.Notice(labelText + " is not available to be edited.");
    }

    public static void ClearNumericUpDownValue(
      CustomObjectEditor editor,
      NumericUpDown numericControl,
      string labelText)
    {
      // Only the text is cleared. Because the binder reads NumericUpDown through Text,
      // GenerateVaultUpdateData then sends null for this property.
      if (numericControl.Enabled)
        numericControl.Text = "";
      else
        Dialogs.Notice(labelText + " is not available to be edited.");
    }

    public static void LifeCycleStateComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      ComboBox lifeCycleStateComboBox = (ComboBox) sender;
      CustomObjectEditor editor = CustomObjectEditorFormMethods.getEditorForm(lifeCycleStateComboBox).Editor;
      // This unboxes directly, so the list's value member must hold long state ids.
      long selectedValue = (long) lifeCycleStateComboBox.SelectedValue;
      // Restoring the selection raises SelectedIndexChanged again. That call then matches the
      // current state and returns at the check below.
      Action selectedStateUndo = () => lifeCycleStateComboBox.SelectedValue = editor.CustomObject.LfCyc.LfCycStateId;
      if (selectedValue == editor.CustomObject.LfCyc.LfCycStateId)
        return;
      try
      {
        // True means the change was applied. False means it was canceled, and the selection is
        // reverted.
        if (editor.ChangeLifeCycleState(selectedValue))
        {
          Dialogs.Notice("Life cycle state change completed.");
        }
        else
        {
          Dialogs.Warning("Life cycle state change canceled.");
          selectedStateUndo();
        }
      }
      catch (Exception ex)
      {
        ErrorCodes.DisplayErrorMessage(ex);
        selectedStateUndo();
      }
    }
}
