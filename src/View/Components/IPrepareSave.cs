/*
 * A component asked to prepare before a save; PrepareSave returns a bool.
 */
using System.ComponentModel;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    public interface IPrepareSave : System.ComponentModel.IComponent
    {
        bool PrepareSave();
    }
}
