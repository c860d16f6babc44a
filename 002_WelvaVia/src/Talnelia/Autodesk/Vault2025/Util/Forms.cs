/*
 * Fills a ComboBox with the lifecycle states a Vault entity can move to from its current state,
 * plus the current state itself, so the user picks a state by name while the selected value is its
 * id.
 */
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using WIN32 = System.Windows.Forms;

namespace Talnelia.Autodesk.Vault2025.Util
{
    /// <summary>
    /// Common helper methods for Windows Forms
    /// </summary>
    public static class Forms
    {
        /// <summary>
        /// Loads a ComboBox with state changes available for a given state from Vault.
        /// </summary>    
        public static void BindAvailableStateChanges(long currentStateId, LfCycDef[] lifeCycles, long[] allowedStateChanges, ComboBox comboBox)
        {
            var lifeCycle = API.GetLifeCycleContainingStateId(currentStateId, lifeCycles);

            // Keys are target state ids and values are the shown names; ToDictionary throws if two
            // allowed transitions lead to the same state.
            var stateChanges = API.GetLifeCycleTransitionsAllowed(currentStateId, lifeCycles, allowedStateChanges)
                .ToDictionary(x => x.Value.ToId, x => x.Key);
            stateChanges.Add(currentStateId, lifeCycle.StateArray.First(x => x.Id == currentStateId).DispName);

            var state = comboBox.Text;
            if (!stateChanges.ContainsValue(state))
            {
                // Keeps text the box already showed selectable, under id 0, so it isn't lost when
                // the list is rebound.
                stateChanges.Add(0, state);
            }

            comboBox.DataSource = new WIN32.BindingSource(stateChanges, null);
            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.DropDownWidth = 300;

            // Setting the data source changes the selection, so the earlier text is set again to
            // reselect it.
            comboBox.Text = state;
        }
    }
}
