/*
 * Device variants, with Unknown at zero as the value of any unset field.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    public enum CLDeviceVariant
    {
        Unknown,
        STD,
        ETH
    }
}
