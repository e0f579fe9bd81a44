/*
 * Connection and run states of a device link; None is zero, the unset value.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    public enum eConnectionStatus
    {
        None,
        Disconnected,
        Connecting,
        Disconnecting,
        Connected,
        Starting,
        Stopping,
        Running
    }
}
