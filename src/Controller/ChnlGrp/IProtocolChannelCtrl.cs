/*
 * Declares the contract for a protocol channel controller. On top of the protocol signal contract
 * it adds a DAQ list selection, element size, error text, owning device controller and an optional
 * index with its validity and notification.
 */
using DE.Velmerix.UniConf.Base.Model.Protocols.Asam;
using DE.Velmerix.UniConf.Gui.Controller.SigSrc;

namespace DE.Velmerix.UniConf.Gui.Controller.ChnlGrp
{
    public interface IProtocolChannelCtrl
         : IProtocolSignalCtrl
    {
        DaqList DaqList { get; set; }
        void SetPreferredDaqList();
        int ElementSize { get; }
        string ProtocolError { get; set; }

        ProtocolDeviceCtrl DeviceCtrl { get; }

        bool IsIndexed { get; }
        int Index { get; set; }
        bool IsIndexValid { get; }
        Notification IndexNotification { get; }
    }
}
