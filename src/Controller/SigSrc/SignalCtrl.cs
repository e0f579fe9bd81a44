using DE.Velmerix.UniConf.Gui.Controller.Components;

namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// A signal or channel of a group; its model is the channel.
    /// </summary>
    public class SignalCtrl
    {
        public object Model { get; set; }
    }

    /// <summary>
    /// A device read through a measurement protocol.
    /// </summary>
    public class ProtocolDeviceCtrl
    {
        public string SeedKeyDll { get; set; }
        public BlockReadCtrl BlockRead { get; set; }
    }

    /// <summary>
    /// Reading memory blocks of a protocol device.
    /// </summary>
    public class BlockReadCtrl : IHasActive
    {
        public bool Active { get; set; }
    }

    public class CcpDeviceCtrl : ProtocolDeviceCtrl
    {
    }

    public class XcpDeviceCtrl : ProtocolDeviceCtrl
    {
        public bool UsesSeparateInterface { get; set; }

        /// <summary>
        /// The CAN or Ethernet interface the device is reached on.
        /// </summary>
        public object Interface { get; set; }
    }

    /// <summary>
    /// Where signals are described (a database or protocol description file).
    /// </summary>
    public class SignalSourceCtrl
    {
    }

    /// <summary>
    /// The CAN identifiers a consumer uses.
    /// </summary>
    public class CanIdOverview
    {
    }
}
