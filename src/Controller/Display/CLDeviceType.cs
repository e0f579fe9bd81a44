/*
 * Device types; Unknown is zero, so an unset value reads as Unknown.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    public enum CLDeviceType
    {
        Unknown,
        U3
    }
}
