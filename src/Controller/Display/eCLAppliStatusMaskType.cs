/*
 * Bit mask of application status flags, so several conditions can be held at once in one value,
 * from card and configuration problems to bus errors, shutdown and firmware update.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    [Flags]
    public enum eCLAppliStatusMaskType : uint
    {
        /// <summary>
        /// Idle is zero, meaning no bit set, so HasFlag(Idle) is true for every value and cannot
        /// test for idleness.
        /// </summary>
        Idle                 = 0x00000000,
        ValidCard            = 0x00000001,
        InvalidCard          = 0x00000002,
        InvalidContainer     = 0x00000004,
        InvalidCardVersion   = 0x00000008,
        InvalidFwVersion     = 0x00000010,
        InvalidOption        = 0x00000020,
        /* 0x00000040 removed */
        InvalidConfig        = 0x00000080,
        LicenseMissing       = 0x00000100,
        AccessDenied         = 0x00000200,
        /* 0x00001000 removed */
        EthReceiveError      = 0x00002000,
        EthFrameLost         = 0x00004000,
        ProtocolError        = 0x00008000,
        CanBusError          = 0x00010000,
        CanMessageLost       = 0x00020000,
        CardFifoOverflow     = 0x00040000,
        InvalidSystem        = 0x00080000,
        /* 0x00100000 removed */
        /* 0x00200000 removed */
        Shutdown             = 0x40000000,
        /// <summary>
        /// FwUpdate uses the top bit, 0x80000000, which does not fit in int; that is why the enum
        /// is based on uint.
        /// </summary>
        FwUpdate             = 0x80000000
    }
}
