namespace DE.Velmerix.UniConf.Gui.View
{
    /// <summary>
    /// A tree element whose name is a fixed internal key ("Prjs", "DLgs", "TCnv"), not shown in
    /// the property grid.
    /// </summary>
    public class TreeElementFixedName : TreeElement
    {
        public TreeElementFixedName(TreeElement parent) : base(parent)
        {
            nameHidden = true;
        }
    }
}
