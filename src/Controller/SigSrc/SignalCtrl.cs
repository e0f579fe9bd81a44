namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// A signal or channel of a group; its model is the channel.
    /// </summary>
    public class SignalCtrl
    {
        public object Model { get; }
    }

    /// <summary>
    /// A device read through a measurement protocol.
    /// </summary>
    public class ProtocolDeviceCtrl
    {
        public string SeedKeyDll { get; }
        public BlockReadCtrl BlockRead { get; }
    }

    /// <summary>
    /// Reading memory blocks of a protocol device.
    /// </summary>
    public class BlockReadCtrl
    {
        public bool Active { get; }
    }

    public class CcpDeviceCtrl : ProtocolDeviceCtrl
    {
    }

    public class XcpDeviceCtrl : ProtocolDeviceCtrl
    {
        public bool UsesSeparateInterface { get; }

        /// <summary>
        /// The CAN or Ethernet interface the device is reached on.
        /// </summary>
        public object Interface { get; }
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
