/*
 * Holds one form binding: the Vault property name, the control for its value and its label
 * control, plus flags for required input, date normalizing and label sync, the last on by default.
 */
using System;
using System.Windows.Forms;

namespace Talnelia.Autodesk.Vault2025.ObjectEditor
{
    public class FormPropertyBindingDefinition
    {
        public String PropertyName;
        public Control DataControl;
        public Control LabelControl;

        public Boolean Required;
        public Boolean NormalizeDate;
        public Boolean SyncLabelWithPropertyName = true;

        public FormPropertyBindingDefinition(String propertyName, Control dataControl, Control labelControl)
        {
            PropertyName = propertyName;
            DataControl = dataControl;
            LabelControl = labelControl;
        }
    }
}
