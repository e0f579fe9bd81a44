/*
 * CAN speed choices with fixed values 0 to 2; only FlexDataRate carries InvisibleField.
 */
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Intf
{
    public enum eSpeedType
    {
        HighSpeed = 0, LowSpeed = 1,
        [InvisibleField]
        FlexDataRate = 2
    }
}
