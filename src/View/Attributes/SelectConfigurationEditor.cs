using System.Drawing.Design;

namespace DE.Velmerix.UniConf.Gui.View.Attributes
{
    public class SelectConfigurationEditor : UITypeEditor
    {
    }
}
