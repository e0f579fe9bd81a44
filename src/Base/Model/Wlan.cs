using System;
using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Gui.Controller.Transport;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// Security of a <see cref="Wlan"/>: the members and values of the Gui's eWlanSec, which it
    /// is mapped to.
    /// </summary>
    [Flags]
    public enum eWlanSecurity
    {
        NOTHING = 0,
        NONE = 1,
        WEP_OPEN = 2,
        WEP_SHARED = 4,
        WPA_PSK = 8,
        WPA2_PSK = 16,
        WPA_EAP = 32,
        WPA2_EAP = 64,
        __USES_PRESHARED_KEY = WEP_OPEN | WEP_SHARED | WPA_PSK | WPA2_PSK,
        __USES_EAP = WPA_EAP | WPA2_EAP,
    }

    /// <summary>
    /// The wireless LAN interface of a data logger.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Wlan : NetworkDataInterface
    {
        public Wlan()
        {
        }

        [DataMember]
        public eWlanSecurity WlanSecurity { get; set; }

        /// <summary>
        /// The EAP method.
        /// </summary>
        [DataMember]
        public eNetAuthent NetAuthent { get; set; }

        /// <summary>
        /// The pre-shared key.
        /// </summary>
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Ssid { get; set; }

        /// <summary>
        /// The server certificate EAP checks.
        /// </summary>
        [DataMember]
        public string EapServerCert { get; set; }

        [DataMember]
        public string EapUser { get; set; }

        /// <summary>
        /// The anonymous (outer) identity of EAP.
        /// </summary>
        [DataMember]
        public string EapAnonUser { get; set; }

        [DataMember]
        public string EapPassword { get; set; }

        /// <summary>
        /// The data logger probes for the network actively (finds hidden networks).
        /// </summary>
        [DataMember]
        public bool ActiveProbe { get; set; }
    }
}
