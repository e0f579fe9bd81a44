/*
 * Lets the user pick a licence file, shows its contents as text, and keeps the parsed licence for
 * sending to the logger. A Browse click hands the chosen path to LoadLicense, which fills
 * licenseFile and the two text boxes. It then enables Next only when licenseFile holds a licence.
 * SendLicense reads the same licenseFile field, so it depends on a file having been loaded first.
 * Next starts disabled, which keeps it from running before then. The wizard receives SendLicense
 * as a delegate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Stp;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// First page of <see cref="SendLicenseWz"/>: the user picks a licence file and sees what it
    /// licenses; <see cref="SendLicense"/> sends it to the logger.
    /// </summary>
    public class SendLicensePg1 : DevicePortPage
    {
        /// <summary>
        /// Static lookup for this page's localized strings, both result texts and the Describe
        /// format strings, found by resource key.
        /// </summary>
        private static readonly ComponentResourceManager res = new ComponentResourceManager(typeof(SendLicensePg1));
        /// <summary>
        /// Holds the most recently loaded file and is shared by LoadLicense and SendLicense; it is
        /// replaced only when another file is loaded.
        /// </summary>
        private readonly LicenseFile licenseFile = new LicenseFile();

        public SendLicensePg1(string port)
            : base(port)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sends the licence of the chosen file to the logger; returns the text of the result.
        /// </summary>
        internal string SendLicense()
        {
            // The boolean answer of the device picks which resource text is returned,
            // "LicAccepted" or "LicRefused".
            return res.GetString(Device.SendLicensing(licenseFile.Licensing) ? "LicAccepted" : "LicRefused");
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = ApplicationResources.HwLicenseFilter;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    LoadLicense(dlg.FileName);
            }
        }

        /// <summary>
        /// Reads the licence file and shows what it licenses; Next is enabled when it could be read.
        /// </summary>
        private void LoadLicense(string path)
        {
            // The path is shown even if the file turns out to be unreadable, so the user sees
            // which file failed.
            tbFile.Text = path;
            if (licenseFile.Load(path))
            {
                // Assigning Lines puts each element of the Describe array on its own line of the
                // multiline box.
                tbLicenses.Lines = Describe(new LicenseInfo(licenseFile.Licensing));
            }
            else
            {
                // Clears the description of any earlier file so it is not left standing next to
                // the failed path.
                tbLicenses.Text = string.Empty;
                _ = TskDialog.MessageBox(this, ApplicationResources.ApplicationName,
                    res.GetString("NoLicenseFile"), "", eTaskDialogButtons.OK, eSysIcons.Error);
            }
            // Next follows whether licenseFile holds a licence after the load, not the return
            // value of Load.
            PageSettings.NextButtonSettings.Enabled = licenseFile.Licensing != null;
            // Tells the wizard to reread PageSettings so the changed Next state reaches its
            // buttons.
            OnUpdateWizardSettingsRequired(EventArgs.Empty);
        }

        /// <summary>
        /// The licences as lines: the CAN interfaces, the counts, the licensed options.
        /// </summary>
        private static string[] Describe(LicenseInfo lic)
        {
            string none = res.GetString("LicNone");
            // The flags map to 1-based interface numbers: for flags [true, false, true] this
            // yields 1 and 3, shown as "1, 3"; with no flag set the line shows the "LicNone" text.
            IEnumerable<int> cans = Enumerable.Range(0, lic.CanIntfs.Length).Where(i => lic.CanIntfs[i]).Select(i => i + 1);
            var options = new List<string>();
            // The order of this array fixes the order of the options line. A new option needs a
            // pair here and a resource string under its key.
            var flags = new[]
            {
                new { On = lic.HasUSBBasic, Key = "OptUsbBasic" },
                new { On = lic.HasUSBDevice, Key = "OptUsbDevice" },
                new { On = lic.HasUSBNetwork, Key = "OptUsbNetwork" },
                new { On = lic.HasVirtualSig, Key = "OptVirtualSig" },
                new { On = lic.HasInternalGPS, Key = "OptInternalGps" },
                new { On = lic.HasSeedKey, Key = "OptSeedKey" },
                new { On = lic.HasBlockRead, Key = "OptBlockRead" },
                new { On = lic.HasCANSend, Key = "OptCanSend" },
                new { On = lic.HasProtCCP, Key = "OptCcp" },
                new { On = lic.HasProtXCP, Key = "OptXcp" },
                new { On = lic.HasProtXCPonETH, Key = "OptXcpEth" },
                new { On = lic.HasProtAutosar, Key = "OptAutosar" },
                new { On = lic.HasProtOBD2, Key = "OptObd2" },
                new { On = lic.HasProtJ1939, Key = "OptJ1939" },
                new { On = lic.HasProtJ1939_2, Key = "OptJ1939_2" },
                new { On = lic.HasSensorStim, Key = "OptSensorStim" },
                new { On = lic.HasWakeOnCan, Key = "OptWakeOnCan" },
                new { On = lic.HasNoMessageLost, Key = "OptNoMessageLost" },
                new { On = lic.HasCanFd, Key = "OptCanFd" },
                new { On = lic.EthIntf, Key = "OptEth1" },
                new { On = lic.HasEthernet, Key = "OptEthernet" },
                new { On = lic.HasWiFi, Key = "OptWiFi" },
                new { On = lic.HasBluetooth, Key = "OptBluetooth" },
                new { On = lic.HasDataUpload, Key = "OptDataUpload" },
                new { On = lic.HasMedapProto, Key = "OptMedap" },
                new { On = lic.HasUploadCompression, Key = "OptUploadCompression" },
                new { On = lic.HasMqttMonitor, Key = "OptMqttMonitor" }
            };
            foreach (var flag in flags)
            {
                if (flag.On)
                    options.Add(res.GetString(flag.Key));
            }

            // Nine lines in fixed order; each resource format string must have placeholders
            // matching its arguments, two for "LicDigital" and one for each other line.
            return new[]
            {
                string.Format(res.GetString("LicCan"), cans.Any() ? string.Join(", ", cans) : none),
                string.Format(res.GetString("LicChnlGrps"), lic.NumChannelGrps),
                string.Format(res.GetString("LicMsgGrps"), lic.NumMessageGrps),
                string.Format(res.GetString("LicDigital"), lic.DigitalIn, lic.DigitalOut),
                string.Format(res.GetString("LicHistogram"), lic.HistogramSize),
                string.Format(res.GetString("LicTripTables"), lic.NumTriptables),
                string.Format(res.GetString("LicOptions"), options.Count > 0 ? string.Join(", ", options) : none),
                string.Format(res.GetString("LicFeatureLevel"), lic.FeatureLevel),
                string.Format(res.GetString("LicSupportYear"), lic.SupportYear)
            };
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a 3×3 grid: file label, box and button on the first row, then the licence label
        /// and the stretching read-only text box spanning all columns. Next starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SendLicensePg1));
            this.tlpLicense = new TableLayoutPanel();
            this.lbFile = new Label();
            this.tbFile = new TextBox();
            this.btBrowse = new Button();
            this.lbLicenses = new Label();
            this.tbLicenses = new TextBox();
            this.Body.SuspendLayout();
            this.tlpLicense.SuspendLayout();
            this.SuspendLayout();
            // 
            // Body
            // 
            this.Body.Controls.Add(this.tlpLicense);
            // 
            // tlpLicense
            // 
            resources.ApplyResources(this.tlpLicense, "tlpLicense");
            this.tlpLicense.ColumnCount = 3;
            this.tlpLicense.ColumnStyles.Add(new ColumnStyle());
            this.tlpLicense.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpLicense.ColumnStyles.Add(new ColumnStyle());
            this.tlpLicense.RowCount = 3;
            this.tlpLicense.RowStyles.Add(new RowStyle());
            this.tlpLicense.RowStyles.Add(new RowStyle());
            this.tlpLicense.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpLicense.Controls.Add(this.lbFile, 0, 0);
            this.tlpLicense.Controls.Add(this.tbFile, 1, 0);
            this.tlpLicense.Controls.Add(this.btBrowse, 2, 0);
            this.tlpLicense.Controls.Add(this.lbLicenses, 0, 1);
            this.tlpLicense.Controls.Add(this.tbLicenses, 0, 2);
            this.tlpLicense.SetColumnSpan(this.lbLicenses, 3);
            this.tlpLicense.SetColumnSpan(this.tbLicenses, 3);
            this.tlpLicense.Name = "tlpLicense";
            // 
            // lbFile
            // 
            resources.ApplyResources(this.lbFile, "lbFile");
            this.lbFile.Name = "lbFile";
            // 
            // tbFile
            // 
            this.tbFile.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbFile, "tbFile");
            this.tbFile.Name = "tbFile";
            this.tbFile.ReadOnly = true;
            this.tbFile.TabStop = false;
            // 
            // btBrowse
            // 
            resources.ApplyResources(this.btBrowse, "btBrowse");
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new EventHandler(this.btBrowse_Click);
            // 
            // lbLicenses
            // 
            resources.ApplyResources(this.lbLicenses, "lbLicenses");
            this.lbLicenses.Name = "lbLicenses";
            // 
            // tbLicenses
            // 
            this.tbLicenses.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbLicenses, "tbLicenses");
            this.tbLicenses.Multiline = true;
            this.tbLicenses.Name = "tbLicenses";
            this.tbLicenses.ReadOnly = true;
            this.tbLicenses.TabStop = false;
            // 
            // SendLicensePg1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "SendLicensePg1";
            this.PageSettings.NextButtonSettings.Enabled = false;
            this.Body.ResumeLayout(false);
            this.tlpLicense.ResumeLayout(false);
            this.tlpLicense.PerformLayout();
            this.ResumeLayout(false);
        }

        private TableLayoutPanel tlpLicense;
        private Label lbFile;
        private TextBox tbFile;
        private Button btBrowse;
        private Label lbLicenses;
        private TextBox tbLicenses;

        #endregion
    }
}
