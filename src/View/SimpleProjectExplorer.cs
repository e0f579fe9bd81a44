using System.Windows.Forms;

namespace DE.Velmerix.UniConf.Gui.View
{
    /// <summary>
    /// The project explorer of the main window: a tree of the project summary's nodes.
    /// </summary>
    public class SimpleProjectExplorer : UserControl
    {
        private readonly TreeView tree;

        public SimpleProjectExplorer()
        {
            tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            Controls.Add(tree);
        }
    }
}
