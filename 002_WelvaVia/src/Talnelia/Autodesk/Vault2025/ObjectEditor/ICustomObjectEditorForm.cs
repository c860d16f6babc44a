using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talnelia.Autodesk.Vault2025.ObjectEditor
{
    /// <summary>
    /// A form that edits one custom object through a CustomObjectEditor; its implementer must also
    /// be a Windows Forms Form.
    /// </summary>
    public interface ICustomObjectEditorForm
    {
        CustomObjectEditor Editor { get; set; }
        Color RequiredFieldColor { get; set; }
        Control NameControl { get; }
        IEnumerable<FormPropertyBindingDefinition> GetPropertyBindings();
        void Initialize();
    }
}
