using DE.Velmerix.UniConf.Gui.Controller.Transport;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    public class WlanInterfaceSettings
    {
        readonly TransportConfigCtrl trCfg;
        public WlanInterfaceSettings(TransportConfigCtrl trConfig)
        {
            trCfg = trConfig;
        }
    }
}
