/*
 * Reads the root certificate, server certificate and private key of one certificate class from the
 * logger each time the base page reports a connect attempt, and fills three read-only boxes with
 * the result. Each certificate is parsed with X509Certificate2 into subject, issuer and validity
 * lines, while an empty slot or unparsable bytes give a single line instead. The private key is
 * reported only by its length. When no logger is connected, all three boxes are cleared.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Stp;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// The page of <see cref="CheckTlsKeysWz"/>: what the certificate store of the connected logger
    /// holds for a certificate class; subject, issuer and validity of the two certificates (PEM or
    /// DER) and whether a private key is stored.
    /// </summary>
    public class CheckTlsKeysPg1 : DevicePortPage
    {
        /// <summary>
        /// Static and shared by all instances; it supplies the title, slot and certificate format
        /// strings.
        /// </summary>
        private static readonly ComponentResourceManager res = new ComponentResourceManager(typeof(CheckTlsKeysPg1));
        /// <summary>
        /// Fixed at construction; every ReadKey call on this page passes it to choose the slot set.
        /// </summary>
        private readonly eCertificateClass certClass;

        /// <summary>
        /// <paramref name="serialNo"/> is the project's logger, shown in the banner.
        /// </summary>
        public CheckTlsKeysPg1(string port, eCertificateClass certClass, string serialNo)
            : base(port)
        {
            InitializeComponent();
            this.certClass = certClass;
            // The class value is appended to "Title" to form the resource key, so each
            // eCertificateClass value needs its own entry; that text and the serial number fill
            // the placeholders of "TitleLogger".
            Text = string.Format(res.GetString("TitleLogger"), res.GetString("Title" + certClass), serialNo);
        }

        /// <summary>
        /// DevicePortPage.QueryDevice calls this after every connect attempt, and also when no port
        /// is set, so the boxes always follow the current Device state.
        /// </summary>
        protected override void OnDeviceChanged(EventArgs e)
        {
            base.OnDeviceChanged(e);
            if (Device.Connected)
            {
                // A null result from ReadKey is treated as an empty slot.
                tbRoot.Lines = DescribeCertificate(Device.ReadKey(certClass, KeyType.RootCertificate));
                tbServer.Lines = DescribeCertificate(Device.ReadKey(certClass, KeyType.ServerCertificate));
                byte[] key = Device.ReadKey(certClass, KeyType.PrivateKey);
                // Only the byte count is shown, e.g. a 1192-byte key gives "KeyStored" formatted
                // with 1192.
                tbKey.Text = key == null ? res.GetString("SlotEmpty") : string.Format(res.GetString("KeyStored"), key.Length);
            }
            else
            {
                // Clearing Text also clears Lines, so old certificate data never stays visible
                // after the connection is lost.
                tbRoot.Text = string.Empty;
                tbServer.Text = string.Empty;
                tbKey.Text = string.Empty;
            }
        }

        /// <summary>
        /// Subject, issuer and validity of the certificate in <paramref name="data"/>.
        /// </summary>
        private static string[] DescribeCertificate(byte[] data)
        {
            // The result is always at least one line, so the multiline box never stays blank for a
            // connected logger.
            if (data == null)
                return new[] { res.GetString("SlotEmpty") };
            try
            {
                // Disposed as soon as the three fields are read, because X509Certificate2 holds
                // native resources.
                using (X509Certificate2 cert = new X509Certificate2(data))
                {
                    return new[]
                    {
                        string.Format(res.GetString("CertSubject"), cert.Subject),
                        string.Format(res.GetString("CertIssuer"), cert.Issuer),
                        string.Format(res.GetString("CertValid"), cert.NotBefore, cert.NotAfter)
                    };
                }
            }
            catch (CryptographicException)
            {
                // The slot holds something that is no certificate.
                return new[] { string.Format(res.GetString("CertUnreadable"), data.Length) };
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Three rows of label and read-only box; the Back and Cancel buttons are hidden on this
        /// single page.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CheckTlsKeysPg1));
            this.tlpKeys = new TableLayoutPanel();
            this.lbRoot = new Label();
            this.tbRoot = new TextBox();
            this.lbServer = new Label();
            this.tbServer = new TextBox();
            this.lbKey = new Label();
            this.tbKey = new TextBox();
            this.Body.SuspendLayout();
            this.tlpKeys.SuspendLayout();
            this.SuspendLayout();
            // 
            // Body
            // 
            this.Body.Controls.Add(this.tlpKeys);
            // 
            // tlpKeys
            // 
            resources.ApplyResources(this.tlpKeys, "tlpKeys");
            this.tlpKeys.ColumnCount = 2;
            this.tlpKeys.ColumnStyles.Add(new ColumnStyle());
            this.tlpKeys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpKeys.RowCount = 3;
            this.tlpKeys.RowStyles.Add(new RowStyle());
            this.tlpKeys.RowStyles.Add(new RowStyle());
            this.tlpKeys.RowStyles.Add(new RowStyle());
            this.tlpKeys.Controls.Add(this.lbRoot, 0, 0);
            this.tlpKeys.Controls.Add(this.tbRoot, 1, 0);
            this.tlpKeys.Controls.Add(this.lbServer, 0, 1);
            this.tlpKeys.Controls.Add(this.tbServer, 1, 1);
            this.tlpKeys.Controls.Add(this.lbKey, 0, 2);
            this.tlpKeys.Controls.Add(this.tbKey, 1, 2);
            this.tlpKeys.Name = "tlpKeys";
            // 
            // lbRoot
            // 
            resources.ApplyResources(this.lbRoot, "lbRoot");
            this.lbRoot.Name = "lbRoot";
            // 
            // tbRoot
            // 
            this.tbRoot.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbRoot, "tbRoot");
            this.tbRoot.Multiline = true;
            this.tbRoot.Name = "tbRoot";
            this.tbRoot.ReadOnly = true;
            this.tbRoot.TabStop = false;
            // 
            // lbServer
            // 
            resources.ApplyResources(this.lbServer, "lbServer");
            this.lbServer.Name = "lbServer";
            // 
            // tbServer
            // 
            this.tbServer.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbServer, "tbServer");
            this.tbServer.Multiline = true;
            this.tbServer.Name = "tbServer";
            this.tbServer.ReadOnly = true;
            this.tbServer.TabStop = false;
            // 
            // lbKey
            // 
            resources.ApplyResources(this.lbKey, "lbKey");
            this.lbKey.Name = "lbKey";
            // 
            // tbKey
            // 
            this.tbKey.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbKey, "tbKey");
            this.tbKey.Name = "tbKey";
            this.tbKey.ReadOnly = true;
            this.tbKey.TabStop = false;
            // 
            // CheckTlsKeysPg1
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CheckTlsKeysPg1";
            this.PageSettings.BackButtonSettings.Visible = false;
            this.PageSettings.CancelButtonSettings.Visible = false;
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            this.tlpKeys.ResumeLayout(false);
            this.tlpKeys.PerformLayout();
            this.ResumeLayout(false);
        }

        private TableLayoutPanel tlpKeys;
        private Label lbRoot;
        private TextBox tbRoot;
        private Label lbServer;
        private TextBox tbServer;
        private Label lbKey;
        private TextBox tbKey;

        #endregion
    }
}
