/*
 * Exposes read-only text describing the currently selected row.
 */
namespace DE.Velmerix.UniConf.Gui.View.Components
{
    public interface ISelectedRowInfo
    {
        string SelectedRowInfoText {
            get;
        }
        
    }
}
