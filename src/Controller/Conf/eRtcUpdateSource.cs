/*
 * Sources for updating the real-time clock; only NTP and CanMessage are left visible.
 */
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    public enum eRtcUpdateSource
    {
        [InvisibleField]
        Undefined = 0,
        NTP = 1,
        [InvisibleField]
        GPS = 2,
        CanMessage = 3,
        [InvisibleField]
        Signal = 4
    }
}
