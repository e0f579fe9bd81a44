/*
 * Presents the Azure blob storage target of a TransportConfigCtrl as property-grid rows: account,
 * container, base path and SAS token. Each value is read from and written straight to the
 * controller, with no copy and no check here.
 */
using System.ComponentModel;

using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    /// <summary>
    /// Wraps the Azure blob storage settings and provides UI styling
    /// </summary>
    [TypeConverter(typeof(DynamicPropertyConverter))]
    [GlobalizedType(typeof(VTransportConfig))]
    public class VTransportAzureServer
    {
        /// <summary>
        /// Holds no values of its own; the controller keeps all of them.
        /// </summary>
        readonly TransportConfigCtrl trCfg;
        public VTransportAzureServer(TransportConfigCtrl trConfig)
        {
            trCfg = trConfig;
        }

        [PropertyOrder(100)]
        [DisplayName("AzureAccount")]
        public string Account
        {
            get { return trCfg.AzureAccount; }
            set { trCfg.AzureAccount = value; }
        }

        [PropertyOrder(110)]
        [DisplayName("AzureContainer")]
        public string Container
        {
            get { return trCfg.AzureContainer; }
            set { trCfg.AzureContainer = value; }
        }

        [PropertyOrder(120)]
        [DisplayName("AzureBasePath")]
        public string BasePath
        {
            get { return trCfg.AzureBasePath; }
            set { trCfg.AzureBasePath = value; }
        }

        /// <summary>
        /// PasswordPropertyText makes the grid mask the token while it is shown and typed; the
        /// value itself is passed on unchanged.
        /// </summary>
        [PropertyOrder(130)]
        [DisplayName("AzureSASToken")]
        [PasswordPropertyText(true)]
        public string SASToken
        {
            get { return trCfg.AzureSASToken; }
            set { trCfg.AzureSASToken = value; }
        }

        public override string ToString()
        {
            // Returns empty text, so the object's own row carries no summary.
            return string.Empty;
        }
    }
}
