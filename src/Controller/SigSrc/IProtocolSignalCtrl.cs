/*
 * A signal control that also exposes its SignalSourceCtrl and an ASAM Module.
 */
using DE.Velmerix.UniConf.Base.Model.Protocols.Asam;

namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    public interface IProtocolSignalCtrl : ISignalCtrl
    {
        SignalSourceCtrl SignalSource { get; }

        Module Module { get; }

    }
}
