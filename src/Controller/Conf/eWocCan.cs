/*
 * Bit flags for CAN channels 1 to 12, with the same values and hidden range masks as the FD CAN
 * enumeration except for CAN5to8.
 */
using System;

using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    [Flags]
    public enum eWocCan
    {
        [InvisibleField]
        None    = 0,
        CAN1    = 1,
        CAN2    = 2,
        CAN3    = 4,
        CAN4    = 8,
        CAN5    = 16,
        CAN6    = 32,
        CAN7    = 64,
        CAN8    = 128,
        CAN9    = 256,
        CAN10   = 512,
        CAN11   = 1024,
        CAN12   = 2048,

        [InvisibleField]
        CAN1to4 = 0x000f,
        [InvisibleField]
        CAN1to8 = 0x00ff,
        [InvisibleField]
        CAN1to9 = 0x1ff,
        [InvisibleField]
        CAN1to12 = 0x0FFF
    }
}
