using System;
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Intf
{
    /// <summary>
    /// Enum for possible IP-Modes
    /// </summary>
    public enum eIpMode
    {
        /// <summary>
        /// Static is 0, so it is the value of an enum that has not been set.
        /// </summary>
        Static,
        Dhcp,
        /// <summary>
        /// DhcpFB is hidden from the user but remains a valid value.
        /// </summary>
        [InvisibleField]
        DhcpFB,
        AutoIp,
    }
}
