/*
 * Chooses a serial port from Controller.CompleteControl.PortTable, connects one UniCAN2Stp to it,
 * and shows the logger's name, build and serial number above the Body of the derived page. The
 * constructor settles the port, and QueryDevice connects on opening, on Refresh and on every
 * change of port. Each QueryDevice call ends with OnDeviceChanged so that derived pages reload
 * their data. The chosen port is saved to the settings when the page closes, and the device object
 * is disposed together with the page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DE.Velmerix.Library.U2Library;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// A wizard page that works on a logger connected by its serial port. The port is chosen at
    /// the top (a given port fixes the choice, otherwise the port used last is preselected) and the
    /// logger on it is shown and connected as <see cref="Device"/>. A derived page puts its own
    /// controls into <see cref="Body"/> and shows the logger's data in <see cref="OnDeviceChanged"/>.
    /// </summary>
    public class DevicePortPage : GuiBase.Wizard.Controls.WizardBannerPage
    {
        /// <summary>
        /// Static; supplies the "NoInterface" and "NoLogger" messages.
        /// </summary>
        private static readonly ComponentResourceManager res = new ComponentResourceManager(typeof(DevicePortPage));
        /// <summary>
        /// An empty value means there is no port; QueryDevice then skips the connect but still
        /// raises OnDeviceChanged.
        /// </summary>
        private string comport;
        /// <summary>
        /// Created once in the constructor and reused for every port change; it is released only in
        /// Dispose.
        /// </summary>
        private Controller.Stp.UniCAN2Stp device;

        public DevicePortPage(string port)
        {
            InitializeComponent();

            // A setting that was never stored may be null, so it is turned into an empty string.
            comport = Properties.Settings.Default.SerialPort ?? string.Empty;
            DataTable dataTable = Controller.CompleteControl.PortTable;

            // With an empty port table every control is disabled and comport is cleared; Device
            // still exists but never connects.
            if (dataTable.Rows.Count < 1)
            {
                comport = string.Empty;
                cbSelectPort.Enabled = false;
                btRefresh.Enabled = false;
                tbDeviceIdent.Enabled = false;

                // The message text depends on whether COM ports are included in the port search.
                string info = res.GetString(Program.Settings.UsbSett.IncludeCom ? "NoInterface" : "NoLogger");
                _ = GuiBase.TaskDialog.TskDialog.MessageBox(this,
                       Properties.ApplicationResources.ApplicationName,
                       info, "",
                       GuiBase.TaskDialog.eTaskDialogButtons.OK,
                       GuiBase.TaskDialog.eSysIcons.Error);
            }
            else
            {
                // The table must provide a "Display" column for the text shown and a "Value"
                // column holding the port name.
                cbSelectPort.DisplayMember = "Display";
                cbSelectPort.ValueMember = "Value";
                cbSelectPort.DataSource = dataTable;

                // A port passed in overrides the stored setting and locks the combo box.
                if (port != null)
                {
                    comport = port;
                    cbSelectPort.Enabled = false;
                }

                // If the value is not in the table, SelectedIndex stays -1 and the first row is
                // taken; e.g. a saved "COM7" that is gone falls back to row 0, and comport takes
                // that row's value. This also applies to a port passed in, while the combo stays
                // disabled.
                cbSelectPort.SelectedValue = comport;
                if (cbSelectPort.SelectedIndex == -1)
                {
                    cbSelectPort.SelectedIndex = 0;
                    comport = (string)cbSelectPort.SelectedValue;
                }
            }

            device = new Controller.Stp.UniCAN2Stp();
            // Attached only after the initial selection, so setting SelectedValue and
            // SelectedIndex above does not connect before the page opens.
            cbSelectPort.SelectedIndexChanged += new EventHandler(cbSelectPort_SelectedIndexChanged);
        }

        /// <summary>
        /// The chosen port ("COM4"); empty when no logger is connected.
        /// </summary>
        protected string Port
        {
            get { return comport; }
        }

        /// <summary>
        /// The logger on <see cref="Port"/>, connected when the page opened or the port changed.
        /// </summary>
        protected Controller.Stp.UniCAN2Stp Device
        {
            get { return device; }
        }

        /// <summary>
        /// The panel below the port choice that holds the controls of the derived page.
        /// </summary>
        protected Panel Body
        {
            get { return pnBody; }
        }

        /// <summary>
        /// <see cref="Device"/> was connected again (page opened, port changed, Refresh).
        /// </summary>
        protected virtual void OnDeviceChanged(EventArgs e)
        {
        }

        /// <summary>
        /// The page connects again each time it opens, so returning to it refreshes the logger
        /// data.
        /// </summary>
        protected override void OnOpening(EventArgs e)
        {
            base.OnOpening(e);
            QueryDevice();
        }

        /// <summary>
        /// Only a non-empty port is saved, so an empty port table leaves the stored port unchanged.
        /// </summary>
        protected override void OnClosing(EventArgs e)
        {
            if (string.IsNullOrEmpty(comport) == false)
            {
                Properties.Settings.Default.SerialPort = comport;
                Properties.Settings.Default.Save();
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Connects to the logger on <see cref="Port"/> again and shows who it is.
        /// </summary>
        protected void QueryDevice()
        {
            if (string.IsNullOrEmpty(comport) == false)
            {
                device.Connect(comport);

                string devname = string.Empty;
                if (device.Connected)
                {
                    tbDeviceIdent.Enabled = true;

                    // If the name cannot be read, "--" is shown in its place.
                    if (device.ReadDeviceName(out devname) == false)
                        devname = @"--";

                    // If identification fails, only the device name is shown.
                    if (device.IdentifyDevice(out uint fwVersion, out uint deviceType, out uint fwBuild, out string ser, out _, out _, out _))
                    {
                        if (deviceType == (uint)FwDeviceType.FW_DT_UNICAN3)
                        {
                            // Above 0x02FF only the name and serial number are shown; otherwise
                            // fwBuild is split, e.g. 0x00030012 shows Build 18 / System 3.
                            if (fwVersion > 0x02FF)
                                devname = string.Format(@"{0}, {1}", devname, ser);
                            else
                                devname = string.Format(@"{0} [Build {1} / System {2}], {3}", devname, (fwBuild & 0xFFFF), (fwBuild >> 0x0010), ser);
                        }
                        else
                            devname = string.Format(@"{0} [Build {1}], {2}", devname, fwBuild, ser);
                    }
                }
                else
                    tbDeviceIdent.Enabled = false;

                tbDeviceIdent.Text = devname;
            }
            // Raised on every path, even with no port and no connection.
            OnDeviceChanged(EventArgs.Empty);
        }

        private void btRefresh_Click(object sender, EventArgs e)
        {
            QueryDevice();
        }

        private void cbSelectPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every new selection connects at once, without a Refresh.
            comport = (string)cbSelectPort.SelectedValue;
            QueryDevice();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the device together with the page, then sets it to null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (device != null)
                    device.Dispose();
                device = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Port row: label, combo box and Refresh button. Second row: the device identity box
        /// spanning two columns. pnBody sits below.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DevicePortPage));
            this.tlpPort = new TableLayoutPanel();
            this.lbPort = new Label();
            this.cbSelectPort = new ComboBox();
            this.btRefresh = new Button();
            this.lbDevice = new Label();
            this.tbDeviceIdent = new TextBox();
            this.pnBody = new Panel();
            this.Contents.SuspendLayout();
            this.tlpPort.SuspendLayout();
            this.SuspendLayout();
            // 
            // Contents
            // 
            this.Contents.Controls.Add(this.pnBody);
            this.Contents.Controls.Add(this.tlpPort);
            // 
            // tlpPort
            // 
            resources.ApplyResources(this.tlpPort, "tlpPort");
            this.tlpPort.ColumnCount = 3;
            this.tlpPort.ColumnStyles.Add(new ColumnStyle());
            this.tlpPort.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpPort.ColumnStyles.Add(new ColumnStyle());
            this.tlpPort.RowCount = 2;
            this.tlpPort.RowStyles.Add(new RowStyle());
            this.tlpPort.RowStyles.Add(new RowStyle());
            this.tlpPort.Controls.Add(this.lbPort, 0, 0);
            this.tlpPort.Controls.Add(this.cbSelectPort, 1, 0);
            this.tlpPort.Controls.Add(this.btRefresh, 2, 0);
            this.tlpPort.Controls.Add(this.lbDevice, 0, 1);
            this.tlpPort.Controls.Add(this.tbDeviceIdent, 1, 1);
            this.tlpPort.SetColumnSpan(this.tbDeviceIdent, 2);
            this.tlpPort.Name = "tlpPort";
            // 
            // lbPort
            // 
            resources.ApplyResources(this.lbPort, "lbPort");
            this.lbPort.Name = "lbPort";
            // 
            // cbSelectPort
            // 
            this.cbSelectPort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSelectPort.FormattingEnabled = true;
            resources.ApplyResources(this.cbSelectPort, "cbSelectPort");
            this.cbSelectPort.Name = "cbSelectPort";
            // 
            // btRefresh
            // 
            resources.ApplyResources(this.btRefresh, "btRefresh");
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new EventHandler(this.btRefresh_Click);
            // 
            // lbDevice
            // 
            resources.ApplyResources(this.lbDevice, "lbDevice");
            this.lbDevice.Name = "lbDevice";
            // 
            // tbDeviceIdent
            // 
            this.tbDeviceIdent.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbDeviceIdent, "tbDeviceIdent");
            this.tbDeviceIdent.Name = "tbDeviceIdent";
            this.tbDeviceIdent.ReadOnly = true;
            this.tbDeviceIdent.TabStop = false;
            // 
            // pnBody
            // 
            resources.ApplyResources(this.pnBody, "pnBody");
            this.pnBody.Name = "pnBody";
            // 
            // DevicePortPage
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "DevicePortPage";
            this.Contents.ResumeLayout(false);
            this.tlpPort.ResumeLayout(false);
            this.tlpPort.PerformLayout();
            this.ResumeLayout(false);
        }

        private IContainer components = null;
        private TableLayoutPanel tlpPort;
        private Label lbPort;
        private ComboBox cbSelectPort;
        private Button btRefresh;
        private Label lbDevice;
        private TextBox tbDeviceIdent;
        private Panel pnBody;

        #endregion
    }
}
