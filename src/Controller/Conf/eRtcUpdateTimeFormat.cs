/*
 * Time-format choices; MaxVal is hidden and equals Special1, which is 1.
 */
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{   
    public enum eRtcUpdateTimeFormat
    {
        Standard,
        Special1,
        [InvisibleField]
        MaxVal = Special1,

    }
}
