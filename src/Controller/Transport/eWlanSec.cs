using DE.Velmerix.UniConf.GuiBase.Attributes;
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
	/// <summary>
	/// Possible WLAN encryption methods
	/// </summary>
    [Flags]
    public enum eWlanSec
    {
        /// <summary>
        /// Only WPA2_PSK and WPA2_EAP are visible to the user; the other methods remain valid
        /// values.
        /// </summary>
        [InvisibleField]
        NOTHING = 0,

        // Considered unsufficient:
        [InvisibleField]
        NONE = 1,
        [InvisibleField]
        WEP_OPEN = 2,
        [InvisibleField]
        WEP_SHARED = 4,

        // Preshared key:
        [InvisibleField]
        WPA_PSK = 8,
        WPA2_PSK = 16,

        // Extensible Authentication Protocol:
        [InvisibleField]
        WPA_EAP = 32,
        WPA2_EAP = 64,

        // not needed, should not appear in GUI!
        [InvisibleField]
        __USES_PRESHARED_KEY = 0 | WEP_OPEN | WEP_SHARED | WPA_PSK | WPA2_PSK,
        /// <summary>
        /// NONE (bit 1) belongs to neither mask, so it needs no credential.
        /// </summary>
        [InvisibleField]
        __USES_EAP = 0 | WPA_EAP | WPA2_EAP,
    }
}
