using System.Windows.Forms;

namespace DE.Velmerix.UniConf.Gui.View
{
    /// <summary>
    /// The pane of the main window that holds the project tree.
    /// </summary>
    public class ExplorerPane : UserControl
    {
        /// <summary>
        /// The main window the pane sits in.
        /// </summary>
        public Form MainAppWindow => FindForm();
    }
}
