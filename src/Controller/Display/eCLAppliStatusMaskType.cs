using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    /// <summary>
    /// Each bit is a separate condition, so several can be set at once, and Idle (0) means no bit
    /// is set.
    /// </summary>
    [Flags]
    public enum eCLAppliStatusMaskType : uint
    {
        Idle                 = (uint)0x00000000,
        ValidCard            = (uint)0x00000001,
        InvalidCard          = (uint)0x00000002,
        InvalidContainer     = (uint)0x00000004,
        InvalidCardVersion   = (uint)0x00000008,
        InvalidFwVersion     = (uint)0x00000010,
        InvalidOption        = (uint)0x00000020,
        /* 0x00000040 removed */
        InvalidConfig        = (uint)0x00000080,
        LicenseMissing       = (uint)0x00000100,
        AccessDenied         = (uint)0x00000200,
        /* 0x00001000 removed */
        EthReceiveError      = (uint)0x00002000,
        EthFrameLost         = (uint)0x00004000,
        ProtocolError        = (uint)0x00008000,
        CanBusError          = (uint)0x00010000,
        CanMessageLost       = (uint)0x00020000,
        CardFifoOverflow     = (uint)0x00040000,
        InvalidSystem        = (uint)0x00080000,
        /* 0x00100000 removed */
        /* 0x00200000 removed */
        Shutdown             = (uint)0x40000000,
        FwUpdate             = (uint)0x80000000
    }
}
