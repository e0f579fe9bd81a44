using DE.Velmerix.UniConf.Base.Interfaces;
using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Gui.Controller.Intf
{
    /// <summary>
    /// A CAN interface of a measurement configuration; every interface of a configuration is
    /// in use.
    /// </summary>
    public class CanInterfaceCtrl
    {
        private readonly LoggerInterface intf;

        public CanInterfaceCtrl(LoggerInterface intf)
        {
            this.intf = intf;
        }

        public bool Active => true;
        public uint InterfaceNr => intf.InterfaceNumber;
        public bool IsHighSpeed => ((Can)intf.HWInterface).CanType == CanTypeEnumeration.HighSpeed;
        public string Name => intf.Name;
        public bool ActivateFD => false;
        public bool LocalEcho => false;
    }

    /// <summary>
    /// An Ethernet interface of a measurement configuration.
    /// </summary>
    public class EthInterfaceCtrl
    {
        private readonly LoggerInterface intf;

        public EthInterfaceCtrl(LoggerInterface intf)
        {
            this.intf = intf;
        }

        public bool Active => true;
        public uint InterfaceNr => intf.InterfaceNumber;
        public string Name => intf.Name;
    }
}
