/*
 * Exposes the simple-server settings of a TransportConfigCtrl, such as host, port, credentials and
 * FTPS options, in a property grid. Every property reads or writes the controller. The username
 * and password setters catch ArgumentException and show a warning whose owner is the given form
 * and whose text comes from the given resource manager. Provider methods control visibility in
 * steps: the FTPS items need ServerType.ServerFtps, VerifyServerUri also needs VerifyServerCert,
 * and the root CA also needs UseDeviceCert off. HostIP needs a connection type other than NONE and
 * DynamicIP off.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.Gui.View.Attributes;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    /// <summary>
    /// Wraps the Simple Server settings and provides UI styling
    /// </summary>
    [TypeConverter(typeof(DynamicPropertyConverter))]
    [GlobalizedType(typeof(VTransportConfig))]
    public class VTransportSimpleServer
    {
        readonly TransportConfigCtrl trConfig;
        readonly Form _wnd;
        /// <summary>
        /// The form and resource manager are used only for the username and password warning
        /// dialogs.
        /// </summary>
        readonly RecursiveResourceManager _res;

        public VTransportSimpleServer(TransportConfigCtrl trConfig, Form wnd, RecursiveResourceManager res)
        {
            this.trConfig = trConfig;
            _wnd = wnd;
            _res = res;
        }

        [PropertyOrder(1502)]
        [DisplayName("FtpHost")]
        [Category("Storage")]
        public string Host
        {
            get { return trConfig.FtpHost; }
            set { trConfig.FtpHost = value; }
        }

        [PropertyOrder(1503)]
        [DisplayName("FtpHostDynamicIP")]
        [Category("Storage")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        public bool DynamicIP
        {
            get { return trConfig.DynamicIP; }
            set { trConfig.DynamicIP = value; }
        }
        

        [PropertyOrder(1504)]
        [DisplayName("FtpHostIP")]
        [Category("Storage")]
        [PropertyAttributesProvider("NeedsStaticIP")]
        public string HostIP
        {
            get { return trConfig.HostIP; }
            set { trConfig.HostIP = value; }
        }

        [PropertyOrder(1510)]
        [DisplayName("FtpPort")]
        [Category("Storage")]
        public uint Port
        {
            get { return trConfig.FtpPort; }
            set { trConfig.FtpPort = value; }
        }

        [PropertyOrder(1520)]
        [DisplayName("FtpBaseDir")]
        [Category("Storage")]
        public string BaseDir
        {
            get { return trConfig.FtpBasePath; }
            set { trConfig.FtpBasePath = value; }
        }

        [PropertyOrder(1530)]
        [DisplayName("FtpUsername")]
        [Category("Storage")]
        public string Username
        {
            get { return trConfig.FtpUsername; }
            set
            {
                try
                {
                    // When the controller rejects the value with ArgumentException, a warning with
                    // the ErrUsername text is shown. Any other exception is caught with no
                    // message.
                    trConfig.FtpUsername = value;
                }
                catch (ArgumentException)
                {
                    TskDialog.MessageBox(_wnd, ApplicationResources.ApplicationName,
                        _res.GetString("ErrUsername"), "", eTaskDialogButtons.Ok, eSysIcons.Warning);
                }
                catch(Exception)
                {
                }
            }
        }

        [PropertyOrder(1540)]
        [DisplayName("FtpPassword")]
        [PasswordPropertyText(true)]
        [Category("Storage")]
        public string Password
        {
            get { return trConfig.FtpPassword; }
            set
            {
                try
                {
                    // This works the same way as Username, but the warning uses the ErrPassword
                    // text.
                    trConfig.FtpPassword = value;
                }
                catch (ArgumentException)
                {
                    TskDialog.MessageBox(_wnd, ApplicationResources.ApplicationName,
                        _res.GetString("ErrPassword"), "", eTaskDialogButtons.Ok, eSysIcons.Warning);
                }
                catch(Exception)
                {
                }
            }
        }

        [PropertyOrder(1550)]
        [DisplayName("UseDeviceCerts")]
        [Category("Storage")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("ShowFtpsItems")]
        public bool UseDeviceCerts
        {
            get { return trConfig.UseDeviceCert; }
            set { trConfig.UseDeviceCert = value; }
        }

        [PropertyOrder(1560)]
        [DisplayName("ExplicitFtps")]
        [Category("Storage")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("ShowFtpsItems")]
        public bool ExplicitFtps
        {
            get { return trConfig.ExplicitTLS; }
            set { trConfig.ExplicitTLS = value; }
        }

        [PropertyOrder(1562)]
        [DisplayName("VerifyServerCert")]
        [Category("Storage")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("ShowFtpsItems")]
        public bool VerifyServerCert
        {
            get { return trConfig.VerifyServerCert; }
            set { trConfig.VerifyServerCert = value; }
        }
        
        [PropertyOrder(1564)]
        [DisplayName("VerifyServerUri")]
        [Category("Storage")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("ShowFtpsItems2")]
        public bool VerifyServerUri
        {
            get { return trConfig.VerifyServerUri; }
            set { trConfig.VerifyServerUri = value; }
        }

        [PropertyOrder(1570)]
        [Category("Storage")]
        [TypeConverter(typeof(ReadOnlyDisplayConverter))]
        [System.ComponentModel.Editor(typeof (FileNameEditorEx), typeof (System.Drawing.Design.UITypeEditor))]
        [PropertyAttributesProvider("ShowFtpsItems3")]
        public string CurrentRootCA
        {
            get { return trConfig.RootCertificate; }
            set { trConfig.RootCertificate = value; }
        }
        
        public override string ToString()
        {
            return string.Empty;
        }

        [PropertyAttributesProvider("ShowFtpsItems")]
        public virtual void ShowFtpsItems(PropertyAttributes a)
        {
            // For example, a server type other than ServerFtps hides UseDeviceCerts, ExplicitFtps
            // and VerifyServerCert.
            a.IsBrowsable = trConfig.ServerType == ServerType.ServerFtps;
        }

        
        [PropertyAttributesProvider("ShowFtpsItems2")]
        public virtual void ShowFtpsItems2(PropertyAttributes a)
        {
            // VerifyServerUri is shown only for FTPS with certificate verification switched on.
            a.IsBrowsable = trConfig.ServerType == ServerType.ServerFtps && trConfig.VerifyServerCert;
        }

        
        [PropertyAttributesProvider("ShowFtpsItems3")]
        public virtual void ShowFtpsItems3(PropertyAttributes a)
        {
            // The root CA row needs FTPS and verification, and it disappears when device
            // certificates are used.
            a.IsBrowsable = trConfig.ServerType == ServerType.ServerFtps && trConfig.VerifyServerCert && !trConfig.UseDeviceCert;
        }

        [PropertyAttributesProvider("NeedsStaticIP")]
        public virtual void NeedsStaticIP(PropertyAttributes a)
        {
            // RemoteCfg sets the base visibility first, and DynamicIP can only turn it off. A NONE
            // connection type hides HostIP whatever DynamicIP is, and DynamicIP true hides it even
            // when connected.
            RemoteCfg(a);
            if (trConfig.DynamicIP)
            {
                a.IsBrowsable = false;
            }
        }

        [PropertyAttributesProvider("RemoteCfg")]
        public virtual void RemoteCfg(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType!= eConnectionType.NONE;
        }
    }
}
