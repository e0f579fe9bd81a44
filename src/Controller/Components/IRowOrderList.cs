/*
 * Contract for a list whose rows can be dragged, copied, pasted, pasted as links and deleted. Data
 * travels as a Windows Forms IDataObject. The capability checks return an int, and the target
 * check also reports through an out flag whether the data came from the same source.
 */
using System.Windows.Forms;
using DE.Velmerix.UniConf.Gui.Controller.Conf;

namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    public interface IRowOrderList
    {
        int  CheckDataSourceCaps(RowOrderListInfo info);
        int  CheckDataTargetCaps(IDataObject dOb, out bool sameSource);
        bool PasteLinkDataEnabled();
        bool DelData(RowOrderListInfo info);
        bool PasteData(IDataObject dOb, int row);
        bool PasteLinkData(IDataObject dOb, int row);

        string Name { get; }
        ConfigurationCtrl OwningConfig { get; }

        IDataObject ExportDragDrop(RowOrderListInfo info);
        IDataObject ExportClipboard(RowOrderListInfo info);
    }
}
