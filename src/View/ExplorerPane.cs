using System.Drawing;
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

        /// <summary>
        /// Node fonts: bold for the default item, italic for an empty list.
        /// </summary>
        public Font NodeFontBold => nodeFontBold ?? (nodeFontBold = new Font(Font, FontStyle.Bold));
        public Font NodeFontSl => nodeFontSl ?? (nodeFontSl = new Font(Font, FontStyle.Italic));

        private Font nodeFontBold;
        private Font nodeFontSl;

        /// <summary>
        /// Shows the element in the property grid of the main window.
        /// </summary>
        public virtual void ShowProperties(TreeElement element)
        {
        }
    }
}
