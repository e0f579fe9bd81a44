using DE.Velmerix.UniConf.GuiBase.Attributes;
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
	/// <summary>
	/// authentication method
	/// </summary>
	[Flags]
    public enum eNetAuthent
    {
        // kind of authentication
        [InvisibleField]
        NONE = 0,
        /// <summary>
        /// Only TTLS_MSCHAPV2 and PEAP_MSCHAPV2 are visible to the user; the other methods stay
        /// valid but hidden.
        /// </summary>
        [InvisibleField]
        TTLS_PAP = 1,
        [InvisibleField]
        TTLS_CHAP = 2,
        [InvisibleField]
        TTLS_MSCHAP = 4,
        TTLS_MSCHAPV2 = 8,
        PEAP_MSCHAPV2 = 16,

        // not needed, should not appear in GUI!
        [InvisibleField]
        __USES_USERNAME_PASSWORD = 0 | TTLS_PAP | TTLS_CHAP | TTLS_MSCHAP | TTLS_MSCHAPV2 | PEAP_MSCHAPV2,
    }
}
