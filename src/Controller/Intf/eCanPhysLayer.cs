/*
 * Bit flags for CAN physical layers, so one value can hold several layers; each member owns a
 * single bit from 0 to 11.
 */
using System;
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Intf
{
    [Flags]
    public enum eCanPhysLayer
    {
        HighSpeed              = 1 << 0, // 0x001
        LowSpeed               = 1 << 1, // 0x002
        FlexDataRate           = 1 << 2, // 0x004

        /// <summary>
        /// Bits 3 to 5 are the WoC members, separate bits from HighSpeed, LowSpeed and
        /// FlexDataRate, so any of them can be combined with the base layers.
        /// </summary>
        HighSpeed_WoC          = 1 << 3, // 0x008
        LowSpeed_WoC           = 1 << 4, // 0x010
        HighSpeed_WoC_FD       = 1 << 5, // 0x020

        /// <summary>
        /// Every member from bit 6 upward carries InvisibleField; only bits 0 to 5 lack it.
        /// </summary>
        [InvisibleField]
        HighSpeesLP            = 1 << 6, // 0x040
        [InvisibleField]
        TruckTrailerFT         = 1 << 7, // 0x080

        [InvisibleField]
        IsoBus                 = 1 << 8, // 0x100
        [InvisibleField]
        SaeSTP                 = 1 << 9, // 0x200
        [InvisibleField]
        SaeUTP                 = 1 << 10, // 0x400
        [InvisibleField]
        SingleWire             = 1 << 11 // 0x800
    }
}
