/*
 * Maps form controls to Vault property definitions and moves values between them. It keeps value
 * controls and label controls in separate dictionaries, plus the fixed label texts captured when a
 * label is bound. RefreshBindings writes property instances into value controls, and RefreshLabels
 * writes display names into labels. GenerateVaultUpdateData reads the controls back into parallel
 * id and value arrays for EntityId. Bindings must be made before either refresh or generate finds
 * anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using WelvaVia;

#nullable disable
namespace Talnelia.Autodesk.Vault2025.ObjectEditor;

public class FormControlPropertyBinder
{
    /// <summary>
    /// Label controls mapped to the property whose display name they show.
    /// </summary>
    private Dictionary<Control, PropDef> _labelControls;
    private Dictionary<Control, PropDef> _valueControls;
    /// <summary>
    /// Label texts captured at bind time, which RefreshLabels restores over the display name.
    /// </summary>
    private Dictionary<Control, string> _labelFixedValues;

    public long EntityId { get; set; }

    public FormControlPropertyBinder(long entityId)
    {
      this._labelControls = new Dictionary<Control, PropDef>();
      this._valueControls = new Dictionary<Control, PropDef>();
      this._labelFixedValues = new Dictionary<Control, string>();
      this.EntityId = entityId;
    }

    public void BindProperties(Tuple<string, Control, Control>[] bindData, PropDefInfo[] properties)
    {
      foreach (Tuple<string, Control, Control> data in bindData)
      {
        this.BindProperty(properties.FirstOrDefault<PropDefInfo>(x => x.PropDef.DispName == data.Item1), data.Item2, data.Item3);
      }
    }

    /// <summary>
    /// With track false, the value control is configured but not registered, yet the label is still
    /// added. A duplicate label key makes Dictionary.Add throw, and that is reported below with the
    /// property name.
    /// </summary>
    public void BindProperty(
      PropDefInfo property,
      Control valueControl,
      Control labelControl,
      bool track = true,
      bool labelTextIsFixed = false)
    {
      if (property == null)
        return;
      try
      {
        if (track)
          this.RemovePropertyBinding(property.PropDef, valueControl, labelControl);
        if (valueControl != null)
        {
          if (track)
            this._valueControls.Add(valueControl, property.PropDef);
          if (property.PropDef.Typ == DataType.Numeric)
            valueControl.Validating += new CancelEventHandler(ValueControl_Validating);
          // Only combo boxes without a data source are filled. A blank entry lets the property be
          // left empty, and Sorted keeps it first because an empty string sorts before the others.
          if (valueControl is ComboBox comboBox && comboBox.DataSource == null)
          {
            if (!comboBox.Items.Contains(""))
              comboBox.Items.Add("");
            if (property.ListValArray != null)
            {
              comboBox.Items.AddRange(property.ListValArray);
              comboBox.Sorted = true;
              PropConstr propConstr = null;
              if (property.PropConstrArray != null)
                propConstr = property.PropConstrArray.Where<PropConstr>(x => x.PropConstrTyp == PropConstrTyp.EnforceListOfValues).FirstOrDefault<PropConstr>();
              // The list is enforced only when the EnforceListOfValues constraint value is exactly
              // "true". Any other value leaves the box editable.
              comboBox.DropDownStyle = propConstr != null && propConstr.Val == "true" ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
            else if (property.PropDef.Typ == DataType.Bool)
            {
              // The strings "True" and "False" are used, which bool.TryParse in SetDataboundValue
              // reads back.
              comboBox.Items.Add(bool.TrueString);
              comboBox.Items.Add(bool.FalseString);
              comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
          }
        }
        if (labelControl == null)
          return;
        this._labelControls.Add(labelControl, property.PropDef);
        if (!labelTextIsFixed)
          return;
        this._labelFixedValues.Add(labelControl, labelControl.Text);
      }
      catch (Exception ex)
      {
        throw new Exception("Error binding property: " + property.PropDef.DispName + Environment.NewLine + ex.Message);
      }
    }

    public PropDef[] GetBoundPropertyDefs()
    {
      return this._valueControls.Select<KeyValuePair<Control, PropDef>, PropDef>(x => x.Value).ToArray<PropDef>();
    }

    public Control GetControlBoundToProperty(string propertyDisplayName, bool getValueControl = true)
    {
      // Returns the first match in dictionary order, or null when no control is bound to that
      // name.
      return (getValueControl ? this._valueControls : this._labelControls).Where<KeyValuePair<Control, PropDef>>(x => x.Value.DispName == propertyDisplayName).Select<KeyValuePair<Control, PropDef>, Control>(x => x.Key).FirstOrDefault<Control>();
    }

    public PropDef GetControlPropertyDef(Control valueControl)
    {
      return !this._valueControls.ContainsKey(valueControl) ? null : this._valueControls[valueControl];
    }

    /// <summary>
    /// Removal runs in two stages: first by the given controls, then every control bound to a
    /// property with the same Id.
    /// </summary>
    public void RemovePropertyBinding(PropDef property, Control valueControl, Control labelControl)
    {
      if (valueControl != null && this._valueControls.ContainsKey(valueControl))
      {
        if (this._valueControls[valueControl].Typ == DataType.Numeric)
          valueControl.Validating -= new CancelEventHandler(ValueControl_Validating);
        this._valueControls.Remove(valueControl);
      }
      if (labelControl != null)
      {
        if (this._labelControls.ContainsKey(labelControl))
          this._labelControls.Remove(labelControl);
        if (this._labelFixedValues.ContainsKey(labelControl))
          this._labelFixedValues.Remove(labelControl);
      }
      if (property == null)
        return;
      // The matches are copied with ToArray first, because a dictionary cannot be changed while it
      // is enumerated.
      foreach (KeyValuePair<Control, PropDef> keyValuePair in this._valueControls.Where<KeyValuePair<Control, PropDef>>(x => x.Value.Id == property.Id).ToArray<KeyValuePair<Control, PropDef>>())
        this._valueControls.Remove(keyValuePair.Key);
      foreach (KeyValuePair<Control, PropDef> keyValuePair in this._labelControls.Where<KeyValuePair<Control, PropDef>>(x => x.Value.Id == property.Id).ToArray<KeyValuePair<Control, PropDef>>())
        this._labelControls.Remove(keyValuePair.Key);
    }

    public void RefreshBindings(PropInst[] entityProperties, PropDef[] limitToProperties = null)
    {
      // By default every property present on the entity is refreshed. For example, if the entity
      // has properties 1, 2 and 3 and limitToProperties holds only 2, only controls bound to
      // property 2 are updated.
      long[] limitToPropertyIds = entityProperties.Select<PropInst, long>(x => x.PropDefId).Distinct<long>().ToArray<long>();
      if (limitToProperties != null)
        limitToPropertyIds = limitToProperties.Select<PropDef, long>(x => x.Id).Distinct<long>().ToArray<long>();
      foreach (Control valueControl in this._valueControls.Keys)
      {
        // DefaultIfEmpty supplies a PropInst with EntityId 0 when no instance matches. That
        // placeholder makes the check below skip the control, so it keeps its current text.
        PropInst propInst = entityProperties.Where<PropInst>(x => x.PropDefId == this._valueControls[valueControl].Id && limitToPropertyIds.Contains<long>(x.PropDefId)).DefaultIfEmpty<PropInst>(new PropInst()).FirstOrDefault<PropInst>();
        if (propInst.EntityId != 0L)
        {
          object val = propInst.Val;
          if (!this.SetDataboundValue(valueControl, val))
            valueControl.Text = (val ?? "").ToString();
        }
      }
    }

    public void RefreshLabels()
    {
      foreach (Control labelControl in this._labelControls.Keys)
        labelControl.Text = this._labelControls[labelControl].DispName.Replace("&", "&&");
      foreach (Control fixedLabel in this._labelFixedValues.Keys)
        fixedLabel.Text = this._labelFixedValues[fixedLabel];
    }

    public void GenerateVaultUpdateData(out long[] entityIds, out PropInstParamArray propertyValuesArray)
    {
      List<long> entityIdList = new List<long>();
      List<PropInstParam> propertyValueList = new List<PropInstParam>();
      foreach (Control valueControl in this._valueControls.Keys.ToArray<Control>())
      {
        // The Name and State properties are never sent in this update.
        if (!new string[2]{ "Name", "State" }.Contains<string>(this.GetControlPropertyDef(valueControl).SysName))
        {
          // One entity id is added per property value, so both arrays stay parallel. Three
          // eligible controls give three copies of EntityId and three values.
          entityIdList.Add(this.EntityId);
          object val;
          // Bound combo boxes and check boxes give their value directly. Other controls give
          // trimmed text, and blank text leaves the value null. DateTime text is parsed as local
          // time and converted to UTC, and text that fails to parse is sent as a string.
          if (!this.GetDataboundValue(valueControl, out val) && valueControl.Text.Trim() != "")
          {
            val = valueControl.Text.Trim();
            DateTime result;
            if (this._valueControls[valueControl].Typ == DataType.DateTime && DateTime.TryParse((string) val, out result))
              val = result.ToUniversalTime();
          }
          // Only Environment.NewLine sequences in String values are replaced with a space.
          if (val != null && this._valueControls[valueControl].Typ == DataType.String)
            val = val.ToString().Replace(Environment.NewLine, " ");
          propertyValueList.Add(new PropInstParam()
          {
            PropDefId = this._valueControls[valueControl].Id,
            Val = val
          });
        }
      }
      entityIds = entityIdList.ToArray();
      propertyValuesArray = new PropInstParamArray()
      {
        Items = propertyValueList.ToArray()
      };
    }

    private void ValueControl_Validating(object sender, CancelEventArgs e)
    {
    }

    private bool GetDataboundValue(Control control, out object value)
    {
      // A combo box counts as data-bound only when it has both a BindingContext and a DataSource.
      // In that case its SelectedValue is used as is.
      if (control.BindingContext != null && control is ComboBox && ((ComboBox) control).DataSource != null)
      {
        value = ((ComboBox) control).SelectedValue;
        return true;
      }
      if (control is CheckBox)
      {
        value = ((CheckBox) control).Checked;
        return true;
      }
      value = null;
      return false;
    }

    private bool SetDataboundValue(Control control, object value)
    {
      if (control.BindingContext != null && control is ComboBox comboBox && comboBox.DataSource != null)
      {
        // A null value leaves the current selection unchanged.
        if (value != null && comboBox.SelectedValue != value)
          comboBox.SelectedValue = value;
        return true;
      }
      if (!(control is CheckBox checkBox))
        return false;
      bool result = false;
      // A null or unparsable value leaves the check box unchecked.
      if (value != null && !bool.TryParse(value.ToString(), out result))
        result = false;
      checkBox.Checked = result;
      return true;
    }
}
