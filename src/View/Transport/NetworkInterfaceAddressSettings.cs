using DE.Velmerix.UniConf.Gui.Controller.Transport;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    public class NetworkInterfaceAddressSettings
    {
        readonly TransportConfigCtrl trCfg;
        public NetworkInterfaceAddressSettings(TransportConfigCtrl trConfig)
        {
            trCfg = trConfig;
        }
    }
}
