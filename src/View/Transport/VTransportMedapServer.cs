/*
 * Exposes the Medap server settings of a TransportConfigCtrl in a property grid, and holds no
 * state besides the controller. Each property reads or writes the controller directly. The three
 * auxiliary-server properties are shown only while MdpHasAuxServer is true, which the
 * ShowAuxServer provider decides.
 */
using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    /// <summary>
    /// Wraps the Medap Server settings and provides UI styling
    /// </summary>
    [TypeConverter(typeof(DynamicPropertyConverter))]
    [GlobalizedType(typeof(VTransportConfig))]
    public class VTransportMedapServer
    {
        /// <summary>
        /// Edits go straight into this controller, so there is nothing to commit or roll back.
        /// </summary>
        readonly TransportConfigCtrl trCfg;
        public VTransportMedapServer(TransportConfigCtrl trConfig)
        {
            trCfg = trConfig;
        }
        
        [PropertyOrder(100)]
        [DisplayName("MdpHost")]
        public string Host
        {
            get { return trCfg.MdpHost; }
            set { trCfg.MdpHost = value; }
        }

        [PropertyOrder(110)]
        [DisplayName("MdpPort")]
        public uint Port
        {
            get { return trCfg.MdpPort; }
            set { trCfg.MdpPort = value; }
        }

        [PropertyOrder(120)]
        [DisplayName("MdpBasePath")]
        public string BasePath
        {
            get { return trCfg.MdpBasePath; }
            set { trCfg.MdpBasePath = value; }
        }

        [PropertyOrder(130)]
        [DisplayName("MdpHasAuxServer")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        public bool HasAuxServer
        {
            // Changing this flag shows or hides the three Aux properties the next time
            // ShowAuxServer runs.
            get { return trCfg.MdpHasAuxServer; }
            set { trCfg.MdpHasAuxServer = value; }
        }

        [PropertyOrder(140)]
        [DisplayName("MdpAuxHost")]
        [PropertyAttributesProvider("ShowAuxServer")]
        public string AuxHost
        {
            get { return trCfg.MdpAuxHost; }
            set { trCfg.MdpAuxHost = value; }
        }

        [PropertyOrder(150)]
        [DisplayName("MdpAuxPort")]
        [PropertyAttributesProvider("ShowAuxServer")]
        public uint AuxPort
        {
            get { return trCfg.MdpAuxPort; }
            set { trCfg.MdpAuxPort = value; }
        }

        [PropertyOrder(160)]
        [DisplayName("MdpAuxBasePath")]
        [PropertyAttributesProvider("ShowAuxServer")]
        public string AuxBasePath
        {
            get { return trCfg.MdpAuxBasePath; }
            set { trCfg.MdpAuxBasePath = value; }
        }
        
        public override string ToString()
        {
            // The object gives an empty string wherever it is shown as a value.
            return string.Empty;
        }
        
        [PropertyAttributesProvider("ShowAuxServer")]
        public void ShowAuxServer(PropertyAttributes a)
        {
            // For example, if HasAuxServer is false, AuxHost, AuxPort and AuxBasePath are all
            // hidden.
            a.IsBrowsable = trCfg.MdpHasAuxServer;
        }
    }
}
