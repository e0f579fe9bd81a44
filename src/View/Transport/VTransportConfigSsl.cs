/*
 * Shows the SSL transport settings in a property grid, and every property reads and writes the
 * shared TransportConfigSslCtrl directly. Attribute-provider methods build on each other to decide
 * visibility. RemoteCfg requires UseAnyNetwork and hides the banned names. IndirectCfg also
 * requires a non-null SecureHost. IndirectCfgIp also requires DynamicIP to be off. The
 * controller's TConfigSslChanged event triggers Update, which refreshes the base view and re-runs
 * Init(false), and Dispose removes that handler again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    class VTransportConfigSsl : VTransportConfig
    {
        /// <summary>
        /// The same controller is also passed to the base constructor, so the base view and these
        /// properties work on one object.
        /// </summary>
        readonly TransportConfigSslCtrl trConfig;
        
        /// <summary>
        /// these properties are banned from showing up on the remote server configuration
        /// </summary>
        HashSet<string> bannedProperties;

        public VTransportConfigSsl(VTransportConfigs parent, TransportConfigSslCtrl trConfig) : base(parent, trConfig)
        {
            this.trConfig = trConfig;
            // The controller keeps a reference to this view through this handler until Dispose
            // removes it, and it calls Update on every SSL change.
            trConfig.TConfigSslChanged += trConfig_TConfigChanged;
            // RemoteCfg matches these against PropertyAttributes.Name, so properties with these
            // names stay hidden even when UseAnyNetwork is on.
            bannedProperties = new HashSet<string>() {"Host", "Port", "BaseDir", "Username", "Password", "HostIP"};
            hideServerType = true;
            hideForceModemUpdate = true;
        }

        void trConfig_TConfigChanged(object sender, TransportConfigEventArgs e)
        {
            Update();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                trConfig.TConfigSslChanged -= trConfig_TConfigChanged;
            base.Dispose(disposing);
        }

        public override void Update()
        {
            base.Update();
            Init(false);
        }

        [PropertyOrder(1501)]
        [DisplayName("IndirectEncryption")]
        [Category("Storage")]
        [PropertyAttributesProvider("RemoteCfg")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        public bool Indirect
        {
            // Any non-null SecureHost counts as indirect, including an empty string; only null
            // turns it off.
            get { return trConfig.SecureHost != null; }
            set
            {
                // Turning this on keeps a non-empty SecureHost as it is and replaces null or ""
                // with 127.0.0.1. Turning it off sets null, which also hides every IndirectCfg
                // property.
                if (value)
                {
                    // setting to empty value falls back to default
                    if (string.IsNullOrEmpty(trConfig.SecureHost))
                        trConfig.SecureHost = "127.0.0.1";
                }
                else
                {
                    trConfig.SecureHost = null;
                }
            }
        }

        [PropertyOrder(1503)]
        [DisplayName("FtpHostDynamicIP")]
        [Category("Storage")]
        [PropertyAttributesProvider("RemoteCfg")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        public bool DynamicIP
        {
            get { return trConfig.DynamicIP; }
            set { trConfig.DynamicIP = value; }
        }

        [PropertyOrder(1510)]
        [DisplayName("SecureHost")]
        [Category("Storage")]
        [PropertyAttributesProvider("IndirectCfg")]
        public string SecureHost
        {
            get { return trConfig.SecureHost; }
            set { trConfig.SecureHost = value; }
        }
        
        [PropertyOrder(1511)]
        [DisplayName("SecureHostIP")]
        [Category("Storage")]
        [PropertyAttributesProvider("IndirectCfgIp")]
        public string SecureHostIP
        {
            get { return trConfig.SecureHostIP; }
            set { trConfig.SecureHostIP = value; }
        }

        [PropertyOrder(1520)]
        [DisplayName("SecurePort")]
        [Category("Storage")]
        [PropertyAttributesProvider("IndirectCfg")]
        public uint SecurePort
        {
            get { return trConfig.SecurePort; }
            set { trConfig.SecurePort = value; }
        }

        [PropertyOrder(1530)]
        [DisplayName("DataHost")]
        [Category("Storage")]
        [PropertyAttributesProvider("RemoteCfg")]
        public string DataHost
        {
            get { return trConfig.DataHost; }
            set { trConfig.DataHost = value; }
        }
        
        [PropertyOrder(1531)]
        [DisplayName("DataHostIP")]
        [Category("Storage")]
        [PropertyAttributesProvider("NeedsStaticIP")]
        public string DataHostIP
        {
            // This edits the controller's HostIP, the same field the simple-server view shows as
            // FtpHostIP.
            get { return trConfig.HostIP; }
            set { trConfig.HostIP = value; }
        }

        [PropertyOrder(1540)]
        [DisplayName("DataPort")]
        [Category("Storage")]
        [PropertyAttributesProvider("RemoteCfg")]
        public uint DataPort
        {
            get { return trConfig.DataPort; }
            set { trConfig.DataPort = value; }
        }
        
        [PropertyAttributesProvider("RemoteCfg")]
        public override void RemoteCfg(PropertyAttributes a)
        {
            // For example, with UseAnyNetwork true, "DataHost" is shown and "Host" is hidden. With
            // UseAnyNetwork false, every RemoteCfg property is hidden.
            a.IsBrowsable = trConfig.UseAnyNetwork && !bannedProperties.Contains(a.Name);
        }
        
        [PropertyAttributesProvider("IndirectCfg")]
        public virtual void IndirectCfg(PropertyAttributes a)
        {
            // RemoteCfg must run first because the next line ANDs onto its result. A property
            // stays visible only if the network is in use, its name is not banned and SecureHost
            // is set.
            RemoteCfg(a);
            a.IsBrowsable = trConfig.SecureHost!=null && a.IsBrowsable;
        }
        
        [PropertyAttributesProvider("IndirectCfgIp")]
        public virtual void IndirectCfgIp(PropertyAttributes a)
        {
            IndirectCfg(a);
            // SecureHostIP appears only when UseAnyNetwork is on, SecureHost is non-null and
            // DynamicIP is false. Setting DynamicIP to true hides it.
            a.IsBrowsable = !trConfig.DynamicIP && a.IsBrowsable;
        }


        [PropertyAttributesProvider("ShowSimpleServer")]
        public override void ShowSimpleServer(PropertyAttributes a)
        {
            // The SSL variant never shows the nested simple-server settings, whatever the
            // configuration holds.
            a.IsBrowsable = false;
        }

        [PropertyAttributesProvider("ShowMedapServer")]
        public override void ShowMedapServer(PropertyAttributes a)
        {
            a.IsBrowsable = false;
        }
    }
}
