/*
 * uint-backed behaviour codes with values 0, 1 and 2; there is no Flags attribute.
 */
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    public enum eStartDelayBehavior : uint
    {
        SdfNoMmK15Off  = 0x00000000,
        SdfSkipSdK15Off      = 0x00000001,
        SdfIgnoreK15Off      = 0x00000002,
    }
}
