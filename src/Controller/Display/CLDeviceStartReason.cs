/*
 * Reasons a device can report for starting; Unknown is zero, the default.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    public enum CLDeviceStartReason
    {
        Unknown,
        PowerSupply,
        Ignition,
        RtcAlarm,
        CanActivity,
        EthActivity
    }
}
