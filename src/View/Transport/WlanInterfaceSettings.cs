/*
 * Presents the WLAN settings of a TransportConfigCtrl as property-grid rows, with each getter and
 * setter passing straight to the controller. The security method decides which rows show.
 * UsesPresharedKey and UsesEap are bound by name through PropertyAttributesProvider and test bits
 * of the WlanSec value, so the key row and the five EAP rows appear or hide as Security changes.
 */
using System.ComponentModel;

using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    /// <summary>
    /// Wraps the WLAN settings (network, security, pre-shared key or EAP login) and provides UI
    /// styling
    /// </summary>
    [TypeConverter(typeof(DynamicPropertyConverter))]
    [GlobalizedType(typeof(VTransportConfig))]
    public class WlanInterfaceSettings
    {
        readonly TransportConfigCtrl trCfg;
        public WlanInterfaceSettings(TransportConfigCtrl trConfig)
        {
            trCfg = trConfig;
        }

        [PropertyOrder(100)]
        [DisplayName("WlanSsid")]
        public string Ssid
        {
            get { return trCfg.WlanSsid; }
            set { trCfg.WlanSsid = value; }
        }

        [PropertyOrder(110)]
        [DisplayName("WlanActiveProbing")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        public bool ActiveProbing
        {
            // Shown and edited as yes/no through BoolYesNoConverter.
            get { return trCfg.WlanActiveProbing; }
            set { trCfg.WlanActiveProbing = value; }
        }

        /// <summary>
        /// A change clears the key and the EAP login, so the rows below follow the new choice.
        /// </summary>
        [PropertyOrder(120)]
        [DisplayName("WlanSec")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public eWlanSec Security
        {
            get { return trCfg.WlanSec; }
            // The providers below read WlanSec from the controller rather than this property, so
            // whatever the controller keeps after the write decides which rows are shown.
            set { trCfg.WlanSec = value; }
        }

        [PropertyOrder(130)]
        [DisplayName("WlanKey")]
        [PasswordPropertyText(true)]
        [PropertyAttributesProvider("UsesPresharedKey")]
        public string Key
        {
            // PasswordPropertyText masks the key in the grid, as it does EapPassword.
            get { return trCfg.WlanKey; }
            set { trCfg.WlanKey = value; }
        }

        [PropertyOrder(140)]
        [DisplayName("NetAuthent")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [PropertyAttributesProvider("UsesEap")]
        public eNetAuthent NetAuthent
        {
            // This is the first of the five rows bound to UsesEap: the method, user, password,
            // anonymous user and server certificate show or hide together.
            get { return trCfg.NetAuthent; }
            set { trCfg.NetAuthent = value; }
        }

        [PropertyOrder(150)]
        [DisplayName("EapUser")]
        [PropertyAttributesProvider("UsesEap")]
        public string EapUser
        {
            get { return trCfg.EapUser; }
            set { trCfg.EapUser = value; }
        }

        [PropertyOrder(160)]
        [DisplayName("EapPassword")]
        [PasswordPropertyText(true)]
        [PropertyAttributesProvider("UsesEap")]
        public string EapPassword
        {
            get { return trCfg.EapPassword; }
            set { trCfg.EapPassword = value; }
        }

        [PropertyOrder(170)]
        [DisplayName("EapAnonUser")]
        [PropertyAttributesProvider("UsesEap")]
        public string EapAnonUser
        {
            get { return trCfg.EapAnonUser; }
            set { trCfg.EapAnonUser = value; }
        }

        [PropertyOrder(180)]
        [DisplayName("EapServerCert")]
        [PropertyAttributesProvider("UsesEap")]
        public string EapServerCert
        {
            get { return trCfg.EapServerCert; }
            set { trCfg.EapServerCert = value; }
        }

        public override string ToString()
        {
            // Returns empty text, so the object's own row carries no summary.
            return string.Empty;
        }

        /// <summary>
        /// Each test is a bitwise AND with one marker flag of eWlanSec, so the key row and the EAP
        /// rows are decided independently of each other.
        /// </summary>
        [PropertyAttributesProvider("UsesPresharedKey")]
        public void UsesPresharedKey(PropertyAttributes a)
        {
            // The key is asked for only by the pre-shared key methods.
            a.IsBrowsable = (trCfg.WlanSec & eWlanSec.__USES_PRESHARED_KEY) != 0;
        }

        /// <summary>
        /// Any nonzero AND result counts, whatever other bits WlanSec carries.
        /// </summary>
        [PropertyAttributesProvider("UsesEap")]
        public void UsesEap(PropertyAttributes a)
        {
            // The EAP method and login are asked for only by the EAP methods.
            a.IsBrowsable = (trCfg.WlanSec & eWlanSec.__USES_EAP) != 0;
        }
    }
}
