using System.ComponentModel;
using System.Data;

using DE.Velmerix.UniConf.Gui.Controller;

namespace DE.Velmerix.UniConf.Gui.View.Attributes
{
    /// <summary>
    /// Drop-down list of the measurement configurations of the open project summary
    /// (<see cref="CompleteControl.ConfigsTable"/>): shows their names, sets the chosen
    /// ConfigurationCtrl.
    /// </summary>
    public class SelectConfigurationEditor : ComboboxDataEditor
    {
        protected override DataTable Table(ITypeDescriptorContext context)
        {
            return CompleteControl.GetInstance().ConfigsTable;
        }
    }
}
