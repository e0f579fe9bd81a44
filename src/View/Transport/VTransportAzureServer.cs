using DE.Velmerix.UniConf.Gui.Controller.Transport;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    public class VTransportAzureServer
    {
        readonly TransportConfigCtrl trCfg;
        public VTransportAzureServer(TransportConfigCtrl trConfig)
        {
            trCfg = trConfig;
        }
    }
}
