/*
 * Reads a device's licensing over a chosen serial port and shows it as a read-only wizard page.
 * The constructor binds the port table to the combo box, picks a port and runs QueryDevice.
 * QueryDevice connects the shared device object, fills the identity text and copies each licensing
 * flag and count into the controls. Refresh and a port change run QueryDevice again on that same
 * device. On closing, the chosen port is saved to the settings and the device is disposed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DE.Velmerix.Library.U2Library;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    public partial class ShowLicPg1 : GuiBase.Wizard.Controls.WizardBannerPage
    {
        /// <summary>
        /// Port being queried. It is empty when no ports exist, and only a non-empty value is
        /// written back to the settings.
        /// </summary>
        private string comport;
        private Controller.Stp.UniCAN2Stp device;

        /// <summary>
        /// A non-null port overrides the saved one and locks the combo box, so the page stays on
        /// that device.
        /// </summary>
        public ShowLicPg1(string port)
        {
            InitializeComponent();

            comport = Properties.Settings.Default.SerialPort ?? string.Empty;
            DataTable dataTable = Controller.CompleteControl.PortTable;

            // With no ports, comport is cleared, so QueryDevice returns at once and the license
            // controls keep their designer state.
            if (dataTable.Rows.Count < 1)
            {
                comport = string.Empty;
                cbSelectPort.Enabled = false;
                btRefresh.Enabled = false;
                tbDeviceIdent.Enabled = false;

                // The message text depends on whether COM ports are included in the USB settings.
                var info = Program.Settings.UsbSett.IncludeCom ? NoInterfaceText.Text : NoLoggerText.Text;
                _ = GuiBase.TaskDialog.TskDialog.MessageBox(this,
                       Properties.ApplicationResources.ApplicationName,
                       info, "",
                       GuiBase.TaskDialog.eTaskDialogButtons.Cancel,
                       GuiBase.TaskDialog.eSysIcons.Error);
            }
            else
            {
                cbSelectPort.Sorted = false;
                cbSelectPort.FormattingEnabled = true;
                cbSelectPort.DisplayMember = "Display";
                cbSelectPort.ValueMember = "Value";
                cbSelectPort.DataSource = dataTable;

                if (port != null)
                {
                    comport = port;
                    cbSelectPort.Enabled = false;
                }

                // If the saved port is not in the table, SelectedIndex stays -1 and the first row
                // is used instead. For example, a saved port missing from a two-row table yields
                // the first row's Value.
                cbSelectPort.SelectedValue = comport;
                if (cbSelectPort.SelectedIndex == -1)
                {
                    cbSelectPort.SelectedIndex = 0;
                    comport = (string)cbSelectPort.SelectedValue;
                }
            }

            device = new Controller.Stp.UniCAN2Stp();
            QueryDevice();

            // Subscribed only after binding and preselecting, so those steps do not start extra
            // queries.
            cbSelectPort.SelectedIndexChanged += new EventHandler(cbSelectPort_SelectedIndexChanged);
        }


        protected override void OnClosing(EventArgs e)
        {
            cbSelectPort.SelectedIndexChanged -= new EventHandler(cbSelectPort_SelectedIndexChanged);
            // The handler is removed first, so clearing the data source cannot start a query on a
            // device about to be disposed.
            cbSelectPort.DataSource = null;

            if (string.IsNullOrEmpty(comport) == false)
            {
                Properties.Settings.Default.SerialPort = comport;
                Properties.Settings.Default.Save();
            }

            // Setting the field to null keeps the designer Dispose from disposing the device a
            // second time.
            device.Dispose();
            device = null;
            
            base.OnClosing(e);
        }


        private void btRefresh_Click(object sender, EventArgs e)
        {
            QueryDevice();
        }


        private void cbSelectPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            comport = (string)cbSelectPort.SelectedValue;
            QueryDevice();
        }


        private void QueryDevice()
        {
            if (string.IsNullOrEmpty(comport))
                return;

            device.Connect(comport);

            string devname = string.Empty;

            if (device.Connected)
            {
                tbDeviceIdent.Enabled = true;

                // A name that cannot be read is shown as "--", but identification is still tried.
                if (device.ReadDeviceName(out devname) == false)
                    devname = @"--";

                if (device.IdentifyDevice(out uint fwVersion, out uint deviceType, out uint fwBuild, out string ser, out _, out _, out _))
                {
                    if (deviceType == (uint)FwDeviceType.FW_DT_UNICAN3)
                    {
                        // Firmware above 0x02FF shows only the name and serial. Older firmware
                        // packs the build into the low 16 bits and the system number into the high
                        // 16 bits, so fwBuild 0x00030012 shows as Build 18 / System 3.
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
            {
                tbDeviceIdent.Enabled = false;
                tbDeviceIdent.Text = string.Empty;
            }

            // This runs in both branches. When not connected, devname is still empty, so the field
            // stays blank.
            tbDeviceIdent.Text = devname;

            // Licensing is read even when the connection failed. The check boxes have AutoCheck
            // off in the designer, so they only reflect these values and the user cannot toggle
            // them.
            Controller.Stp.LicenseInfo lic = new Controller.Stp.LicenseInfo(device.GetLicensing());

            // CanIntfs is zero-based, so CAN1 maps to index 0 and CAN12 to index 11.
            cbCAN1.Checked = lic.CanIntfs[0];
            cbCAN2.Checked = lic.CanIntfs[1];
            cbCAN3.Checked = lic.CanIntfs[2];
            cbCAN4.Checked = lic.CanIntfs[3];
            cbCAN5.Checked = lic.CanIntfs[4];
            cbCAN6.Checked = lic.CanIntfs[5];
            cbCAN7.Checked = lic.CanIntfs[6];
            cbCAN8.Checked = lic.CanIntfs[7];
            cbCAN9.Checked = lic.CanIntfs[8];
            cbCAN10.Checked = lic.CanIntfs[9];
            cbCAN11.Checked = lic.CanIntfs[10];
            cbCAN12.Checked = lic.CanIntfs[11];

            tbDigI.Value = lic.DigitalIn;
            tbDigO.Value = lic.DigitalOut;
            cbInternalGPS.Checked = lic.HasInternalGPS;
            cbCCP.Checked = lic.HasProtCCP;
            cbJ1939.Checked = lic.HasProtJ1939;
            cbAutosar.Checked = lic.HasProtAutosar;
            cbOBD2.Checked = lic.HasProtOBD2;
            cbXCP.Checked = lic.HasProtXCP;
            cbSeedKey.Checked = lic.HasSeedKey;
            cbXcpEth.Checked = lic.HasProtXCPonETH;
            cbBlockR.Checked = lic.HasBlockRead;

            tbChnlGrps.Value = lic.NumChannelGrps;
            tbMsgGrps.Value = lic.NumMessageGrps;
            tbHistoGr.Value = lic.HistogramSize;
            tbTripTbl.Value = lic.NumTriptables;
            cbVirtualSig.Checked = lic.HasVirtualSig;
            cbCanSend.Checked = lic.HasCANSend;
            cbSensorStim.Checked = lic.HasSensorStim;
            cbWOC.Checked = lic.HasWakeOnCan;
            cbNML.Checked = lic.HasNoMessageLost;
            cbFD.Checked = lic.HasCanFd;

            cbETH1.Checked = lic.EthIntf;
            cbEthernet.Checked = lic.HasEthernet;
            cbWiFi.Checked = lic.HasWiFi;
            cbBluetooth.Checked = lic.HasBluetooth;
            cbDataUpload.Checked = lic.HasDataUpload;
            cbMedap.Checked = lic.HasMedapProto;
        }
    }
}
