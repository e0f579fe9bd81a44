/*
 * Lets the user pick up to three certificate or key files and writes each one into its slot of the
 * logger's certificate store. Slots() pairs each text box with its key type and is the single
 * mapping shared by validation and writing. Every box change, typed or made through Browse, runs
 * tbFile_TextChanged, which re-evaluates Next. WriteKeys reads the named files only when it runs,
 * so file contents are taken at that moment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Stp;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// First page of <see cref="SetTlsKeysWz"/> and <see cref="SetSslKeysWz"/>: the user picks the
    /// files of the root certificate, the client certificate and the private key of a certificate
    /// class (each optional, at least one); <see cref="WriteKeys"/> writes them into the logger's
    /// certificate store.
    /// </summary>
    public class SetKeysPg1 : DevicePortPage
    {
        private static readonly ComponentResourceManager res = new ComponentResourceManager(typeof(SetKeysPg1));
        /// <summary>
        /// Selects both the title resource and the certificate class passed with every key write.
        /// </summary>
        private readonly eCertificateClass certClass;
        private readonly string certFilter;
        private readonly string keyFilter;

        /// <summary>
        /// <paramref name="serialNo"/> is the project's logger, shown in the banner (null: none);
        /// <paramref name="pem"/> offers PEM and DER files, otherwise DER files only.
        /// </summary>
        public SetKeysPg1(string port, eCertificateClass certClass, string serialNo, bool pem)
            : base(port)
        {
            InitializeComponent();
            this.certClass = certClass;
            // With pem true the dialogs use "CertFilterPem" and "KeyFilterPem", otherwise the DER
            // filters.
            certFilter = res.GetString(pem ? "CertFilterPem" : "CertFilterDer");
            keyFilter = res.GetString(pem ? "KeyFilterPem" : "KeyFilterDer");
            // The key is built from the enum's name, so each certificate class needs a matching
            // "Title…" resource.
            Text = res.GetString("Title" + certClass);
            // "TitleLogger" formats two values: the class title and the serial number.
            if (serialNo != null)
                Text = string.Format(res.GetString("TitleLogger"), Text, serialNo);
        }

        /// <summary>
        /// Writes each chosen file into its slot of the logger's certificate store; returns the
        /// text of the result, a line per file.
        /// </summary>
        internal string WriteKeys()
        {
            var lines = new List<string>();
            // Empty boxes are skipped; the others are written in Slots() order: root, client
            // certificate, then private key.
            foreach (var slot in Slots().Where(s => s.Box.Text.Length > 0))
            {
                // The file is read at this moment. Its existence was checked only when the box
                // text last changed.
                bool ok = Device.WriteKey(certClass, slot.Type, File.ReadAllBytes(slot.Box.Text));
                // The slot name comes from the "Slot" resource for the key type, so each KeyType
                // used needs one.
                lines.Add(string.Format(res.GetString(ok ? "KeyWritten" : "KeyFailed"), res.GetString("Slot" + slot.Type)));
            }
            // One line per written file. The result is empty if every box is empty.
            return string.Join("\n", lines);
        }

        /// <summary>
        /// The file boxes with the slot each one is written to.
        /// </summary>
        private IEnumerable<(TextBox Box, KeyType Type)> Slots()
        {
            yield return (tbRoot, KeyType.RootCertificate);
            yield return (tbServer, KeyType.ServerCertificate);
            yield return (tbKey, KeyType.PrivateKey);
        }

        private void tbFile_TextChanged(object sender, EventArgs e)
        {
            // Next needs at least one file, and every name given must be a file.
            var given = Slots().Where(s => s.Box.Text.Length > 0).ToList();
            // With root and key names given but no client name, Next is on only if both named
            // files exist.
            PageSettings.NextButtonSettings.Enabled = given.Count > 0 && given.All(s => File.Exists(s.Box.Text));
            OnUpdateWizardSettingsRequired(EventArgs.Empty);
        }

        private void btRoot_Click(object sender, EventArgs e)
        {
            Browse(tbRoot, certFilter);
        }

        private void btServer_Click(object sender, EventArgs e)
        {
            Browse(tbServer, certFilter);
        }

        private void btKey_Click(object sender, EventArgs e)
        {
            Browse(tbKey, keyFilter);
        }

        /// <summary>
        /// Setting the box text fires TextChanged, so a file picked here is validated at once;
        /// Cancel leaves the box unchanged.
        /// </summary>
        private void Browse(TextBox box, string filter)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = filter;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    box.Text = dlg.FileName;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// All three file boxes share tbFile_TextChanged. Next starts disabled until a box names an
        /// existing file.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetKeysPg1));
            this.tlpKeys = new TableLayoutPanel();
            this.lbRoot = new Label();
            this.tbRoot = new TextBox();
            this.btRoot = new Button();
            this.lbServer = new Label();
            this.tbServer = new TextBox();
            this.btServer = new Button();
            this.lbKey = new Label();
            this.tbKey = new TextBox();
            this.btKey = new Button();
            this.lbHint = new Label();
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
            this.tlpKeys.ColumnCount = 3;
            this.tlpKeys.ColumnStyles.Add(new ColumnStyle());
            this.tlpKeys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpKeys.ColumnStyles.Add(new ColumnStyle());
            this.tlpKeys.RowCount = 4;
            this.tlpKeys.RowStyles.Add(new RowStyle());
            this.tlpKeys.RowStyles.Add(new RowStyle());
            this.tlpKeys.RowStyles.Add(new RowStyle());
            this.tlpKeys.RowStyles.Add(new RowStyle());
            this.tlpKeys.Controls.Add(this.lbRoot, 0, 0);
            this.tlpKeys.Controls.Add(this.tbRoot, 1, 0);
            this.tlpKeys.Controls.Add(this.btRoot, 2, 0);
            this.tlpKeys.Controls.Add(this.lbServer, 0, 1);
            this.tlpKeys.Controls.Add(this.tbServer, 1, 1);
            this.tlpKeys.Controls.Add(this.btServer, 2, 1);
            this.tlpKeys.Controls.Add(this.lbKey, 0, 2);
            this.tlpKeys.Controls.Add(this.tbKey, 1, 2);
            this.tlpKeys.Controls.Add(this.btKey, 2, 2);
            this.tlpKeys.Controls.Add(this.lbHint, 0, 3);
            this.tlpKeys.SetColumnSpan(this.lbHint, 3);
            this.tlpKeys.Name = "tlpKeys";
            // 
            // lbRoot
            // 
            resources.ApplyResources(this.lbRoot, "lbRoot");
            this.lbRoot.Name = "lbRoot";
            // 
            // tbRoot
            // 
            resources.ApplyResources(this.tbRoot, "tbRoot");
            this.tbRoot.Name = "tbRoot";
            this.tbRoot.TextChanged += new EventHandler(this.tbFile_TextChanged);
            // 
            // btRoot
            // 
            resources.ApplyResources(this.btRoot, "btRoot");
            this.btRoot.Name = "btRoot";
            this.btRoot.UseVisualStyleBackColor = true;
            this.btRoot.Click += new EventHandler(this.btRoot_Click);
            // 
            // lbServer
            // 
            resources.ApplyResources(this.lbServer, "lbServer");
            this.lbServer.Name = "lbServer";
            // 
            // tbServer
            // 
            resources.ApplyResources(this.tbServer, "tbServer");
            this.tbServer.Name = "tbServer";
            this.tbServer.TextChanged += new EventHandler(this.tbFile_TextChanged);
            // 
            // btServer
            // 
            resources.ApplyResources(this.btServer, "btServer");
            this.btServer.Name = "btServer";
            this.btServer.UseVisualStyleBackColor = true;
            this.btServer.Click += new EventHandler(this.btServer_Click);
            // 
            // lbKey
            // 
            resources.ApplyResources(this.lbKey, "lbKey");
            this.lbKey.Name = "lbKey";
            // 
            // tbKey
            // 
            resources.ApplyResources(this.tbKey, "tbKey");
            this.tbKey.Name = "tbKey";
            this.tbKey.TextChanged += new EventHandler(this.tbFile_TextChanged);
            // 
            // btKey
            // 
            resources.ApplyResources(this.btKey, "btKey");
            this.btKey.Name = "btKey";
            this.btKey.UseVisualStyleBackColor = true;
            this.btKey.Click += new EventHandler(this.btKey_Click);
            // 
            // lbHint
            // 
            resources.ApplyResources(this.lbHint, "lbHint");
            this.lbHint.Name = "lbHint";
            // 
            // SetKeysPg1
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "SetKeysPg1";
            this.PageSettings.NextButtonSettings.Enabled = false;
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            this.tlpKeys.ResumeLayout(false);
            this.tlpKeys.PerformLayout();
            this.ResumeLayout(false);
        }

        private TableLayoutPanel tlpKeys;
        private Label lbRoot;
        private TextBox tbRoot;
        private Button btRoot;
        private Label lbServer;
        private TextBox tbServer;
        private Button btServer;
        private Label lbKey;
        private TextBox tbKey;
        private Button btKey;
        private Label lbHint;

        #endregion
    }
}
