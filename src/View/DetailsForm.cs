using System.Windows.Forms;

namespace DE.Velmerix.UniConf.Gui.View
{
    /// <summary>
    /// The document window that a tree element opens for its details.
    /// </summary>
    public class DetailsForm : Form
    {
    }
}
