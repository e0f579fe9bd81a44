using DE.Velmerix.UniConf.Gui.Controller.Conv;

namespace DE.Velmerix.UniConf.Gui.View.Conv
{
    /// <summary>
    /// Tree node of a project's conversions.
    /// </summary>
    public class VConversions : TreeElementFixedName
    {
        private readonly ConversionsCtrl convs;

        public VConversions(TreeElement parent, ConversionsCtrl convs) : base(parent)
        {
            this.convs = convs;
        }
    }
}
