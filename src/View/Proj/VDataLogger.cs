/*
 * Presents one data logger as a node in the project tree and as an object in the property grid,
 * passing its properties through to a DataLoggerCtrl and redrawing the node's icon and label
 * whenever that controller raises DataLoggerChanged. Whether each property is visible or editable
 * is decided at display time by methods tagged PropertyAttributesProvider, and combobox choices
 * come from methods tagged ComboboxDataProvider. Two nested classes expose the logger's licence
 * and instrumentation data as expandable sub-objects. The context menu is built once in the
 * constructor; its handlers validate the configuration through ExportPreCheck and run the long
 * work on a worker thread or a BackgroundWorker while a modal progress dialog waits. Connection
 * state is looked up by serial number in CompleteControl.DeviceInfoList whenever it is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DE.Velmerix.UniConf.Base.Utils;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.Controls;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;
using DE.Velmerix.UniConf.GuiBase.Utils;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Conv;
using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Controller.Constants;
using DE.Velmerix.UniConf.Gui.Controller.Display;
using DE.Velmerix.UniConf.Gui.Controller.Intf;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Stp;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.Gui.View.Attributes;
using DE.Velmerix.UniConf.Gui.View.Components;
using DE.Velmerix.UniConf.Gui.View.Display;
using DE.Velmerix.UniConf.Gui.View.Wizards;
using DE.Velmerix.UniConf.Gui.Properties;
using PropertyAttributes = DE.Velmerix.UniConf.GuiBase.Attributes.PropertyAttributes;

namespace DE.Velmerix.UniConf.Gui.View.Proj
{
    /// <summary>
    /// The class is paired with DynamicPropertyConverter, and its methods tagged
    /// PropertyAttributesProvider set IsBrowsable and IsReadOnly on a PropertyAttributes object for
    /// the property that names them. CompareTo orders logger nodes by serial number or by VIN, as
    /// the project settings choose.
    /// </summary>
    [TypeConverter(typeof(DynamicPropertyConverter))]
    [DE.Velmerix.UniConf.Gui.View.Attributes.NoExpandAllGridItems]
    public sealed class VDataLogger : DocTreeElement, System.IComparable
    {
        /// <summary>
        /// Static resource lookup tied to VDataLogger. The static members GetOptionText and
        /// CopyFirmwareFile use it.
        /// </summary>
        private static System.Resources.ResourceManager Res = new System.Resources.ResourceManager(typeof(VDataLogger));
        /// <summary>
        /// Controller that holds the data shown by this node. All properties below read through it,
        /// and its DataLoggerChanged event drives Update.
        /// </summary>
        private DataLoggerCtrl logger;
        /// <summary>
        ///  The logger instrumentation database description
        /// </summary>
        private ShowInstrumentation instrumentation;
        /// <summary>
        ///  The logger license database description
        /// </summary>
        private ShowLicenses licenses;
        /// <summary>
        ///  For easier handling of firmware that does not use the "old" FTP server
        /// </summary>
        private bool sslFamily;

        /// <summary>
        /// Context-menu items created in InitCMenu. Their Enabled and Visible states are set again
        /// in contextMenu_Opening and smOnFtp_DropDownOpening each time those menus open, so values
        /// set here do not last.
        /// </summary>
        private ToolStripMenuItem miDelLog, miDspState;
        private ToolStripMenuItem smOnCard, smOnFtp, smOnFile, smOnUsb;
        private ToolStripMenuCategory miFtpImm, miFtpDly;
        /// <summary>
        /// Items ending in Im or Im2 carry the immediate tags 0 to 3, and those ending in Dl or Dl2
        /// carry the delayed tags 4 to 7. The Im2/Dl2 variants are wired to miFileSubMenu_Click and
        /// the others to miFtpSubMenu_Click.
        /// </summary>
        private ToolStripMenuItem miRecCfgIm, miTrnCfgIm, miFirmwIm, miRecCfgIm2, miTrnCfgIm2, miFirmwIm2, miLicsIm;
        private ToolStripMenuItem miRecCfgDl, miTrnCfgDl, miFirmwDl, miRecCfgDl2, miTrnCfgDl2, miFirmwDl2, miLicsDl;
        /// <summary>
        /// miCardFormatEnc is enabled only while the logger has DeviceEncrypted set, and its
        /// handler also needs a password and a strength other than None. miMoveFtp belongs to the
        /// FTP submenu.
        /// </summary>
        private ToolStripMenuItem miCardRead, miCardFill, miCardFrmw, miCardFormatEnc, miMoveFtp;
        /// <summary>
        /// Category headers placed above the immediate and delayed groups of the file submenu.
        /// </summary>
        private ToolStripMenuCategory miFileImm, miFileDly;
        private ToolStripMenuCategory miFileRecCfgImm, miFileTrnCfgImm, miFileFirmwCfgImm;
        private ToolStripMenuCategory miFileRecCfgDl, miFileTrnCfgDl, miFileFirmwCfgDl;
        private ToolStripMenuItem miDupLog;
        /// <summary>
        /// USB actions act on the connected device. Its port is found by looking up SerNo in
        /// CompleteControl.DeviceInfoList.
        /// </summary>
        private ToolStripMenuItem miUsbRead, miUsbFill, miUsbFrmw, miUsbStartMs, miUsbStopMs, miUsbStopMsPerm, miUsbFormat;
        /// <summary>
        /// The upload-certificate items, and miUsbSepCert, are shown and enabled only when
        /// logger.HasCertificateStore is true, as decided in contextMenu_Opening.
        /// </summary>
        private ToolStripMenuItem miUsbSetUploadCerts, miUsbCheckUploadCerts, miUsbSetMqttCerts, miUsbCheckMqttCerts;
        /// <summary>
        /// Kept in a field, unlike the other separators, so that contextMenu_Opening can switch its
        /// visibility together with the certificate items.
        /// </summary>
        private ToolStripSeparator miUsbSepCert = new ToolStripSeparator();
        /// <summary>
        /// miCurrMeasVals opens the live measurement window. miSetEncrypt and miRemEncrypt can only
        /// be enabled for UniCan3 loggers.
        /// </summary>
        private ToolStripMenuItem miExpCfgFiles, miSetEncrypt, miRemEncrypt, miCurrMeasVals;

        /// <summary>
        /// Order matters here. logger must be assigned before Init runs, because Init reads logger
        /// and SerNo. The change handler is attached last, so no DataLoggerChanged can reach Update
        /// before the icon, text and menu exist.
        /// </summary>
        public VDataLogger(TreeElement parent, DataLoggerCtrl logger) : 
            base(parent)
        {
            // Name is computed from SerialNum and Vin in the Name getter, so the base name flags
            // are set instead of storing a name.
            nameReadonly = true;
            this.logger = logger;
            nameHidden = true;
            licenses = new ShowLicenses(this);
            instrumentation = new ShowInstrumentation(this);
            Init(true);
            InitCMenu();
            // Every DataLoggerChanged from the controller calls Update, which refreshes the icon
            // and the label text.
            logger.DataLoggerChanged += new EventHandler<DataLoggerEventArgs>(OnDataLoggerChanged);
        }

        /// <summary>
        /// Shows a file-open dialog filtered for firmware files, starting in the last used firmware
        /// folder. It returns the chosen path, or an empty string on cancel, and callers treat the
        /// empty string as cancellation. On OK the folder is saved to Settings at once, so the next
        /// dialog starts there.
        /// </summary>
        private static string SelectFirmwareFile()
        {
            string selectedfile = string.Empty;
            OpenFileDialog savefile = new OpenFileDialog();
            savefile.Filter = ApplicationResources.FirmwareFileFilter;
            // FilterIndex is one-based, so 1 selects the first description/pattern pair of the
            // filter string.
            savefile.FilterIndex = 1;
            // RestoreDirectory puts the process working directory back after the dialog closes.
            // The folder is remembered through Settings.Default.FirmwareFileDir instead.
            savefile.RestoreDirectory = true;
            savefile.InitialDirectory = Settings.Default.FirmwareFileDir;
            if (savefile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                selectedfile = savefile.FileName;
                Settings.Default.FirmwareFileDir = System.IO.Path.GetDirectoryName(savefile.FileName);
                Settings.Default.Save();
            }
            return selectedfile;
        }

        /// <summary>
        /// Same flow as SelectFirmwareFile, but with the hardware-licence filter. It reads and
        /// writes the same FirmwareFileDir setting, so firmware and licence dialogs share one
        /// remembered folder.
        /// </summary>
        private static string SelectLicenseFile()
        {
            string selectedfile = string.Empty;
            OpenFileDialog savefile = new OpenFileDialog();
            savefile.Filter = ApplicationResources.HwLicenseFilter;
            savefile.FilterIndex = 1;
            savefile.RestoreDirectory = true;
            savefile.InitialDirectory = Settings.Default.FirmwareFileDir;
            if (savefile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                selectedfile = savefile.FileName;
                Settings.Default.FirmwareFileDir = System.IO.Path.GetDirectoryName(savefile.FileName);
                Settings.Default.Save();
            }
            return selectedfile;
        }

        /// <summary>
        /// Handler for the controller's change event; the event arguments are not inspected, and
        /// any change leads to a full Update.
        /// </summary>
        private void OnDataLoggerChanged(object sender, DataLoggerEventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Base update first, then Init(false) recomputes the icon and text from the current
        /// controller state and connection state.
        /// </summary>
        public override void Update()
        {
            base.Update();
            Init(false);
        }

        /// <summary>
        /// Chooses the tree icon from three flags, in this priority. If the connected device
        /// reports HasOverload, index 28 is used. Otherwise a connected logger gets 56 when
        /// encrypted and 52 when not, and a disconnected logger gets 55 or 37. Example: connected,
        /// no overload, DeviceEncrypted true gives 56.
        /// </summary>
        private void Init(bool first)
        {
            bool secure = logger.DeviceEncrypted;
            // The logger counts as connected when its serial number is a key of the device list.
            // The Count test is checked first.
            bool conn = CompleteControl.DeviceInfoList.Count > 0 && CompleteControl.DeviceInfoList.ContainsKey(this.SerNo);
            // The indexer is reached only when conn is true, so a missing key cannot throw here. A
            // disconnected logger never counts as overloaded.
            bool overl = conn ? CompleteControl.DeviceInfoList[this.SerNo].HasOverload : false;
            tNode.ImageIndex = tNode.SelectedImageIndex = 
                overl ? 28 :
                conn ? (secure ? 56 : 52) :
                    (secure ? 55 : 37);
            // The text comes from the Name getter, so it follows the SortSerial order and carries
            // the trailing " *" marker when a logger-specific configuration is set.
            tNode.Text = Name;
        }

        /// <summary>
        /// base.Refresh runs first; Update then repeats base.Update and Init, so the icon and label
        /// reflect the newest state.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            Update();
        }

        [BoldProperty(true)]
        [DE.Velmerix.UniConf.GuiBase.Attributes.PropertyOrder(1)]
        [Category("Common")]
        [DisplayName("Name")]
        public override string Name
        {
            // Any logger-specific measurement, transport or conversion configuration adds " *".
            // Example: SortSerial true, SerialNum "1234", Vin "ABC", CurrentConfig set gives "1234
            // (ABC) *". With SortSerial false the same data gives "ABC (1234) *", and with no
            // configuration set the marker is an empty string.
            get
            {
                // The flags are OR-ed, so one non-null configuration is enough to mark the name.
                bool modified = false;
                modified |= logger.CurrentConfig != null;
                modified |= logger.CurrentTConfig != null;
                modified |= logger.CurrentConversion != null;
                // We cannot write to the actual data this node references here since the current
                // platform setting may reverse the order of serial number and VIN.
                string format;
                if (Program.Settings.Projects.SortSerial)
                {
                    format = "{0} ({1}){2}";
                }
                else
                {
                    format = "{1} ({0}){2}";
                }
                return String.Format(format,
                    this.logger.SerialNum,
                    this.logger.Vin,
                    modified ? " *" : "");
            }
        }

        /// <summary>
        /// Serial number of the logger
        /// </summary>
        [PropertyOrder(10)]
        [Category("Common")]
        [DisplayName("SerNo")]
        public string SerNo
        {
            // SerNo is also the key used to look the logger up in CompleteControl.DeviceInfoList
            // for every connection check in this class. After a change, the node counts as
            // connected only once the new number appears in that list.
            get { return logger.SerialNum; }
            set { logger.SerialNum = value; }
        }

        /// <summary>
        /// Vehicle identification number.
        /// </summary>
        [PropertyOrder(20)]
        [Category("Common")]
        [DisplayName("VIN")]
        public string Vin
        {
            // Used in the label and, when SortSerial is off, as the sort key in CompareTo.
            get { return logger.Vin; }
            set { logger.Vin = value; }
        }

        /// <summary>
        /// UniCAN2, UniCAN3 or UniCAN3 channel only.
        /// </summary>
        [PropertyOrder(50)]
        [Category("Common")]
        [DisplayName("LoggerType")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DE.Velmerix.UniConf.GuiBase.Attributes.EnumDescriptionSelection("LoggerType")]
        public eLoggerType LoggerType
        {
            // The enum values offered in the grid are narrowed by SetLoggerTypeAttributes, which
            // carries the matching EnumDescriptionSelection key "LoggerType".
            get { return logger.LoggerType; }
            set { logger.LoggerType = value; }
        }

        /// <summary>
        /// UniCAN2 API version
        /// </summary>
        [PropertyOrder(60)]
        [Category("Common")]
        [DisplayName("ApiLevel")]
        [ComboboxDataProvider("ApiLevelSelection")]
        [Editor(typeof(DE.Velmerix.UniConf.Gui.View.Attributes.ComboboxDataEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(UC2P_FwVersConverter))]
        [PropertyAttributesProvider("CheckStdDevice")]
        public int ApiLevel
        {
            // ApiLevel, ApiLevelSsl and ApiLevel3 all read and write the same logger.ApiLevel,
            // each with its own version list and converter. CheckStdDevice and CheckSslDevice
            // split UniCan2 loggers by IsSsl, and CheckUC3Device covers IsUniCan3, so each kind of
            // logger is offered the entry with its own version table.
            get { return logger.ApiLevel; }
            set { logger.ApiLevel = value; }
        }

        /// <summary>
        /// USbCAN2 SSL API version
        /// </summary>
        [PropertyOrder(61)]
        [Category("Common")]
        [DisplayName("ApiLevel")]
        [ComboboxDataProvider("ApiLevelSelectionSsl")]
        [Editor(typeof(DE.Velmerix.UniConf.Gui.View.Attributes.ComboboxDataEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(UC2PSsl_FwVersConverter))]
        [PropertyAttributesProvider("CheckSslDevice")]
        public int ApiLevelSsl
        {
            get { return logger.ApiLevel; }
            set { logger.ApiLevel = value; }
        }

        /// <summary>
        /// UniCAN3 API version
        /// </summary>
        [PropertyOrder(62)]
        [Category("Common")]
        [DisplayName("ApiLevel")]
        [ComboboxDataProvider("ApiLevelSelectionUC3")]
        [Editor(typeof(DE.Velmerix.UniConf.Gui.View.Attributes.ComboboxDataEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(UC3_FwVersConverter))]
        [PropertyAttributesProvider("CheckUC3Device")]
        public int ApiLevel3
        {
            get { return logger.ApiLevel; }
            set { logger.ApiLevel = value; }
        }

        /// <summary>
        /// Configuration of measurements
        /// </summary>
        [PropertyOrder(1010)]
        [Category("Configs")]
        [DisplayName("CurConfig")]
        [ComboboxDataProvider("ConfigurationCtrl")]
        [NullValueDisplay("UseProjectDef.Val")]
        [Editor(typeof(ComboboxDataEditor), typeof(UITypeEditor))]
        public ConfigurationCtrl CurrentConfig
        {
            // Null means the project default is used. It is shown as the UseProjectDef.Val text
            // and offered as the first combobox row by PrependDefault.
            get { return logger.CurrentConfig; }
            set 
            {
                // Any exception from the controller is first shown to the user, then replaced by
                // an ArgumentOutOfRangeException, so the assignment fails toward the caller. The
                // original exception is not passed on.
                try 
                { 
                    logger.CurrentConfig = value; 
                }
                catch
                {
                    // The message box is modal and appears before the throw, so the user sees the
                    // localized reason even though only the fixed English text travels with the
                    // exception.
                    TskDialog.MessageBox(ownerWindow.MainAppWindow, 
                        ApplicationResources.ApplicationName, 
                        res.GetString("ErrInappCfg"), "",
                        eTaskDialogButtons.OK, 
                        eSysIcons.Error);
                    throw new ArgumentOutOfRangeException("Inappropriate measurement configuration.");
                }
            }
        }

        /// <summary>
        /// Configuration of data upload
        /// </summary>
        [PropertyOrder(1210)]
        [Category("Configs")]
        [DisplayName("CurTConfig")]
        [ComboboxDataProvider("TransportConfigCtrl")]
        [NullValueDisplay("UseProjectDef.Val")]
        [Editor(typeof(ComboboxDataEditor), typeof(UITypeEditor))]
        public TransportConfigCtrl CurrentTConfig
        {
            // No guard here, unlike CurrentConfig, so exceptions from the controller pass through
            // unchanged.
            get { return logger.CurrentTConfig; }
            set { logger.CurrentTConfig = value; }
        }

        /// <summary>
        /// Delete recorded data after upload to server or media file
        /// </summary>
        [PropertyOrder(1210)]
        [Category("DataIntegrity")]
        [DisplayName("DeleteData")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("CheckSslDevice")]
        public bool DeleteData
        {
            // Browsable and editable only for SSL UniCan2 loggers, through CheckSslDevice.
            get { return logger.DeleteData; }
            set { logger.DeleteData = value; }
        }

        /// <summary>
        /// Conversion parameters for converting recorded data into engineering values
        /// </summary>
        [PropertyOrder(1410)]
        [Category("Configs")]
        [DisplayName("CurPProc")]
        [ComboboxDataProvider("ConversionCtrl")]
        [NullValueDisplay("UseProjectDef.Val")]
        [Editor(typeof(ComboboxDataEditor), typeof(UITypeEditor))]
        [PropertyAttributesProvider("ConversionAttribute")]
        public ConversionCtrl CurrentConversion
        {
            // Hidden by ConversionAttribute unless this logger or its parent WDataLoggers has a
            // conversion set.
            get { return logger.CurrentConversion; }
            set { logger.CurrentConversion = value; }
        }

        /// <summary>
        /// Enable encrypted communication with the logger
        /// </summary>
        [PropertyOrder(2000)]
        [Category("Security")]
        [DisplayName("DeviceEncrypted")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("ShowOnSecureDevice")]
        public bool DeviceEncrypted
        {
            // Shown and editable only while logger.DeviceSecure is true. Its value also selects
            // the encrypted tree icons in Init, makes DevicePassword visible, and enables
            // miCardFormatEnc.
            get { return logger.DeviceEncrypted; }
            set { logger.DeviceEncrypted = value; }
        }

        /// <summary>
        /// Encryption strength for encrypted communication with the logger
        /// </summary>
        [PropertyOrder(2005)]
        [Category("Security")]
        [DisplayName("DeviceEncrStrength")]
        [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
        [PropertyAttributesProvider("ShowOnSecureDevice")]
        public eEncryptionStrength DeviceEncrStrength
        {
            // A value of eEncryptionStrength.None makes both format handlers,
            // miCardFormatEnc_Click and miUsbFormat_Click, do nothing.
            get { return logger.DeviceEncrStrength; }
            set { logger.DeviceEncrStrength = value; }
        }

        /// <summary>
        /// Password for encrypted communication with the logger
        /// </summary>
        [PropertyOrder(2010)]
        [Category("Security")]
        [DisplayName("DevicePassword")]
        [PasswordPropertyText(true)]
        [PropertyAttributesProvider("ShowDevicePassword")]
        public string DevicePassword
        {
            // PasswordPropertyText masks the value in the grid. A null password keeps miSetEncrypt
            // disabled, and a null or empty one makes the format handlers do nothing.
            get { return logger.DevicePassword; }
            set { logger.DevicePassword = value; }
        }

        /// <summary>
        /// UniCAN2 channel, message, DI/DO, FastChannel and USB licenses for this device.
        /// </summary>
        [PropertyOrder(2000)]
        [DisplayName("Licenses")]
        [Category("Common")]
        [PropertyAttributesProvider("ShowLicenseInfo")]
        public ShowLicenses Licenses
        {
            // Returns the single wrapper created in the constructor, or null while the controller
            // has no licence data. This way none of the wrapper's getters, which all dereference
            // logger.Licenses, is reached through this property while that object is null.
            get { return logger.Licenses != null ? licenses : null; }
        }

        /// <summary>
        /// UniCAN2 display, DCH and USB instrumentation for this device.
        /// </summary>
        [PropertyOrder(2100)]
        [DisplayName("Instrumentation")]
        [Category("Common")]
        [PropertyAttributesProvider("ShowLicenseInfo")]
        public ShowInstrumentation Instrumentation
        {
            // Same null gate as Licenses, protecting the wrapper's getters that dereference
            // logger.Instrumentation.
            get { return logger.Instrumentation != null ? instrumentation : null; }
        }

        /// <summary>
        /// Access to the logger.
        /// </summary>
        [Browsable(false)]
        public DataLoggerCtrl Logger
        {
            // Hidden from the grid; it gives other view code, such as the details window, access
            // to the controller.
            get { return logger; }
        }

        /// <summary>
        /// Builds a text listing the option licences a connected device reports. Each set flag adds
        /// the enum's description in a fixed order, and GPS and MedapProto are only checked when
        /// DeviceType is 3. With no flag set, the NhdOptNoOpt resource text is returned unchanged.
        /// </summary>
        public static string GetOptionText(ConnDeviceInfo dev)
        {
            string msg = Res.GetString("NhdOptNoOpt");
            // The converter turns eOptionLicense values into their display descriptions, so the
            // list shows localized names rather than enum identifiers.
            EnumDescriptionConverter conv = new EnumDescriptionConverter(typeof(eOptionLicense));
            List<string> lst = new List<string>();
            // UniCAN and USBCAN2/3
            if (dev.Licensing.HasCANSend)
            {
                // Each description is added at most once, since every flag is tested exactly once.
                lst.Add(conv.GetEnumDescription(eOptionLicense.CANSend));
            }
            if (dev.Licensing.HasSensorStim)
            {
                lst.Add(conv.GetEnumDescription(eOptionLicense.SensorStim));
            }
            if (dev.Licensing.HasProtCCP)
            {
                lst.Add(conv.GetEnumDescription(eOptionLicense.CCP));
            }
            if (dev.Licensing.HasProtXCP)
            {
                lst.Add(conv.GetEnumDescription(eOptionLicense.XCP));
            }
            if (dev.Licensing.HasSeedKey)
            {
                lst.Add(conv.GetEnumDescription(eOptionLicense.SeedKey));
            }
            if (dev.Licensing.HasBlockRead)
            {
                lst.Add(conv.GetEnumDescription(eOptionLicense.BlockRead));
            }
            if (dev.Licensing.HasProtJ1939)
            {
                lst.Add(conv.GetEnumDescription(eOptionLicense.J1939_1));
            }
            if (dev.Licensing.HasProtJ1939_2)
            {
                lst.Add(conv.GetEnumDescription(eOptionLicense.J1939_2));
            }
            if (dev.Licensing.HasDataUpload)
            {
                lst.Add(conv.GetEnumDescription(eOptionLicense.DataUpload));
            }
            // UniCAN3 only
            if (dev.DeviceType == 3u)
            {
                if (dev.Licensing.HasInternalGPS)
                {
                    lst.Add(conv.GetEnumDescription(eOptionLicense.GPS));
                }
                if (dev.Licensing.HasMedapProto)
                {
                    lst.Add(conv.GetEnumDescription(eOptionLicense.MedapProto));
                }
            }
            // Only a non-empty list replaces the default "no option" text.
            if (lst.Count > 0)
            {
                // needLF flips after the first entry, so only the first entry uses form0
                // (NhdOptForm1) and all later ones use form1 (NhdOptForm2). Example: with CANSend
                // and XCP set, the result is form0 filled with the CANSend description, followed
                // by form1 filled with the XCP description.
                bool needLF = false;
                StringBuilder sb = new StringBuilder();
                string form0 = Res.GetString("NhdOptForm1");
                string form1 = Res.GetString("NhdOptForm2");
                foreach (string entry in lst)
                {
                    if (needLF)
                    {
                        sb.AppendFormat(form1, entry);
                    }
                    else
                    {
                        sb.AppendFormat(form0, entry);
                        needLF = true;
                    }
                }
                // The built string replaces msg only here, so an empty builder can never be
                // returned.
                msg = sb.ToString();
            }
            return msg;
        }

        /// <summary>
        /// UniCAN2 instrumentation as deduced from licensing information.
        /// </summary>
        [GlobalizedType (typeof(VDataLogger))]
        [TypeConverter(typeof(DynamicPropertyConverter))]
        public class ShowInstrumentation
        {
            /// <summary>
            /// Back-reference to the owning node. Every property goes through
            /// node.logger.Instrumentation, which the outer Instrumentation property checks for
            /// null before handing out this wrapper.
            /// </summary>
            private VDataLogger node;

            public ShowInstrumentation(VDataLogger node)
            {
                this.node = node;
            }

            /// <summary>
            /// This logger has a RTC alarm function.
            /// </summary>
            [PropertyOrder(100)]
            [DisplayName("Ins_HasRtcAlarm")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasRtcAlarm
            {
                // Writes go straight into the controller's instrumentation object; no validation
                // happens in between.
                get { return node.logger.Instrumentation.HasRtcAlarm; }
                set { node.logger.Instrumentation.HasRtcAlarm = value; }
            }

            /// <summary>
            /// This logger has a backup battery for LCD and RTC
            /// </summary>
            [PropertyOrder(101)]
            [DisplayName("Ins_HasRtcBattery")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasRtcBattery
            {
                // Read-only; there is no setter, so the grid cannot change it.
                get { return node.logger.Instrumentation.HasRtcBattery; }
            }

            /// <summary>
            /// Type of the built-in modem.
            /// </summary>
            [PropertyOrder(110)]
            [DisplayName("Ins_ModemType")]
            [TypeConverter(typeof(EnumDescriptionConverter))]
            [NotifyParentProperty(true)]
            public eModemType ModemType
            {
                get { return node.logger.Instrumentation.ModemType; }
                set { node.logger.Instrumentation.ModemType = value; }
            }

            /// <summary>
            /// This logger needs an activation process.
            /// Always true for UniCAN3.
            /// </summary>
            [PropertyOrder(112)]
            [DisplayName("Ins_NeedsUplLic")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool NeedsUpLic
            {
                // Derived from two sources, so there is no setter to write back into. It is true
                // when either the instrumentation flag or IsUniCan3 is true.
                get { return node.logger.Instrumentation.ReqUplLic || node.logger.IsUniCan3; }
            }

            /// <summary>
            /// Indicates that this is a modem device with isolated CAN interface
            /// </summary>
            [PropertyOrder(120)]
            [DisplayName("Ins_IsolatedCan")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool IsolatedCAN
            {
                get 
                {
                    // Only bit 0x80 of the first CAN interface byte is tested. Example: 0x81 gives
                    // true and 0x01 gives false. DecodeCanInterfaceType masks the two top bits
                    // away with 0x3F, so the same byte carries both facts.
                    if ((node.logger.Instrumentation.CanInterfaces[0] & 0x80) == 0x80)
                        return true;
                    return false;
                }
            }

            /// <summary>
            /// CAN1: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(200)]
            [DisplayName("Ins_IntfCan1")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan1
            {
                // IntfCan1 to IntfCan12 map to indices 0 to 11 of the same decoder. The entries
                // from IntfCan5 on are shown only for UniCan3 loggers, through OnlyUniCAN3.
                get { return DecodeCanInterfaceType(0); }
            }
            /// <summary>
            /// CAN2: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(210)]
            [DisplayName("Ins_IntfCan2")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan2
            {
                get { return DecodeCanInterfaceType(1); }
            }
            /// <summary>
            /// CAN3: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(220)]
            [DisplayName("Ins_IntfCan3")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan3
            {
                get { return DecodeCanInterfaceType(2); }
            }
            /// <summary>
            /// CAN4: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(230)]
            [DisplayName("Ins_IntfCan4")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan4
            {
                get { return DecodeCanInterfaceType(3); }
            }
            /// <summary>
            /// CAN5: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(231)]
            [DisplayName("Ins_IntfCan5")]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan5
            {
                get { return DecodeCanInterfaceType(4); }
            }
            /// <summary>
            /// CAN6: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(232)]
            [DisplayName("Ins_IntfCan6")]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan6
            {
                get { return DecodeCanInterfaceType(5); }
            }
            /// <summary>
            /// CAN7: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(233)]
            [DisplayName("Ins_IntfCan7")]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan7
            {
                get { return DecodeCanInterfaceType(6); }
            }
            /// <summary>
            /// CAN8: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(234)]
            [DisplayName("Ins_IntfCan8")]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan8
            {
                get { return DecodeCanInterfaceType(7); }
            }
            /// <summary>
            /// CAN9: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(235)]
            [DisplayName("Ins_IntfCan9")]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan9
            {
                get { return DecodeCanInterfaceType(8); }
            }

            /// <summary>
            /// CAN10: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(236)]
            [DisplayName("Ins_IntfCan10")]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan10
            {
                get { return DecodeCanInterfaceType(9); }
            }

            /// <summary>
            /// CAN11: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(237)]
            [DisplayName("Ins_IntfCan11")]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan11
            {
                get { return DecodeCanInterfaceType(10); }
            }
            /// <summary>
            /// CAN12: Type of the instrumented CAN interface.
            /// </summary>
            [PropertyOrder(238)]
            [DisplayName("Ins_IntfCan12")]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            [TypeConverter(typeof(EnumNoInvisibleDescriptionConverter))]
            public eCanPhysLayer IntfCan12
            {
                get { return DecodeCanInterfaceType(11); }
            }
            /// <summary>
            /// multi-gigabit onBoard Ethernet
            /// </summary>
            [PropertyOrder(239)]
            [DisplayName("Ins_IntfMEth")]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            public bool IntfMEth
            {
                // Read straight from the instrumentation, not from the licence; the licence
                // counterpart is ShowLicenses.HasMEthernet.
                get { return node.logger.Instrumentation.HasMEthernet; }
            }
            /// <summary>
            /// This logger is assembled in a housing for high-currents (DCU)
            /// </summary>
            [PropertyOrder(300)]
            [DisplayName("Ins_HasDCHousing")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasDCHousing
            {
                // Also true for any instrumentation whose LogType equals the USBCAN2_SSL value,
                // whether or not IsDch is set.
                get { return node.logger.Instrumentation.IsDch || node.logger.Instrumentation.LogType == (int)eInstrumentation.USBCAN2_SSL; }
            }
            /// <summary>
            /// Logger can act as a USB host controller
            /// </summary>
            [PropertyOrder(310)]
            [DisplayName("Ins_HasUsbContr")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyExpertUniCAN2")]
            public bool HasUsbContr
            {
                // Bit 0 of SpecialUsbConf clear gives true. Example with SpecialUsbConf 4: 4 & 1 =
                // 0, so this is true; HasUsbDev gives 4 & 5 = 4, false; HasUsbHost gives 4 & 3 =
                // 0, true.
                get { return (node.logger.Instrumentation.SpecialUsbConf & 1) == 0; }
            }
            /// <summary>
            /// Logger can act as a USB device
            /// </summary>
            [PropertyOrder(320)]
            [DisplayName("Ins_HasUsbDev")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyExpertAndUsb")]
            public bool HasUsbDev
            {
                // Needs both bit 0 and bit 2 clear, so any value with bit 0 set makes this false
                // as well.
                get { return (node.logger.Instrumentation.SpecialUsbConf & 5) == 0; }
            }
            /// <summary>
            /// Logger can act as a USB host
            /// </summary>
            [PropertyOrder(330)]
            [DisplayName("Ins_HasUsbHost")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyExpertAndUsb")]
            public bool HasUsbHost
            {
                // Needs bits 0 and 1 clear. A value with bit 0 set therefore makes all three USB
                // properties false.
                get { return (node.logger.Instrumentation.SpecialUsbConf & 3) == 0; }
            }

            [PropertyAttributesProvider("OnlyExpert")]
            public virtual void OnlyExpert(PropertyAttributes attr)
            {
                attr.IsBrowsable = Program.Settings.Expert;
            }
            /// <summary>
            /// HasUsbDev and HasUsbHost become visible exactly when HasUsbContr is true, that is,
            /// when bit 0 of SpecialUsbConf is clear. Expert mode is not tested here.
            /// </summary>
            [PropertyAttributesProvider("OnlyExpertAndUsb")]
            public virtual void OnlyExpertAndUsb(PropertyAttributes attr)
            {
                attr.IsBrowsable = this.HasUsbContr;
            }
            /// <summary>
            /// Hides the UniCan3-only interface rows (CAN5 to CAN12 and the multi-gigabit Ethernet
            /// flag) for other loggers.
            /// </summary>
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public virtual void OnlyUniCAN3(PropertyAttributes attr)
            {
                attr.IsBrowsable = node.logger.IsUniCan3;
            }
            [PropertyAttributesProvider("OnlyExpertUniCAN2")]
            public virtual void OnlyExpertUniCAN2(PropertyAttributes attr)
            {
                // Shown only in expert mode and only for loggers that are not UniCan3.
                attr.IsBrowsable = Program.Settings.Expert && !node.logger.IsUniCan3;
            }

            /// <summary>
            /// Determine CAN bus type from analyzed instrumentation and licensing information.
            /// </summary>
            /// <param name="idx">
            /// CAN interface index (0..n) 
            /// according to the instrumentation information.
            /// </param>
            /// <returns>
            /// Type of the CAN interface.
            /// </returns>
            private eCanPhysLayer DecodeCanInterfaceType(int idx)
            {
                // The range test runs first, so CanIntfs and CanInterfaces are never indexed out
                // of range. Indices outside 0 to 11 return -1 cast to the enum.
                if (idx < 0 || idx > 11) return (eCanPhysLayer)(-1); // undefined
                // The null check on Licenses short-circuits before CanIntfs is indexed. An
                // interface whose licence bit is false reads as undefined, whatever its
                // instrumentation byte holds.
                if (node.logger.Licenses == null || !node.logger.Licenses.CanIntfs[idx]) return (eCanPhysLayer)(-1); // undefined
                // 0x3F keeps the low six bits, dropping the 0x80 bit that IsolatedCAN reads and
                // also the 0x40 bit. Example: 0x83 gives 3, which maps to HighSpeed_WoC_FD.
                int intftype = node.logger.Instrumentation.CanInterfaces[idx] & 0x3F; 
                if (intftype == 1)
                {
                    return eCanPhysLayer.HighSpeed;
                }
                if (intftype == 2)
                {
                    return eCanPhysLayer.LowSpeed;
                }
                if (intftype == 3)
                {
                    return eCanPhysLayer.HighSpeed_WoC_FD;
                }
                if (intftype == 4)
                {
                    return eCanPhysLayer.LowSpeed_WoC;
                }
                // Every other code, including 0 and 5 to 63, falls through to -1.
                return (eCanPhysLayer)(-1); // undefined
            }

            /// <summary>
            /// Returned as the summary text for the collapsed entry, in place of the type name.
            /// </summary>
            public override string ToString()
            {
                return "...";
            }
        }

        /// <summary>
        /// UniCAN2 license down from the logger.
        /// </summary>
        [GlobalizedType (typeof(VDataLogger))]
        [TypeConverter(typeof(DynamicPropertyConverter))]
        public class ShowLicenses
        {
            /// <summary>
            /// Every property dereferences node.logger.Licenses without a null check. The outer
            /// Licenses property returns null while that object is null, so it is the only route by
            /// which this wrapper is handed out.
            /// </summary>
            private readonly VDataLogger node;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="node"></param>
            public ShowLicenses(VDataLogger node)
            {
                this.node = node;
            }

            /// <summary>
            /// This license number of channel groups
            /// </summary>
            [PropertyOrder(100)]
            [DisplayName("Lic_ChnlGrp")]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("FullyCustomizable")]
            public int NumChnlGrp 
            { 
                // FullyCustomizable marks this read-only in the grid, so the setter is not used
                // from there.
                get { return node.logger.Licenses.NumChannelGrps; }
                set { node.logger.Licenses.NumChannelGrps = value; }
            }

            /// <summary>
            /// This license number of message groups
            /// </summary>
            [PropertyOrder(110)]
            [DisplayName("Lic_MsgGrp")]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("FullyCustomizable")]
            public int NumMsgGrp 
            {
                get { return node.logger.Licenses.NumMessageGrps; }
                set { node.logger.Licenses.NumMessageGrps = value; }
            }

            /// <summary>
            /// LT only: The license provides reception of GPS.
            /// </summary>
            [PropertyOrder(200)]
            [DisplayName("Lic_HasGps")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasGps 
            {
                // Shown only for UniCan3 loggers; the value maps to Licenses.HasInternalGPS, the
                // same flag GetOptionText reports as GPS.
                get { return node.logger.Licenses.HasInternalGPS; }
                set { node.logger.Licenses.HasInternalGPS = value; }
            }

            /// <summary>
            /// LD/LT only: Blockread is allowed by license.
            /// </summary>
            [PropertyOrder(300)]
            [DisplayName("Lic_HasBlockRead")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasBlockRead 
            {
                get { return node.logger.Licenses.HasBlockRead; }
                set { node.logger.Licenses.HasBlockRead = value; }
            }

            /// <summary>
            /// This license permits CCP logging
            /// </summary>
            [PropertyOrder(310)]
            [DisplayName("Lic_HasProtCcp")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasProtCCP 
            {
                get { return node.logger.Licenses.HasProtCCP; }
                set { node.logger.Licenses.HasProtCCP = value; }
            }

            /// <summary>
            /// This license permits XCP logging
            /// </summary>
            [PropertyOrder(320)]
            [DisplayName("Lic_HasProtXcp")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasProtXCP 
            {
                get { return node.logger.Licenses.HasProtXCP; }
                set { node.logger.Licenses.HasProtXCP = value; }
            }

            /// <summary>
            /// This license permits XCP on IP/UDP logging
            /// </summary>
            [PropertyOrder(321)]
            [DisplayName("Lic_HasProtXcpEth")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasProtXCPEth 
            {
                get { return node.logger.Licenses.HasProtXCPonETH; }
                set { node.logger.Licenses.HasProtXCPonETH = value; }
            }

            /// <summary>
            /// Seed-and-key computations are allowed by license.
            /// </summary>
            [PropertyOrder(330)]
            [DisplayName("Lic_HasSeedKey")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasSeedKey 
            {
                get { return node.logger.Licenses.HasSeedKey; }
                set { node.logger.Licenses.HasSeedKey = value; }
            }

            /// <summary>
            /// This license permits J1939 logging
            /// </summary>
            [PropertyOrder(340)]
            [DisplayName("Lic_HasProtJ1939_1")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasProtJ1939_1 
            {
                // HasProtJ1939_1 maps to Licenses.HasProtJ1939. The next property, named
                // HasProtJ1939, maps to Licenses.HasProtJ1939_2.
                get { return node.logger.Licenses.HasProtJ1939; }
                set { node.logger.Licenses.HasProtJ1939 = value; }
            }

            /// <summary>
            /// UniCAN3 - this license permits J1939 logging #2 mode.
            /// </summary>
            [PropertyOrder(350)]
            [DisplayName("Lic_HasProtJ1939_2")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasProtJ1939 
            {
                // Reads and writes the second J1939 licence flag, HasProtJ1939_2, despite the
                // property name.
                get { return node.logger.Licenses.HasProtJ1939_2; }
                set { node.logger.Licenses.HasProtJ1939_2 = value; }
            }

            /// <summary>
            /// This license permits OBD2 logging
            /// </summary>
            [PropertyOrder(360)]
            [DisplayName("Lic_HasProtOBD2")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasProtObd2 {
                get { return node.logger.Licenses.HasProtOBD2; }
                set { node.logger.Licenses.HasProtOBD2 = value; }
            }

            /// <summary>
            /// OP only: licence allows CAN replay
            /// </summary>
            [PropertyOrder(400)]
            [DisplayName("Lic_HasCanSend")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasCANSend 
            {
                get { return node.logger.Licenses.HasCANSend; }
                set { node.logger.Licenses.HasCANSend = value; }
            }

            /// <summary>
            /// DCH only: Needed to synchronize measurement to external input signal
            /// </summary>
            [PropertyOrder(410)]
            [DisplayName("Lic_HasStim")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasStim 
            {
                get { return node.logger.Licenses.HasSensorStim; }
                set { node.logger.Licenses.HasSensorStim = value; }
            }

            /// <summary>
            /// UniCAN3 - this license permits AUTOSAR logging
            /// </summary>
            [PropertyOrder(412)]
            [DisplayName("Lic_HasProtAutosar")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            public bool HasProtAutosar 
            {
                get { return node.logger.Licenses.HasProtAutosar; }
                set { node.logger.Licenses.HasProtAutosar = value; }
            }

            /// <summary>
            /// UniCAN3 - this license permits any combination of CHN_SYNC and BUS_WAKE_UP_IN/OUT stuff
            /// </summary>
            [PropertyOrder(420)]
            [DisplayName("Lic_HasWoC")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasWoC
            {
                get { return node.logger.Licenses.HasWakeOnCan; }
                set { node.logger.Licenses.HasWakeOnCan = value; }
            }
            /// <summary>
            /// This license permits no-message-lost (UniCAN3 - this license also permits sensor data limiter mode)
            /// </summary>
            [PropertyOrder(421)]
            [DisplayName("Lic_HasNoMessageLost")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasNoMessageLost
            {
                get { return node.logger.Licenses.HasNoMessageLost; }
                set { node.logger.Licenses.HasNoMessageLost = value; }
            }
            /// <summary>
            /// UniCAN3 - this license permits CAN FD logging
            /// </summary>
            [PropertyOrder(431)]
            [DisplayName("Lic_HasCanFd")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasCanFd
            {
                get { return node.logger.Licenses.HasCanFd; }
                set { node.logger.Licenses.HasCanFd = value; }
            }
            /// <summary>
            /// UniCAN3 - this license permits ETH interface
            /// </summary>
            [PropertyOrder(432)]
            [DisplayName("Lic_HasMEthernet")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasMEthernet
            {
                // Maps to Licenses.EthIntf. HasEthernet below uses a different licence flag,
                // Licenses.HasEthernet.
                get { return node.logger.Licenses.EthIntf; }
                set { node.logger.Licenses.EthIntf = value; }
            }
            /// <summary>
            /// UniCAN3 - this license permits WiFi interface
            /// </summary>
            [PropertyOrder(433)]
            [DisplayName("Lic_HasWiFi")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasWiFi
            {
                get { return node.logger.Licenses.HasWiFi; }
                set { node.logger.Licenses.HasWiFi = value; }
            }
            /// <summary>
            /// UniCAN3 - this license permits Ethernet interface
            /// </summary>
            [PropertyOrder(434)]
            [DisplayName("Lic_HasEthernet")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasEthernet
            {
                get { return node.logger.Licenses.HasEthernet; }
                set { node.logger.Licenses.HasEthernet = value; }
            }
            /// <summary>
            /// UniCAN3 - this license permits Bluetooth interface
            /// </summary>
            [PropertyOrder(435)]
            [DisplayName("Lic_HasBluetooth")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasBluetooth
            {
                get { return node.logger.Licenses.HasBluetooth; }
                set { node.logger.Licenses.HasBluetooth = value; }
            }
            /// <summary>
            /// UniCAN3 - this license permits data upload to media or cloud
            /// </summary>
            [PropertyOrder(436)]
            [DisplayName("Lic_HasDataUpload")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("RequiresUploadLicense")]
            public bool HasDataUpload
            {
                // Visibility follows RequiresUploadLicense, not OnlyUniCAN3, so it can also appear
                // on loggers whose instrumentation requires an upload licence.
                get { return node.logger.Licenses.HasDataUpload; }
                set { node.logger.Licenses.HasDataUpload = value; }
            }

            [PropertyOrder(437)]
            [DisplayName("Lic_HasMedapProto")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasMedapProto
            {
                get { return node.logger.Licenses.HasMedapProto; }
                set { node.logger.Licenses.HasMedapProto = value; }
            }

            /// <summary>
            /// UniCAN3 - this license permits monitor (or test) mode of MQTT transport protocol.
            /// </summary>
            [PropertyOrder(440)]
            [DisplayName("Lic_HasMqttMonitor")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public bool HasMqttMonitor
            {
                get { return node.logger.Licenses.HasMqttMonitor; }
                set { node.logger.Licenses.HasMqttMonitor = value; }
            }

            [PropertyOrder(442)]
            [DisplayName("Lic_FeatureLevel")]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public uint FeatureLevel
            {
                // Unsigned value passed through from the licence as it stands.
                get { return node.logger.Licenses.FeatureLevel; }
                set { node.logger.Licenses.FeatureLevel = value; }
            }

            [PropertyOrder(444)]
            [DisplayName("Lic_Support")]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public uint Support
            {
                // The property named Support reads and writes Licenses.SupportYear.
                get { return node.logger.Licenses.SupportYear; }
                set { node.logger.Licenses.SupportYear = value; }
            }

            /// <summary>
            /// USB: Device can be opened from host and is enabled in license.
            /// </summary>
            [PropertyOrder(500)]
            [DisplayName("Lic_HasUsbBasic")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN2")]
            public bool HasUsbBasic 
            {
                // Shown only for UniCan2 loggers, as are the other two USB licence flags.
                get { return node.logger.Licenses.HasUSBBasic; }
                set { node.logger.Licenses.HasUSBBasic = value; }
            }

            /// <summary>
            /// USB: Device can be opened from host and is enabled in license.
            /// </summary>
            [PropertyOrder(510)]
            [DisplayName("Lic_HasUsbDevice")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN2")]
            public bool HasUsbDevice 
            {
                get { return node.logger.Licenses.HasUSBDevice; }
                set { node.logger.Licenses.HasUSBDevice = value; }
            }

            /// <summary>
            /// USB: Device can do USB networking and is enabled in license.
            /// </summary>
            [PropertyOrder(520)]
            [DisplayName("Lic_HasUsbNetwork")]
            [TypeConverter(typeof(BoolYesNoConverter))]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("OnlyUniCAN2")]
            public bool HasUsbNetwork 
            {
                get { return node.logger.Licenses.HasUSBNetwork; }
                set { node.logger.Licenses.HasUSBNetwork = value; }
            }

            /// <summary>
            /// This device offers the number of digital inputs.
            /// </summary>
            [PropertyOrder(600)]
            [DisplayName("Lic_DigitalIn")]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("FullyCustomizable")]
            public int DigitalIn 
            {
                // Marked read-only by FullyCustomizable, like the group counts above.
                get { return node.logger.Licenses.DigitalIn; }
                set { node.logger.Licenses.DigitalIn = value; }
            }

            /// <summary>
            /// This device offers the number of digital outputs.
            /// </summary>
            [PropertyOrder(610)]
            [DisplayName("Lic_DigitalOut")]
            [NotifyParentProperty(true)]
            [PropertyAttributesProvider("FullyCustomizable")]
            public int DigitalOut 
            {
                get { return node.logger.Licenses.DigitalOut; }
                set { node.logger.Licenses.DigitalOut = value; }
            }

            /// <summary>
            /// Summary text for the collapsed entry, as in ShowInstrumentation.
            /// </summary>
            public override string ToString()
            {
                return "...";
            }

            /// <summary>
            /// Sets read-only only; visibility is left unchanged, so the counts stay visible but
            /// cannot be edited.
            /// </summary>
            [PropertyAttributesProvider("FullyCustomizable")]
            public void FullyCustomizable(PropertyAttributes attr)
            {
                attr.IsReadOnly = true; // no changes on license
            }
            [PropertyAttributesProvider("OnlyUniCAN3")]
            public void OnlyUniCAN3(PropertyAttributes attr)
            {
                // Same visibility rule as ShowInstrumentation.OnlyUniCAN3, applied to the licence
                // flags.
                attr.IsBrowsable = node.logger.IsUniCan3;
            }
            [PropertyAttributesProvider("OnlyUniCAN2")]
            public void OnlyUniCAN2(PropertyAttributes attr)
            {
                // Counterpart for UniCan2-only licence rows.
                attr.IsBrowsable = node.logger.IsUniCan2;
            }
            /// <summary>
            /// The ?. together with == true makes a null Instrumentation count as false instead of
            /// throwing, so the rule also holds before any instrumentation data exists.
            /// </summary>
            [PropertyAttributesProvider("RequiresUploadLicense")]
            public void RequiresUploadLicense(PropertyAttributes attr)
            {
                // This is shown on UniCAN3, or where instrumentation requires an upload licence.
                attr.IsBrowsable = node.logger.IsUniCan3 || node.logger.Instrumentation?.ReqUplLic == true;
            }
        }

        #region check for settings compatibility and/or enable/disable properties

        /// <summary>
        /// Each of these three checks sets browsable and read-only together, so a property is
        /// either shown and editable or hidden. Example: an SSL UniCan2 logger hides ApiLevel and
        /// shows ApiLevelSsl as editable.
        /// </summary>
        [PropertyAttributesProvider("CheckStdDevice")]
        public void CheckStdDevice(PropertyAttributes attr)
        {
            bool val = logger.IsUniCan2 && !logger.IsSsl;
            attr.IsBrowsable = val;
            attr.IsReadOnly = !val;
        }

        [PropertyAttributesProvider("CheckSslDevice")]
        public void CheckSslDevice(PropertyAttributes attr)
        {
            bool val = logger.IsUniCan2 && logger.IsSsl;
            attr.IsBrowsable = val;
            attr.IsReadOnly = !val;
        }

        [PropertyAttributesProvider("CheckUC3Device")]
        public void CheckUC3Device(PropertyAttributes attr)
        {
            bool val = logger.IsUniCan3;
            attr.IsBrowsable = val;
            attr.IsReadOnly = !val;
        }

        /// <summary>
        /// Only read-only is toggled. Licenses and Instrumentation stay listed without data, and
        /// their getters then return null. Both properties follow HasLicenses.
        /// </summary>
        [PropertyAttributesProvider("ShowLicenseInfo")]
        public void ShowLicenseInfo(PropertyAttributes attr)
        {
            attr.IsReadOnly = !logger.HasLicenses;
        }

        [PropertyAttributesProvider("ShowInstrumentInfo")]
        public void ShowInstrumentInfo(PropertyAttributes attr)
        {
            attr.IsReadOnly = !logger.HasInstrumentation;
        }

        [PropertyAttributesProvider("ShowInstrumentMissing")]
        public void ShowInstrumentMissing(PropertyAttributes attr)
        {
            attr.IsBrowsable = !logger.HasInstrumentation;
        }

        [PropertyAttributesProvider("ShowOnSecureDevice")]
        public void ShowOnSecureDevice(PropertyAttributes attr)
        {
            // The assignment inside the expression sets IsBrowsable to DeviceSecure and IsReadOnly
            // to its negation in one statement. Example: DeviceSecure false gives hidden and
            // read-only.
            attr.IsReadOnly = !(attr.IsBrowsable = logger.DeviceSecure);
        }
        [PropertyAttributesProvider("ShowDevicePassword")]
        public void ShowDevicePassword(PropertyAttributes attr)
        {
            // Same pattern keyed on DeviceEncrypted, so the password row appears only once
            // encryption has been switched on for the logger.
            attr.IsReadOnly = !(attr.IsBrowsable = logger.DeviceEncrypted);
        }
        #endregion

        #region combobox helpers

        /// <summary>
        /// Measurement configurations come from the project-wide table on Control, while transport
        /// configurations and conversions come from the logger's own tables.
        /// </summary>
        [ComboboxDataProvider("ConfigurationCtrl")]
        private DataTable ListConfigs()
        {
            return PrependDefault(Control.ConfigsTable);
        }

        [ComboboxDataProvider("TransportConfigCtrl")]
        private DataTable ListTConfigs()
        {
            return PrependDefault(logger.TransportConfigsTable);
        }

        [ComboboxDataProvider("ConversionCtrl")]
        private DataTable ListConversions()
        {
            return PrependDefault(logger.ConversionsTable);
        }

        /// <summary>
        /// Works on a copy, so the source table never gains the extra row. A row with Display set
        /// to the UseProjectDef.Val text and Value set to null is inserted at index 0, giving the
        /// entry that stands for "no logger-specific value". The source table must have Display and
        /// Value columns, or the indexer throws.
        /// </summary>
        private DataTable PrependDefault(DataTable dt)
        {
            dt = dt.Copy();
            DataRow dr = dt.NewRow();
            dr["Display"] = res.GetString("UseProjectDef.Val");
            dr["Value"] = null;
            dt.Rows.InsertAt(dr, 0);
            return dt;
        }

        /// <summary>
        /// Each list feeds one of the three ApiLevel properties and matches that property's
        /// converter.
        /// </summary>
        [ComboboxDataProvider("ApiLevelSelection")]
        private DataTable ListApiLevels()
        {
            return ApiLevels.UC2P_FwVersTable(true);
        }

        [ComboboxDataProvider("ApiLevelSelectionSsl")]
        private DataTable ListApiLevelsSsl()
        {
            return ApiLevels.UC2PSsl_FwVersTable(true);
        }

        [ComboboxDataProvider("ApiLevelSelectionUC3")]
        private DataTable ListApiLevelsUC3()
        {
            return ApiLevels.UC3_FwVersTable(true);
        }
        #endregion

        #region logger type enum handling
        /// <summary>
        /// The direct cast requires the controller's Parent to be a ProjectCtrl. block is always
        /// returned as false.
        /// </summary>
        [DE.Velmerix.UniConf.GuiBase.Attributes.EnumDescriptionSelection("LoggerType")]
        private void SetLoggerTypeAttributes(out bool block, 
            out Type[] att, 
            out object enumMask)
        {
            // The enum entries offered depend on the model type: SSL loggers get
            // SslLoggerAttribute values, the others VelmerixLoggerAttribute. The mask narrows the
            // list further to what the parent project allows.
            bool isSsl = Logger.Model is Base.Model.DataLogger.SslLogger;
            att = new[] { isSsl ? typeof(Controller.Proj.SslLoggerAttribute) : typeof(Controller.Proj.VelmerixLoggerAttribute) };
            block = false;
            enumMask = ((ProjectCtrl)logger.Parent).LoggerTypeSubset;
        }
        #endregion

        #region context menu actions
        /// <summary>
        /// Builds all menu items once, wires their handlers and places them into the card, USB, FTP
        /// and file submenus. What each submenu contains is fixed here; what is enabled or visible
        /// is set each time a menu opens. sslFamily is set only here, from the parent's transport
        /// configuration at construction time.
        /// </summary>
        private void InitCMenu()
        {
            // The base menu is set up before the logger-specific items are appended to it.
            base.InitCMenu();
            // determine if logger is current family (does not use FTP server but SSL Server on upload/services FTP)
            sslFamily = false;
            // If the parent is not a WDataLoggers, sslFamily stays false and the FTP-based layout
            // is used.
            if (parent is WDataLoggers)
            {
                WDataLoggers wd = parent as WDataLoggers;
                // A TransportConfigSslCtrl on the parent marks the SSL family. The end of this
                // method then hides the card, FTP and USB submenus, and contextMenu_Opening shows
                // the file submenu instead of FTP.
                sslFamily = wd.CurrentTConfig is TransportConfigSslCtrl;
            }
            miDspState = new ToolStripMenuItem(res.GetString("miDspState"));
            smOnFtp = new ToolStripMenuItem(res.GetString("smOnFtp"));
            smOnCard = new ToolStripMenuItem(res.GetString("smOnCard"));
            smOnFile = new ToolStripMenuItem(res.GetString("smOnFile"));
            smOnUsb = new ToolStripMenuItem(res.GetString("smOnUsb"));
            miDelLog = new ToolStripMenuItem(res.GetString("miDelLog"));
            miDupLog = new ToolStripMenuItem(res.GetString("miDupLog")) {Enabled = false};
            // Structure is as follows:  ImmFtps / DlyFtps
            //                                      [ImmCard] / [DlyCard]
            miFtpImm = new ToolStripMenuCategory(res.GetString("miFtpImm")); 
            miRecCfgIm = new ToolStripMenuItem(res.GetString("miRecCfg")); 
            miTrnCfgIm = new ToolStripMenuItem(res.GetString("miTrnCfg"));
            miFirmwIm = new ToolStripMenuItem(res.GetString("miFirmw"));
            miLicsIm = new ToolStripMenuItem(res.GetString("miLicense"));
            miRecCfgIm2 = new ToolStripMenuItem(res.GetString("miRecCfg")); 
            miTrnCfgIm2 = new ToolStripMenuItem(res.GetString("miTrnCfg"));
            miFirmwIm2 = new ToolStripMenuItem(res.GetString("miFirmw"));
            miFtpDly = new ToolStripMenuCategory(res.GetString("miFtpDly"));
            miRecCfgDl = new ToolStripMenuItem(res.GetString("miRecCfg"));
            miTrnCfgDl = new ToolStripMenuItem(res.GetString("miTrnCfg")); 
            miFirmwDl = new ToolStripMenuItem(res.GetString("miFirmw"));
            miLicsDl = new ToolStripMenuItem(res.GetString("miLicense"));
            miRecCfgDl2 = new ToolStripMenuItem(res.GetString("miRecCfg"));
            miTrnCfgDl2 = new ToolStripMenuItem(res.GetString("miTrnCfg"));
            miFirmwDl2 = new ToolStripMenuItem(res.GetString("miFirmw"));
            miCardFill = new ToolStripMenuItem(res.GetString("miCardFill"));
            miCardRead = new ToolStripMenuItem(res.GetString("miCardRead"));
            miCardFrmw = new ToolStripMenuItem(res.GetString("miFirmw"));
            miCardFormatEnc = new ToolStripMenuItem(res.GetString("miFormatEncr"));
            miExpCfgFiles = new ToolStripMenuItem(res.GetString("miExpCfgFiles"));
            // UniCAN3 only
            miCurrMeasVals = new ToolStripMenuItem(res.GetString("miCurrMeasVals")) { Font = BoldContextMenuFont };
            miUsbFill = new ToolStripMenuItem(res.GetString("miUsbFill"));
            miUsbRead = new ToolStripMenuItem(res.GetString("miUsbRead"));
            miUsbFrmw = new ToolStripMenuItem(res.GetString("miUsbFrmw"));
            miUsbStartMs = new ToolStripMenuItem(res.GetString("miUsbStartMs"));
            miUsbStopMs = new ToolStripMenuItem(res.GetString("miUsbStopMs"));
            miUsbStopMsPerm = new ToolStripMenuItem(res.GetString("miUsbStopMsPerm"));
            miUsbFormat = new ToolStripMenuItem(res.GetString("miFormatEncr"));
            miSetEncrypt = new ToolStripMenuItem(res.GetString("miSetEncrypt"));
            miRemEncrypt = new ToolStripMenuItem(res.GetString("miRemEncrypt"));
            miUsbSetUploadCerts = new ToolStripMenuItem(res.GetString("miUsbSetUploadCerts"));
            miUsbCheckUploadCerts = new ToolStripMenuItem(res.GetString("miUsbCheckUploadCerts"));
            miUsbSetMqttCerts = new ToolStripMenuItem(res.GetString("miUsbSetMqttCerts"));
            miUsbCheckMqttCerts = new ToolStripMenuItem(res.GetString("miUsbCheckMqttCerts"));
            miMoveFtp = new ToolStripMenuItem(res.GetString("miMoveFtp"));
            miFileImm = new ToolStripMenuCategory(res.GetString("miFileImm"));
            miFileDly = new ToolStripMenuCategory(res.GetString("miFileDly"));
            miFileRecCfgImm = new ToolStripMenuCategory(res.GetString("miRecCfg")); 
            miFileTrnCfgImm = new ToolStripMenuCategory(res.GetString("miTrnCfg")); 
            miFileFirmwCfgImm = new ToolStripMenuCategory(res.GetString("miFirmw")); 
            miFileRecCfgDl = new ToolStripMenuCategory(res.GetString("miRecCfg")); 
            miFileTrnCfgDl = new ToolStripMenuCategory(res.GetString("miTrnCfg")); 
            miFileFirmwCfgDl = new ToolStripMenuCategory(res.GetString("miFirmw")); 
            // building up the logger context menu tree (only dynamic fields declared, others resulted in predesigner code object)
            contextMenu.SuspendLayout();
            // Top-level order: live values, card, USB, FTP, file, export and delete, followed by
            // the base separator and the properties item. smOnFtp and smOnFile are both added, and
            // contextMenu_Opening makes exactly one of them visible.
            contextMenu.Items.AddRange(new ToolStripItem[] {                
                miCurrMeasVals,
                new ToolStripSeparator(),
                smOnCard, 
                smOnUsb, 
                smOnFtp, 
                smOnFile, 
                miExpCfgFiles,
                new ToolStripSeparator(), 
                miDelLog, 
                miSeparator, 
                miProperties });
            // ResumeLayout(false) resumes layout without forcing an immediate pass, since the
            // items are laid out when the menu is shown.
            contextMenu.ResumeLayout(false);
            // connect the handlers
            miDelLog.Click += new System.EventHandler(this.miDelLog_Click);
            // Each handler is attached once here. Since InitCMenu runs once per node, clicks are
            // not delivered twice.
            miDupLog.Click += new System.EventHandler(this.miDupLog_Click);
            miCardFill.Click += new System.EventHandler(this.miCardFill_Click);
            miCardFrmw.Click += new System.EventHandler(this.miCardFrmw_Click);
            miCardFormatEnc.Click += new System.EventHandler(this.miCardFormatEnc_Click);
            miExpCfgFiles.Click += new System.EventHandler(this.miExpCfgFiles_Click);
            miUsbRead.Click += new System.EventHandler(this.miUsbRead_Click);
            miUsbFill.Click += new System.EventHandler(this.miUsbFill_Click);
            miUsbFrmw.Click += new System.EventHandler(this.miUsbFrmw_Click);
            miUsbStartMs.Click += new System.EventHandler(this.miUsbStartStop_Click);
            miUsbStopMs.Click += new System.EventHandler(this.miUsbStartStop_Click);
            miUsbStopMsPerm.Click += new System.EventHandler(this.miUsbStartStop_Click);
            miUsbFormat.Click += new EventHandler(miUsbFormat_Click);
            // The card handler is empty, so opening the card submenu changes no item state.
            smOnCard.DropDownOpening += new System.EventHandler(this.smOnCard_DropDownOpening);
            // Recomputes the FTP items every time the FTP submenu opens, because the effective
            // transport configuration can change between openings.
            smOnFtp.DropDownOpening += new System.EventHandler(this.smOnFtp_DropDownOpening);
            // Uses the drop-down's cancellable Opening event, so smOnUsb_DropDown_Opening can stop
            // the USB submenu from opening while no device is connected.
            smOnUsb.DropDown.Opening += smOnUsb_DropDown_Opening;
            // Enabled in contextMenu_Opening only for a connected UniCan3 logger.
            miCurrMeasVals.Click += new System.EventHandler(this.miCurrMeasVals_Click);
            // Tags
            miRecCfgIm.Tag = 0;
            // The tag encodes action and timing: 0 measurement config, 1 transport config, 2
            // firmware, 3 licence, plus 4 for delayed. The click handlers subtract 4 to recover
            // the action; for example, miFirmwDl's tag 6 means delayed firmware. Tags are stored
            // boxed as int and unboxed with a cast.
            miTrnCfgIm.Tag = 1;
            miFirmwIm.Tag = 2;
            miLicsIm.Tag = 3;
            miRecCfgDl.Tag = 4;
            miTrnCfgDl.Tag = 5;
            miFirmwDl.Tag = 6;
            miLicsDl.Tag = 7;
            // The file-submenu copies reuse the same codes. There is no licence variant among
            // them, and miFileSubMenu_Click handles codes 0 to 2.
            miRecCfgIm2.Tag = 0;
            miTrnCfgIm2.Tag = 1;
            miFirmwIm2.Tag = 2;
            miRecCfgDl2.Tag = 4;
            miTrnCfgDl2.Tag = 5;
            miFirmwDl2.Tag = 6;
            // Move configurations handler
            miMoveFtp.Click += new EventHandler(miMoveFtp_Click);
            // Building up the lower part of config and submenu subtrees
            smOnFile.DropDownItems.Add(miFileImm);      //   smOnFile / FileImm
            // The file submenu is a flat list: a category header followed by its items, in two
            // groups.
            smOnFile.DropDownItems.Add(miRecCfgIm2);    //              / miRecCfgIm2
            smOnFile.DropDownItems.Add(miTrnCfgIm2);    //              / miTrnCfgIm2
            smOnFile.DropDownItems.Add(miFirmwIm2);     //              / miFirmwIm2
            smOnFile.DropDownItems.Add(miFileDly);      //              / FileDly
            smOnFile.DropDownItems.Add(miRecCfgDl2);    //              / miRecCfgDl2
            smOnFile.DropDownItems.Add(miTrnCfgDl2);    //              / miTrnCfgDl2
            // All file items share miFileSubMenu_Click, which picks the action from the sender's
            // Tag.
            miRecCfgIm2.Click += new EventHandler(miFileSubMenu_Click);
            miTrnCfgIm2.Click += new EventHandler(miFileSubMenu_Click);
            miFirmwIm2.Click += new EventHandler(miFileSubMenu_Click);
            miRecCfgDl2.Click += new EventHandler(miFileSubMenu_Click);
            miTrnCfgDl2.Click += new EventHandler(miFileSubMenu_Click);
            miFirmwDl2.Click += new EventHandler(miFileSubMenu_Click);
            // miDspState is added first and is disabled every time the FTP submenu opens.
            smOnFtp.DropDownItems.Add(miDspState);      smOnFtp.DropDownItems.Add(miFtpImm);
            smOnFtp.DropDownItems.Add(miRecCfgIm);      //  smOnFtp / miFtpImm / miRecCfgIm
            smOnFtp.DropDownItems.Add(miTrnCfgIm);      //          / miFtpImm / miTrnCfgIm
            smOnFtp.DropDownItems.Add(miFirmwIm);       //          / miFtpImm / miFirmwIm
            smOnFtp.DropDownItems.Add(miLicsIm);        //          / miFtpImm / miLicsIm
            smOnFtp.DropDownItems.Add(miFtpDly);
            smOnFtp.DropDownItems.Add(miRecCfgDl);      //          / miFtpDly / miRecCfgDl
            smOnFtp.DropDownItems.Add(miTrnCfgDl);      //          / miFtpDly / miTrnCfgDl
            smOnFtp.DropDownItems.Add(miFirmwDl);       //          / miFtpDly / miFirmwDl
            smOnFtp.DropDownItems.Add(miLicsDl);        //          / miFtpDly / miLicsDl
            smOnFtp.DropDownItems.Add(new ToolStripSeparator());
            // miMoveFtp sits after a separator and is enabled only when an UncPath is configured,
            // as checked in smOnFtp_DropDownOpening.
            smOnFtp.DropDownItems.Add(miMoveFtp);
            // The card submenu holds fill and firmware, then the format item after a separator.
            smOnCard.DropDownItems.Add(miCardFill); 
            smOnCard.DropDownItems.Add(miCardFrmw); 
            smOnCard.DropDownItems.Add(new ToolStripSeparator());
            smOnCard.DropDownItems.Add(miCardFormatEnc); 
            // The USB submenu holds fill and firmware, the encryption pair, formatting, and the
            // certificate block behind miUsbSepCert.
            smOnUsb.DropDownItems.Add(miUsbFill);
            smOnUsb.DropDownItems.Add(miUsbFrmw);
            smOnUsb.DropDownItems.Add(new ToolStripSeparator());
            smOnUsb.DropDownItems.Add(miSetEncrypt);
            smOnUsb.DropDownItems.Add(miRemEncrypt);
            miSetEncrypt.Click += miSetEncrypt_Click;
            miRemEncrypt.Click += miRemEncrypt_Click;
            miUsbSetUploadCerts.Click += miUsbSetUploadCerts_Click;
            miUsbCheckUploadCerts.Click += miUsbCheckUploadCerts_Click;
            miUsbSetMqttCerts.Click += miUsbSetMqttCerts_Click;
            miUsbCheckMqttCerts.Click += miUsbCheckMqttCerts_Click;
            smOnUsb.DropDownItems.Add(new ToolStripSeparator());
            smOnUsb.DropDownItems.Add(miUsbFormat);
            // This separator and the upload-certificate items below are hidden together when the
            // logger has no certificate store.
            smOnUsb.DropDownItems.Add(miUsbSepCert);
            smOnUsb.DropDownItems.Add(miUsbSetUploadCerts);
            smOnUsb.DropDownItems.Add(miUsbSetMqttCerts);
            smOnUsb.DropDownItems.Add(miUsbCheckUploadCerts);
            smOnUsb.DropDownItems.Add(miUsbCheckMqttCerts);
            // Connecting the actions
            miRecCfgIm.Click += new EventHandler(miFtpSubMenu_Click);
            miTrnCfgIm.Click += new EventHandler(miFtpSubMenu_Click);
            miFirmwIm.Click += new EventHandler(miFtpSubMenu_Click);
            miLicsIm.Click += new EventHandler(miFtpSubMenu_Click);
            miRecCfgDl.Click += new EventHandler(miFtpSubMenu_Click);
            miTrnCfgDl.Click += new EventHandler(miFtpSubMenu_Click);
            miFirmwDl.Click += new EventHandler(miFtpSubMenu_Click);
            miLicsDl.Click += new EventHandler(miFtpSubMenu_Click);
            // For the SSL family the card, FTP and USB submenus are hidden here.
            // contextMenu_Opening never sets smOnCard or smOnUsb visible again, so they stay
            // hidden; it keeps smOnFtp hidden and shows smOnFile.
            if (sslFamily)
            {
                smOnCard.Visible = false;
                smOnFtp.Visible = false;
                smOnUsb.Visible = false;
            }
        }

        /// <summary>
        /// Enabled only for a connected UniCan3 logger, so the window opened here shows live data
        /// from a reachable device.
        /// </summary>
        private void miCurrMeasVals_Click(object sender, EventArgs e)
        {
            ActivateDocumentWindow();
        }

        /// <summary>
        /// Only UniCan3 loggers open the details window; for other loggers the call just clears the
        /// flag. DocTreeElement.ChangePane is reset to false in both cases.
        /// </summary>
        public override void ActivateDocumentWindow(object preselection)
        {
            if (logger.IsUniCan3)
            {
                base.ActivateDocumentWindow(preselection);
            }
            DocTreeElement.ChangePane = false;
        }
        #endregion

        #region security
        /// <summary>
        /// Asks first, with No as the default button. It then calls RemoveDeviceEncryption on the
        /// port of the connected device and reports the bool result. The indexer lookup needs a
        /// connected device; the item is enabled only when connEnc is true, which itself requires a
        /// connection.
        /// </summary>
        private void miRemEncrypt_Click(object sender, EventArgs e)
        {
            String head = res.GetString("RemEncryptCapt");
            String body = res.GetString("RemEncryptWarn");
            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                head, body, eTaskDialogButtons.YesNo, 
                eTaskDialogDefButton.No, 
                eSysIcons.Warning) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            // A device that is not in the list makes the indexer throw, which is why the menu
            // state above matters.
            ConnDeviceInfo cdi = CompleteControl.DeviceInfoList[this.SerNo];
            if (logger.RemoveDeviceEncryption(cdi.Port))
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName, res.GetString("RemEncryptSucc"), String.Empty, eTaskDialogButtons.OK, eTaskDialogDefButton.Button1, eSysIcons.Information);
            }
            else
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName, res.GetString("RemEncryptFail"), "Ggf. Speicherkarte aus Gerät entfernen.", eTaskDialogButtons.OK, eTaskDialogDefButton.Button1, eSysIcons.Error);
            }
        }

        /// <summary>
        /// A null Notification from SetDeviceEncryption means success. Otherwise its Display text
        /// is logged and inserted into the SetEncryptFail message. The item sits inside smOnUsb,
        /// whose drop-down does not open without a connected device, so the indexer below finds its
        /// entry.
        /// </summary>
        private void miSetEncrypt_Click(object sender, EventArgs e)
        {
            String head = res.GetString("SetEncryptCapt");
            String body = res.GetString("SetEncryptWarn");
            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                head, body, eTaskDialogButtons.YesNo, 
                eTaskDialogDefButton.No, 
                eSysIcons.Warning) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            ConnDeviceInfo cdi = CompleteControl.DeviceInfoList[this.SerNo];
            Notification result = logger.SetDeviceEncryption(cdi.Port);
            if (result == null)
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName, res.GetString("SetEncryptSucc"), String.Empty, eTaskDialogButtons.OK, eTaskDialogDefButton.Button1, eSysIcons.Information);
            }
            else
            {
                Control.Log(CtrlLogLevel.Error, result.Display);
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName, String.Format(res.GetString("SetEncryptFail"), result.Display), "Ggf. Speicherkarte aus Gerät entfernen.", eTaskDialogButtons.OK, eSysIcons.Error);
            }
        }

        /// <summary>
        /// TryGetValue leaves port null when the device is not connected, and that null is passed
        /// on to the wizard. With a certificate store, the TLS wizard for DataUpload certificates
        /// is used; otherwise the SSL key wizard is used. DialogPresent is set on the main form
        /// while the modal wizard is shown.
        /// </summary>
        private void miUsbSetUploadCerts_Click(object sender, EventArgs e)
        {
            string port = null;
            ConnDeviceInfo cdi;
            if (CompleteControl.DeviceInfoList.TryGetValue(this.SerNo, out cdi))
            {
                port = cdi.Port;
            }
            if (logger.HasCertificateStore)
            {
                // The using block disposes the wizard once the modal dialog returns.
                using (SetTlsKeysWz wiz = new SetTlsKeysWz(logger, port, eCertificateClass.DataUpload))
                {
                    LeanMainForm main = ownerWindow.MainAppWindow as LeanMainForm;
                    if (main != null) main.DialogPresent = true;
                    wiz.ShowDialog(ownerWindow.MainAppWindow);
                    if (main != null) main.DialogPresent = false;
                }
            }
            else
            {
                using (SetSslKeysWz wiz = new SetSslKeysWz(port, logger.IsUniCan3))
                {
                    LeanMainForm main = ownerWindow.MainAppWindow as LeanMainForm;
                    if (main != null) main.DialogPresent = true;
                    wiz.ShowDialog(ownerWindow.MainAppWindow);
                    if (main != null) main.DialogPresent = false;
                }
            }
        }
        /// <summary>
        /// Does nothing when the logger has no certificate store; there is no fallback wizard for
        /// checking.
        /// </summary>
        private void miUsbCheckUploadCerts_Click(object sender, EventArgs e)
        {
            string port = null;
            ConnDeviceInfo cdi;
            if (CompleteControl.DeviceInfoList.TryGetValue(this.SerNo, out cdi))
            {
                port = cdi.Port;
            }
            if (logger.HasCertificateStore)
            {
                using (CheckTlsKeysWz wiz = new CheckTlsKeysWz(logger, port, eCertificateClass.DataUpload))
                {
                    LeanMainForm main = ownerWindow.MainAppWindow as LeanMainForm;
                    if (main != null) main.DialogPresent = true;
                    wiz.ShowDialog(ownerWindow.MainAppWindow);
                    if (main != null) main.DialogPresent = false;
                }
            }
        }
        /// <summary>
        /// Same flow as the upload variant, but for the MqttBroker certificate class and without a
        /// fallback when the logger has no certificate store.
        /// </summary>
        private void miUsbSetMqttCerts_Click(object sender, EventArgs e)
        {
            string port = null;
            ConnDeviceInfo cdi;
            if (CompleteControl.DeviceInfoList.TryGetValue(this.SerNo, out cdi))
            {
                port = cdi.Port;
            }
            if (logger.HasCertificateStore)
            {
                using (SetTlsKeysWz wiz = new SetTlsKeysWz(logger, port, eCertificateClass.MqttBroker))
                {
                    LeanMainForm main = ownerWindow.MainAppWindow as LeanMainForm;
                    if (main != null) main.DialogPresent = true;
                    wiz.ShowDialog(ownerWindow.MainAppWindow);
                    if (main != null) main.DialogPresent = false;
                }
            }
        }
        /// <summary>
        /// MQTT counterpart of miUsbCheckUploadCerts_Click; silent without a certificate store.
        /// </summary>
        private void miUsbCheckMqttCerts_Click(object sender, EventArgs e)
        {
            string port = null;
            ConnDeviceInfo cdi;
            if (CompleteControl.DeviceInfoList.TryGetValue(this.SerNo, out cdi))
            {
                port = cdi.Port;
            }
            if (logger.HasCertificateStore)
            {
                using (CheckTlsKeysWz wiz = new CheckTlsKeysWz(logger, port, eCertificateClass.MqttBroker))
                {
                    LeanMainForm main = ownerWindow.MainAppWindow as LeanMainForm;
                    if (main != null) main.DialogPresent = true;
                    wiz.ShowDialog(ownerWindow.MainAppWindow);
                    if (main != null) main.DialogPresent = false;
                }
            }
        }
        #endregion

        #region move config from/to old to/from new

        /// <summary>
        /// Validates the configuration, lets the user pick the old transport configuration in
        /// DSelectOldNewFtp, asks for confirmation, then uploads the transport configuration
        /// directly, passing that old configuration, on a worker thread while DActionWait waits.
        /// Only the worker's bool result decides between the success and failure messages.
        /// </summary>
        private void miMoveFtp_Click(object sender, EventArgs e)
        {
            if (!ExportPreCheck())
            {
                return;
            }
            // bring up UI for selecting old and new destinations
            TransportConfigCtrl oldFtp;
            // oldFtp is read inside the using block, before the dialog is disposed.
            using (DSelectOldNewFtp dlg = new DSelectOldNewFtp(logger))
            {
                // select old and new and confirm
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    // canceled
                    return;
                }
                // final confirmation
                if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("ConfirmUpload"),
                    "", eTaskDialogButtons.OkCancel, eTaskDialogDefButton.Button2,
                    eSysIcons.Shield) != DialogResult.OK)
                {
                    // canceled
                    return;
                }
                // The only value taken out of the dialog; everything else in the upload comes from
                // the logger.
                oldFtp = dlg.OldTranspConf;
            }
            // start uploader
            bool bRet = false;
            try
            {
                bool bFinished = false;
                // DActionWait receives a delegate that returns the captured bFinished flag, which
                // the worker sets in its finally block.
                DActionWait progress = new DActionWait();
                progress.Finished = delegate()
                {
                    return bFinished;
                };
                // The event starts unsignalled. The worker sets it when done, and the abort path
                // sets it as well, so the WaitOne below returns either way.
                AutoResetEvent autoRE = new AutoResetEvent(false);
                Thread t = new Thread(delegate()
                {
                    try
                    {
                        // Direct upload, with oldFtp passed as the transport configuration
                        // argument.
                        bRet = logger.UploadTransportConfiguration(true, true, oldFtp);
                    }
                    catch
                    {
                        // Any exception becomes a false result, so the UI only ever sees success
                        // or failure.
                        bRet = false;
                    }
                    finally
                    {
                        // Set runs in finally, so the UI thread's WaitOne is released on success,
                        // failure and exceptions alike.
                        autoRE.Set();
                        bFinished = true;
                    }
                })
                {
                    // The worker takes over the UI thread's culture, so resource texts and
                    // formatting produced during the upload match the user interface.
                    CurrentCulture = Thread.CurrentThread.CurrentCulture,
                    CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                };
                t.Start();
                // Modal wait while the worker runs. Only a result other than OK leads to the abort
                // branch.
                DialogResult res = progress.ShowDialog();
                progress.Dispose();
                if (res != DialogResult.OK)
                {
                    // user pressed button or timed out
                    // abort thread via autoRE
                    try
                    {
                        // Thread.Abort raises ThreadAbortException in the worker. Its catch turns
                        // that into a false result, and its finally still signals the event.
                        t.Abort();
                        autoRE.Set();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("VDataLogger: Error killing uploader. " + ex.Message);
                    }
                }
                autoRE.WaitOne(); // wait here for other thread to terminate
                // An aborted worker may still set the event in its finally block, so the event is
                // closed only after a normal end.
                if (res == DialogResult.OK)
                {
                    autoRE.Close();
                }
            }
            catch
            {
                // Failures in setting up the thread or dialog also end as a plain failure message.
                bRet = false;
            }
            // bRet was written by the worker, and WaitOne above has returned before it is read
            // here.
            if (bRet)
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("UploadSuccess"), 
                    "",
                    eTaskDialogButtons.OK,
                    eSysIcons.Information);
            }
            else
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("UploadFail"),
                    "",
                    eTaskDialogButtons.OK,
                    eSysIcons.Warning);
            }
        }

        #endregion

        #region ftp item sub selections
        /// <summary>
        /// Dispatches on the clicked item's Tag: 0 measurement config, 1 transport config, 2
        /// firmware, 3 licence, and values above 3 are the same actions with direct set to false.
        /// Example: miFirmwDl has Tag 6, so direct becomes false and tag 2, which prompts for a
        /// firmware file and calls UploadFirmwareFile(false, file, true). Firmware and licence
        /// uploads skip ExportPreCheck; configuration uploads run it.
        /// </summary>
        private void miFtpSubMenu_Click(object sender, EventArgs e)
        {
            int tag;
            try
            {
                // A sender that is not a ToolStripMenuItem, or has a null or non-int Tag, throws
                // here, and the catch turns that into a silent return.
                tag = (int)((ToolStripMenuItem)sender).Tag;
            }
            catch 
            {
                return;
            }
            //
            bool direct = true;
            // Values 4 to 7 are the delayed variants of 0 to 3.
            if (tag > 3)
            {
                // this is 'delayed upload' to Ftp (remote is UploadPath for SSL, Ftp for others)
                direct = false;
                // Example: 5 becomes 1, a delayed transport-configuration upload.
                tag -= 4;
            }
            // check for firmware file path from settings
            string fwfile = string.Empty;
            // A firmware or licence file is chosen before the confirmation, so cancelling the file
            // dialog ends the action without any further prompt.
            if (tag == 2)
            {
                fwfile = SelectFirmwareFile();
                if (string.IsNullOrEmpty(fwfile))
                {
                    // canceled
                    return;
                }
            }
            else if (tag == 3)
            {
                // fwfile also carries the licence path for tag 3.
                fwfile = SelectLicenseFile();
                if (string.IsNullOrEmpty(fwfile))
                {
                    // canceled
                    return;
                }
            }
            else if (!ExportPreCheck())
            {
                // A failed pre-check or a refused save ends the action before the confirmation
                // prompt.
                return;
            }
            // final confirmation
            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                res.GetString("ConfirmUpload"),
                "", eTaskDialogButtons.OkCancel, eTaskDialogDefButton.Button2,
                eSysIcons.Shield) != DialogResult.OK)
            {
                // canceled
                return;
            }
            // start uploader
            bool bRet = false;
            try
            {
                bool bFinished = false;
                DActionWait progress = new DActionWait();
                progress.Finished = delegate()
                {
                    return bFinished;
                };
                AutoResetEvent autoRE = new AutoResetEvent(false);
                Thread t = new Thread(delegate()
                {
                    try
                    {
                        // tag, direct and fwfile are locals fixed before the thread starts, so the
                        // worker sees the values chosen on the UI thread. A tag outside 0 to 3
                        // matches no case and leaves bRet false.
                        switch (tag)
                        {
                            case 0:
                                bRet = logger.UploadMeasureConfiguration(direct, true);
                                break;
                            case 1:
                                bRet = logger.UploadTransportConfiguration(direct, true);
                                break;
                            case 2:
                                bRet = logger.UploadFirmwareFile(direct, fwfile, true);
                                break;
                            case 3:
                                bRet = logger.UploadLicenseFile(direct, fwfile, true);
                                break;
                        }
                    }
                    catch
                    {
                        // Exceptions from any upload method end as a false result.
                        bRet = false;
                    }
                    finally
                    {
                        // Signals completion on every path, as in miMoveFtp_Click.
                        autoRE.Set();
                        bFinished = true;
                    }
                })
                {
                    // Culture is copied from the UI thread for the same reason as in
                    // miMoveFtp_Click.
                    CurrentCulture = Thread.CurrentThread.CurrentCulture,
                    CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                };
                t.Start();
                // Same wait, abort and close sequence as in miMoveFtp_Click.
                DialogResult res = progress.ShowDialog();
                progress.Dispose();
                if (res != DialogResult.OK)
                {
                    // user pressed button or timed out
                    // abort thread via autoRE
                    try
                    {
                        t.Abort();
                        autoRE.Set();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("VDataLogger: Error killing uploader. " + ex.Message);
                    }
                }
                autoRE.WaitOne(); // wait here for other thread to terminate
                // An aborted worker may still set the event in its finally block, so the event is
                // closed only after a normal end.
                if (res == DialogResult.OK)
                {
                    autoRE.Close();
                }
            }
            catch
            {
                bRet = false;
            }
            // The same success and failure texts are used for all four upload kinds.
            if (bRet)
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("UploadSuccess"), 
                    "",
                    eTaskDialogButtons.OK,
                    eSysIcons.Information);
            }
            else
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("UploadFail"), 
                    "",
                    eTaskDialogButtons.OK,
                    eSysIcons.Warning);
            }
        }

        /// <summary>
        /// Same tag decoding as the FTP variant, but the result is written as files into a folder
        /// chosen with DSelectFolder, through the Save methods of the controller. Firmware asks for
        /// its source file first; the configuration actions run ExportPreCheck instead.
        /// </summary>
        private void miFileSubMenu_Click(object sender, EventArgs e)
        {
            int tag;
            try
            {
                tag = (int)((ToolStripMenuItem)sender).Tag;
            }
            catch
            {
                return;
            }
            //
            bool direct = true;
            // Delayed tags 4 to 6 map to 0 to 2 with direct false.
            if (tag > 3)
            {
                direct = false;
                tag -= 4;
            }
            //
            string fwfile = string.Empty;
            if (tag == 2)
            {
                fwfile = SelectFirmwareFile();
                if (string.IsNullOrEmpty(fwfile))
                {
                    // canceled
                    return;
                }
            }
            else if (!ExportPreCheck())
            {
                return;
            }
            // target directory for storing the files
            DSelectFolder dlg = new DSelectFolder();
            // Starts in the folder used last; the chosen folder becomes the new
            // SslConfigFileExport value.
            dlg.SelectedPath = Settings.Default.SslConfigFileExport;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                // canceled
                return;
            }
            Settings.Default.SslConfigFileExport = dlg.SelectedPath;
            // start uploader
            bool bRet = false;
            try
            {
                bool bFinished = false;
                DActionWait progress = new DActionWait();
                progress.Finished = delegate()
                {
                    return bFinished;
                };
                AutoResetEvent autoRE = new AutoResetEvent(false);
                Thread t = new Thread(delegate()
                {
                    try
                    {
                        switch (tag)
                        {
                            case 0:
                                // The worker reads SelectedPath from the dialog, which has already
                                // closed by then.
                                bRet = logger.SaveMeasureConfiguration(dlg.SelectedPath, direct);
                                break;
                            case 1:
                                bRet = logger.SaveTransportConfiguration(dlg.SelectedPath, direct);
                                break;
                            case 2:
                                bRet = logger.SaveFirmware(dlg.SelectedPath, fwfile, direct);
                                break;
                        }
                    }
                    catch
                    {
                        bRet = false;
                    }
                    finally
                    {
                        autoRE.Set();
                        bFinished = true;
                    }
                })
                {
                    CurrentCulture = Thread.CurrentThread.CurrentCulture,
                    CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                };
                t.Start();
                // Same wait, abort and close sequence as the FTP handlers.
                DialogResult res = progress.ShowDialog();
                progress.Dispose();
                if (res != DialogResult.OK)
                {
                    // user pressed button or timed out
                    // abort thread via autoRE
                    try
                    {
                        t.Abort();
                        autoRE.Set();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("VDataLogger: Error killing uploader. " + ex.Message);
                    }
                }
                autoRE.WaitOne(); // wait here for other thread to terminate
                // An aborted worker may still set the event in its finally block, so the event is
                // closed only after a normal end.
                if (res == DialogResult.OK)
                {
                    autoRE.Close();
                }
            }
            catch
            {
                bRet = false;
            }
            // Save texts are used here instead of the upload texts of the FTP handler.
            if (bRet)
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("SaveSuccess"), 
                    "",
                    eTaskDialogButtons.OK,
                    eSysIcons.Information);
            }
            else
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("SaveFail"), 
                    "",
                    eTaskDialogButtons.OK,
                    eSysIcons.Warning);
            }
        }
        #endregion

        #region Export Config .VELMERIX Files
        /// <summary>
        /// Runs synchronously on the UI thread. After ExportPreCheck the user picks a folder, which
        /// is stored and saved as BinaryCfgDir, and ExportConfigurationDir writes the files there.
        /// Only its bool result is reported.
        /// </summary>
        private void miExpCfgFiles_Click(object sender, EventArgs e)
        {
            if (!ExportPreCheck())
            {
                return;
            }
            DSelectFolder dlg = new DSelectFolder();
            dlg.SelectedPath = Settings.Default.BinaryCfgDir;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                // canceled
                return;
            }
            Settings.Default.BinaryCfgDir = dlg.SelectedPath;
            Settings.Default.Save();
            if (logger.ExportConfigurationDir(dlg.SelectedPath, true, true, true))
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                        res.GetString("ExpCfgSucc"), String.Empty,
                        eTaskDialogButtons.OK,
                        eSysIcons.Information);
            }
            else
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                        res.GetString("ExpCfgFail"), String.Empty,
                        eTaskDialogButtons.OK,
                        eSysIcons.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Enables all FTP actions only when the effective transport configuration uses any
        /// network. For an FTPS server, a conversion Dnv and an UploadPath.DataStorage are also
        /// required. miMoveFtp additionally needs a non-empty UncPath. Example: UseAnyNetwork true,
        /// FTPS server, Dnv null, so every item is disabled.
        /// </summary>
        private void smOnFtp_DropDownOpening(object sender, EventArgs e)
        {
            // disable 'on Ftp' items when no Ftp logon available or limited files only.
            TransportConfigCtrl tCfg = logger.EffectiveTConfig;
            // ?. together with == true treats a missing transport configuration as no network.
            bool enaFtp = logger.EffectiveTConfig?.UseAnyNetwork == true;
            // tCfg is non-null whenever enaFtp is true, so ServerType can be read safely here.
            if (enaFtp && tCfg.ServerType == ServerType.ServerFtps)
            {
                if (logger.EffectiveConversion?.Dnv == null || logger.EffectiveConversion?.UploadPath.DataStorage == null)
                {
                    enaFtp = false;
                }
            }
            // miDspState is disabled on every opening, whatever the network state.
            miDspState.Enabled = false;
            miRecCfgIm.Enabled = enaFtp;
            miTrnCfgIm.Enabled = enaFtp;
            miFirmwIm.Enabled = enaFtp;
            miLicsIm.Enabled = enaFtp;
            miRecCfgDl.Enabled = enaFtp;
            miTrnCfgDl.Enabled = enaFtp;
            miFirmwDl.Enabled = enaFtp;
            miLicsDl.Enabled = enaFtp;
            // The ?. on EffectiveConversion makes a missing conversion yield null, which
            // IsNullOrEmpty treats as empty.
            miMoveFtp.Enabled = enaFtp && !string.IsNullOrEmpty(logger.EffectiveConversion?.UploadPath.UncPath);
        }

        private void smOnCard_DropDownOpening(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancelling the drop-down's Opening keeps the USB submenu shut while smOnUsb is disabled,
        /// that is, while no device with this serial number is connected.
        /// </summary>
        private void smOnUsb_DropDown_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !smOnUsb.Enabled;
        }

        /// <summary>
        /// Recomputes every per-device menu state from the current connection and logger settings
        /// each time the context menu opens.
        /// </summary>
        protected override void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.contextMenu_Opening(sender, e);
            bool conn = IsDeviceConnected();
            // Every USB action relies on this: without a connection the submenu is disabled and
            // its drop-down refuses to open.
            smOnUsb.Enabled = conn;

            // The live-values item needs both a UniCan3 logger and a connection.
            miCurrMeasVals.Enabled = logger.IsUniCan3 & conn;
            bool isMedap = logger.EffectiveTConfig?.UseMedapDataUpload == true;
            // Exactly one of smOnFtp and smOnFile is visible: the file submenu for the SSL family
            // or Medap data upload, the FTP submenu otherwise.
            if (sslFamily | isMedap)
            {
                this.smOnFtp.Visible = false;
                this.smOnFile.Visible = true;
            }
            else
            {
                this.smOnFtp.Visible = true;
                this.smOnFile.Visible = false;
            }
            bool hasEnc = logger.DeviceEncrypted;
            // conn is checked first, so the indexer is used only for a connected device.
            bool connEnc = conn && CompleteControl.DeviceInfoList[this.SerNo].IsEncrypted;
            // & binds tighter than &&, so this reads as (IsUniCan3 & hasEnc) && password not null
            // && device not yet encrypted. Example: UniCan3, DeviceEncrypted true, password set,
            // device reporting not encrypted gives enabled; once the device reports IsEncrypted,
            // miRemEncrypt is enabled instead.
            miSetEncrypt.Enabled = logger.IsUniCan3 & hasEnc && logger.DevicePassword != null && !connEnc;
            miRemEncrypt.Enabled = logger.IsUniCan3 & connEnc;
            // The MQTT certificate items are not switched here; only the upload pair and the
            // separator follow the certificate store.
            bool hasStore = logger.HasCertificateStore;
            miUsbSetUploadCerts.Enabled = hasStore;
            miUsbSetUploadCerts.Visible = hasStore;
            miUsbCheckUploadCerts.Enabled = hasStore;
            miUsbCheckUploadCerts.Visible = hasStore;
            miUsbSepCert.Visible = hasStore;

            // Only DeviceEncrypted is tested here; the handler also requires a password and a
            // strength other than None.
            miCardFormatEnc.Enabled = hasEnc;
            // Exporting configuration files is offered only outside the SSL family.
            bool shareVisible = !sslFamily;
            miExpCfgFiles.Enabled = shareVisible;
            miExpCfgFiles.Visible = shareVisible;
        }

        /// <summary>
        /// Same test Init uses: a non-empty device list containing this serial number.
        /// </summary>
        private bool IsDeviceConnected()
        {
            return (CompleteControl.DeviceInfoList.Count > 0 && CompleteControl.DeviceInfoList.ContainsKey(this.SerNo));
        }

        /// <summary>
        /// Write configuration file for selected logger to card.
        /// </summary>
        private void miCardFill_Click(object sender, EventArgs e)
        {
            // The confirmation comes before ExportPreCheck, so the user is asked before any
            // validation messages or save request appear.
            DialogResult dlgRes = TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                res.GetString("CfWriteSQcapt"),
                res.GetString("CfWriteSQtext"),
                eTaskDialogButtons.OkCancel, eTaskDialogDefButton.Button2, eSysIcons.Shield);
            if (dlgRes != DialogResult.OK)
            {
                return;
            }
            if (!ExportPreCheck())
            {
                return;
            }
            // UniCAN logger connected to host - pick card reader drive
            DSelectCardDrive selDrive = new DSelectCardDrive();
            if (selDrive.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The shared fields are reset before the worker starts, so a result from an earlier
            // export cannot leak into this one. bkWork_DoWork writes them, and
            // bkWork_RunWorkerCompleted sets finished.
            this.cardPath = selDrive.ContainerPath;
            this.finished = false;
            this.exportOk = false;
            this.exportRes = null;
            bkWork = new BackgroundWorker();
            bkWork.DoWork += new DoWorkEventHandler(bkWork_DoWork);
            bkWork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkWork_RunWorkerCompleted);
            bkWork.RunWorkerAsync();
            // PreventCancel is set on the wait dialog, and Finished reports the flag that
            // bkWork_RunWorkerCompleted sets.
            using (DActionWait progress = new DActionWait() { 
                PreventCancel = true, 
                Finished = delegate(){return finished;}})
            {
                dlgRes = progress.ShowDialog();
            }
            // A result other than OK forces exportOk to false, so the failure branch below is
            // taken whatever the worker reports afterwards.
            if (dlgRes != DialogResult.OK)
            {
                try
                {
                    bkWork.CancelAsync();
                    exportOk = false;
                }
                catch (Exception exc)
                {
                    // Errors raised while stopping the worker are only written to the console.
                    Console.WriteLine("VDataLogger: Error killing config export. " + exc.Message);
                }
            }
            // Handlers are detached and the worker disposed right after the wait, and the field is
            // cleared for the next export.
            bkWork.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bkWork_RunWorkerCompleted);
            bkWork.DoWork -= new DoWorkEventHandler(bkWork_DoWork);
            bkWork.Dispose();
            bkWork = null;
            // Three outcomes: success shows ConfigWriteRes1; failure without a Notification shows
            // ConfigWriteRes2; failure with one logs it and formats its Display into
            // ConfigWriteRes3.
            if (exportOk)
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("ConfigWriteRes1"), "",
                    eTaskDialogButtons.OK,
                    eSysIcons.Information);
            }
            else
            {
                if (this.exportRes == null)
                {
                    TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                        res.GetString("ConfigWriteRes2"), "",
                        eTaskDialogButtons.OK,
                        eSysIcons.Warning);
                }
                else
                {
                    Control.Log(CtrlLogLevel.Error, this.exportRes.Display);
                    String errMsg = res.GetString("ConfigWriteRes3");
                    errMsg = String.Format(errMsg, this.exportRes.Display);
                    TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                        errMsg, "",
                        eTaskDialogButtons.OK,
                        eSysIcons.Warning);
                }
            }
        }

        /// <summary>
        /// Syntax check for the logger's settings.
        /// </summary>
        /// <returns>True if the configuration is complete and without errors.</returns>
        private bool ExportPreCheck()
        {
            // A missing effective configuration adds error 9300 with the logger name; otherwise
            // the configuration's own CheckErrors fills the collection. All findings are published
            // to the main form when it is a LeanMainForm. Any Error-level entry stops the caller
            // with a message; otherwise the caller proceeds only if Control.ProjectSaveRequest
            // returns true.
            NotificationCollection ncoll = new NotificationCollection();
            if (logger.EffectiveConfig == null)
            {
                ncoll.Add(new Notification(Notification.eSeverity.Error, 9300, logger.Name, string.Empty));
            }
            else
            {
                logger.EffectiveConfig.CheckErrors(ncoll);
            }
            Notification.eSeverity maxseverity = ncoll.GetMaxSeverity(Notification.eSeverity.Error);
            (ownerWindow.MainAppWindow as LeanMainForm)?.PublishIncidents(ncoll);
            // The collection is disposed only after its entries have been published.
            ncoll.Dispose();
            if (maxseverity == Notification.eSeverity.Error)
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("ErrInConfigDisk"), "",
                    eTaskDialogButtons.OK,
                    eSysIcons.Error);
                return false;
            }
            // Called only when no error was found, so a save request never follows a failed check.
            return Control.ProjectSaveRequest(ownerWindow);
        }

        /// <summary>
        /// Runs on a BackgroundWorker thread. The transport configuration is exported only when the
        /// measurement export returned no Notification. exportOk is true only if both returned
        /// null. Example: a failing measurement export leaves its Notification in exportRes, and
        /// the transport export is skipped.
        /// </summary>
        private void bkWork_DoWork(object sender, DoWorkEventArgs e)
        {
            exportRes = logger.ExportMeasureConfiguration(cardPath);
            if (exportRes == null)
            {
                exportRes = logger.ExportTransportConfiguration(cardPath);
            }
            exportOk = (exportRes == null);
        }

        /// <summary>
        /// Looks up the connected device's port and exports over USB in one call. The indexer needs
        /// the device to be connected, which the USB submenu ensures before this can run.
        /// </summary>
        private void bkWork_DoWorkUsb(object sender, DoWorkEventArgs e)
        {
            ConnDeviceInfo cdi = CompleteControl.DeviceInfoList[this.SerNo];
            exportRes = logger.ExportConfigurationUsb(cdi.Port, true, true, false);
            exportOk = (exportRes == null);
        }

        /// <summary>
        /// Sets the flag that the wait dialog's Finished delegate reports, ending the modal wait.
        /// </summary>
        private void bkWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            finished = true;
        }

        /// <summary>
        /// State shared between the card and USB handlers and the BackgroundWorker callbacks. Each
        /// handler resets these fields before starting its worker and reads them after the wait.
        /// </summary>
        private string cardPath;
        private bool finished;
        private bool exportOk;
        private Notification exportRes;
        private BackgroundWorker bkWork;

        /// <summary>
        /// Delegates to the static helper; nothing from this logger is used.
        /// </summary>
        private void miCardFrmw_Click(object sender, EventArgs e)
        {
            CopyFirmwareFile();
        }

        /// <summary>
        /// Opens the format wizard for the card reader only when encryption is on, a password is
        /// set and the strength is not None; otherwise the click does nothing.
        /// </summary>
        private void miCardFormatEnc_Click(object sender, EventArgs e)
        {
            if (DeviceEncrypted && !string.IsNullOrEmpty(DevicePassword) && DeviceEncrStrength != eEncryptionStrength.None)
            {
                // we don't need any selection, just format this device.
                CfcFormatWz wiz = new CfcFormatWz(logger, eCardLocation.CardReader, true);
                wiz.ShowDialog(ownerWindow);
            }
        }

        /// <summary>
        /// Static, so it uses Res. Flow: pick a firmware file and remember its folder, pick a card
        /// drive, format it, refuse if RECORD00.VELMERIX exists afterwards, else copy the file as
        /// FIRMWARE.VELMERIX, overwriting any existing copy. Cancelling either dialog ends
        /// silently.
        /// </summary>
        public static void CopyFirmwareFile()
        {
            // check for firmware file path from settings
            OpenFileDialog savefile = new OpenFileDialog();
            savefile.Filter = ApplicationResources.FirmwareFileFilter;
            savefile.FilterIndex = 1;
            savefile.RestoreDirectory = true;
            savefile.InitialDirectory = Settings.Default.FirmwareFileDir;
            if (savefile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            Settings.Default.FirmwareFileDir = System.IO.Path.GetDirectoryName(savefile.FileName);
            Settings.Default.Save();
            // UniCAN logger connected to host - pick card reader drive
            DSelectCardDrive selDrive = new DSelectCardDrive(false);
            if (selDrive.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The HourGlass scope spans formatting and copying, so the wait cursor stays until the
            // result message is shown.
            using (new HourGlass())
            {
                try
                {
                    // copy to selected reader
                    String drive = selDrive.ContainerPath.Substring(17);
                    // format the card before copying the firmware
                    if (Shell32.FormatDrive(Application.OpenForms[0], drive) != 0)
                    {
                        // A non-zero result from FormatDrive counts as failure, and no copy is
                        // attempted.
                        TskDialog.MessageBox(ApplicationResources.ApplicationName,
                            VDataLogger.Res.GetString("FwCopyFormErr"), "",
                            eTaskDialogButtons.OK,
                            eSysIcons.Error);
                    }
                    else if (File.Exists(drive + "\\RECORD00.VELMERIX"))
                    {
                        TskDialog.MessageBox(ApplicationResources.ApplicationName,
                            VDataLogger.Res.GetString("FwCopyCardErr"), "",
                            eTaskDialogButtons.OK,
                            eSysIcons.Error);
                    }
                    else
                    {
                        // The copy overwrites any existing FIRMWARE.VELMERIX on the card.
                        File.Copy(savefile.FileName, drive + "\\FIRMWARE.VELMERIX", true);
                        TskDialog.MessageBox(ApplicationResources.ApplicationName,
                            VDataLogger.Res.GetString("FwCopySucc"), "",
                            eTaskDialogButtons.OK,
                            eSysIcons.Information);
                    }
                }
                catch
                {
                    // Any exception in the drive handling, formatting or copying ends here with a
                    // single generic error text.
                    TskDialog.MessageBox(ApplicationResources.ApplicationName,
                        VDataLogger.Res.GetString("FwCopyErr"), "",
                        eTaskDialogButtons.OK,
                        eSysIcons.Error);
                }
            }
        }

        private void miUsbRead_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// USB counterpart of miCardFill_Click, with the same confirmation, pre-check and three-way
        /// result. The differences: the worker supports cancellation, the export goes through
        /// bkWork_DoWorkUsb, and the wait uses DTimedProgress.
        /// </summary>
        private void miUsbFill_Click(object sender, EventArgs e)
        {
            DialogResult dlgRes = TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                res.GetString("UsbWriteSQcapt"),
                res.GetString("UsbWriteSQtext"),
                eTaskDialogButtons.OkCancel, eTaskDialogDefButton.Button2, eSysIcons.Shield);
            if (dlgRes != DialogResult.OK)
            {
                return;
            }
            if (!ExportPreCheck())
            {
                return;
            }
            this.finished = false;
            this.exportOk = false;
            this.exportRes = null;
            bkWork = new BackgroundWorker();
            // Allows CancelAsync below to set CancellationPending on the worker.
            bkWork.WorkerSupportsCancellation = true;
            bkWork.DoWork += new DoWorkEventHandler(bkWork_DoWorkUsb);
            bkWork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkWork_RunWorkerCompleted);
            bkWork.RunWorkerAsync();
            using (DTimedProgress progress = new DTimedProgress() {Finished = () => { return finished; }})
            {
                // Subscribed to the static CardProgress event only while the dialog is shown, and
                // removed right after, so the static event keeps no reference to the disposed
                // dialog.
                DataLoggerCtrl.CardProgress += progress.UpdateProgress;
                dlgRes = progress.ShowDialog();
                DataLoggerCtrl.CardProgress -= progress.UpdateProgress;
            }
            if (dlgRes != DialogResult.OK)
            {
                try
                {
                    // CancelAsync only requests cancellation; exportOk is forced to false, so the
                    // failure branch below is taken.
                    bkWork.CancelAsync();
                    exportOk = false;
                }
                catch (Exception exc)
                {
                    Console.WriteLine("VDataLogger: Error killing config export. " + exc.Message);
                }
            }
            bkWork.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bkWork_RunWorkerCompleted);
            bkWork.DoWork -= new DoWorkEventHandler(bkWork_DoWorkUsb);
            bkWork.Dispose();
            bkWork = null;
            if (exportOk)
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("ConfigWriteRes1"), "",
                    eTaskDialogButtons.OK,
                    eSysIcons.Information);
            }
            else
            {
                if (this.exportRes == null)
                {
                    TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                        res.GetString("ConfigWriteRes2"), "",
                        eTaskDialogButtons.OK,
                        eSysIcons.Warning);
                }
                else
                {
                    Control.Log(CtrlLogLevel.Error, this.exportRes.Display);
                    String errMsg = res.GetString("ConfigWriteRes3");
                    errMsg = String.Format(errMsg, this.exportRes.Display);
                    TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                        errMsg, "",
                        eTaskDialogButtons.OK,
                        eSysIcons.Warning);
                }
            }
        }

        /// <summary>
        /// For UniCan3 loggers, the chosen file is first checked against the connected device. A
        /// failed check shows the problem description, with the Mtc value inserted for NEEDS_MTC,
        /// and asks whether to continue with Cancel as the default button; a passed check asks for
        /// plain confirmation. Other loggers flash without a prompt. The flash runs inside
        /// DTimedProgress.ShowDialog, and its bool result picks the message text.
        /// </summary>
        private void miUsbFrmw_Click(object sender, EventArgs e)
        {
            OpenFileDialog fdlg = new OpenFileDialog();
            fdlg.Filter = ApplicationResources.FirmwareFileFilter;
            fdlg.FilterIndex = 1;
            fdlg.RestoreDirectory = true;
            fdlg.InitialDirectory = Settings.Default.FirmwareFileDir;
            if (fdlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Settings.Default.FirmwareFileDir = System.IO.Path.GetDirectoryName(fdlg.FileName);
            Settings.Default.Save();
            // The indexer needs a connected device, which the USB submenu ensures.
            ConnDeviceInfo cdi = CompleteControl.DeviceInfoList[this.SerNo];
            if (logger.IsUniCan3)
            {
                DataLoggerCtrl.FirmwareProperties firmwareProperties;
                bool bCheckPassed = logger.CheckFirmwareCompatibility(cdi, fdlg.FileName, out firmwareProperties);
                DialogResult promptRes = System.Windows.Forms.DialogResult.Cancel;
                if (!bCheckPassed)
                {
                    string msg;
                    msg = new EnumDescriptionConverter(typeof(eUpdateProblem)).GetEnumDescription(firmwareProperties.Problem);
                    if (firmwareProperties.Problem == eUpdateProblem.NEEDS_MTC)
                    {
                        // Only the NEEDS_MTC description carries a placeholder to fill; the other
                        // problem texts are used as they stand.
                        msg = string.Format(msg, firmwareProperties.Mtc);
                    }
                    msg = msg + "\n\n" + MainTextResources.QuestionContinueAnyway;
                    promptRes = TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName, MainTextResources.SelectedText + " '" + firmwareProperties.TargetDevice + "' (" + firmwareProperties.Version + ")", msg, eTaskDialogButtons.OkCancel, eTaskDialogDefButton.Button2, eSysIcons.Warning);
                }
                else
                {
                    promptRes = TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName, MainTextResources.SelectedText + " '" + firmwareProperties.TargetDevice + "' (" + firmwareProperties.Version + ")", MainTextResources.QuestionContinue, eTaskDialogButtons.OkCancel, eSysIcons.Shield);
                }
                if (promptRes != DialogResult.OK)
                {
                    return;
                }
            }
            bool bRet = false;
            // The lambda writes the captured bRet, which is read once ShowDialog has returned.
            DTimedProgress.ShowDialog(ownerWindow, null, logger, () => bRet = logger.FlashFirmwareUsb(cdi.Port, fdlg.FileName));
            TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName, res.GetString(bRet ? "UpdFrmwSuccess" : "UpdFrmwFailure"), "", eTaskDialogButtons.OK, eSysIcons.Information);
        }

        /// <summary>
        /// Same guard as miCardFormatEnc_Click, but the wizard targets the logger itself instead of
        /// a card reader.
        /// </summary>
        void miUsbFormat_Click(object sender, EventArgs e)
        {
            if (DeviceEncrypted && !string.IsNullOrEmpty(DevicePassword) && DeviceEncrStrength != eEncryptionStrength.None)
            {
                // we don't need any selection, just format this device.
                CfcFormatWz wiz = new CfcFormatWz(logger, eCardLocation.DataLogger, false);
                wiz.ShowDialog(ownerWindow);
            }
        }

        /// <summary>
        /// Maps the sender to a function code: miUsbStartMs gives 0 and miUsbStopMs gives 1. Any
        /// other sender leaves -1, so no call is made and no message is shown.
        /// </summary>
        private void miUsbStartStop_Click(object sender, EventArgs e)
        {
            bool bRet = false;
            int function = -1;
            if (sender.Equals(miUsbStartMs))
            {
                function = 0;
            }
            else if (sender.Equals(miUsbStopMs))
            {
                function = 1;
            }
            if (function != -1)
            {
                ConnDeviceInfo cdi = CompleteControl.DeviceInfoList[this.SerNo];
                DTimedProgress.ShowDialog(ownerWindow, null, logger, () => { bRet = logger.StartStopMeasurementUsb(cdi.Port, function); });
            }
            // A message appears only for a real attempt that returned false.
            if (!bRet && function != -1)
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName, res.GetString("ActionFailed"), "", eTaskDialogButtons.OK, eSysIcons.Warning);
            }
        }

        private void miDelLog_Click(object sender, EventArgs e)
        {
            DeleteLogger();
        }

        /// <summary>
        /// Does nothing when the parent is not a WDataLoggers.
        /// </summary>
        private void miDupLog_Click(object sender, EventArgs e)
        {
            (parent as WDataLoggers)?.DuplicateLogger(this);
        }

        /// <summary>
        /// Confirm and delete this logger
        /// </summary>
        internal void DeleteLogger()
        {
            // Asks with Cancel as the default button, then deletes through the parent
            // WDataLoggers. A logger whose parent is a VProject, or anything else that is not a
            // WDataLoggers, is left in place.
            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    res.GetString("AskDelLogger"),
                    "", eTaskDialogButtons.OkCancel, 
                    eTaskDialogDefButton.Button2,
                    eSysIcons.Shield) != DialogResult.OK)
            {
                return;
            }
            // Do not remove a document which is child to project, it will keep only one in the file.
            WDataLoggers wdl = parent as WDataLoggers;
            if (parent is VProject || wdl == null)
            {
                return;
            }
            wdl.DeleteLogger(this);
        }

        #region keyboard interface

        /// <summary>
        /// The conversion row is shown when this logger or its parent WDataLoggers has a
        /// conversion; ?. treats any other parent as having none.
        /// </summary>
        [PropertyAttributesProvider("ConversionAttribute")]
        public void ConversionAttribute(PropertyAttributes attr)
        {
            attr.IsBrowsable = (this.CurrentConversion != null || ((this.parent as WDataLoggers)?.CurrentConversion != null));
        }

        /// <summary>
        /// KeyboardInterface: DEL
        /// </summary>
        public override void DeleteKey(object sender, KeyEventArgs e)
        {
            // Only a plain DEL, without Shift, Control or Alt, deletes; the same confirmation as
            // the menu item applies.
            if (!e.Shift && !e.Control && !e.Alt)
            {
                DeleteLogger();
            }
        }
        #endregion

        #region details window

        protected override DetailsForm GetNewDocumentWindow()
        {
            // make sure that we always display current data
            CompleteControl.InvalidateDeviceInfoList();
            // don't let carried outside the window, it's disposed when window closes
            this.displayData = new LoggerDisplayDataCtrl(this.Logger);
            // displayData is kept in a field so that details_FormClosed can dispose it when the
            // window closes.
            return new ListCurrentData(this.Control, this.ownerWindow, displayData);
        }

        /// <summary>
        /// ?. copes with a close when no display object exists; the field is cleared afterwards, so
        /// a second close does nothing more.
        /// </summary>
        protected override void details_FormClosed(object sender, FormClosedEventArgs e)
        {
            base.details_FormClosed(sender, e);
            this.displayData?.Dispose();
            this.displayData = null;
        }
        private LoggerDisplayDataCtrl displayData;
        #endregion

        #region overrides for mouse and key action

        /// <summary>
        /// for opening the current logger measurement data window only if connected.
        /// </summary>
        public override void DoubleClick(object sender, MouseEventArgs e)
        {
            // A disconnected logger ignores double-clicks, so the live data window is never opened
            // without a device.
            if (IsDeviceConnected())
            {
                base.DoubleClick(sender, e);
            }
        }

        /// <summary>
        /// for opening the current logger measurement data window only if connected.
        /// </summary>
        public override void EnterKey(object sender, KeyEventArgs e)
        {
            // Same connection gate for the Enter key.
            if (IsDeviceConnected())
            {
                base.EnterKey(sender, e);
            }
        }

        #endregion

        #region implementation of IComparable

        /// <summary>
        /// Implement the IComparable interface.
        /// </summary>
        /// <param name="obj">Object to compare this instance with.</param>
        /// <returns>Integer 1,0 or -1.</returns>
        public int CompareTo(object obj)
        {
            // throws an exception if obj has no valid type, e.g. if null was passed.
            VDataLogger other = obj as VDataLogger;
            // A null or non-VDataLogger argument throws ArgumentException. Otherwise SerNo is
            // compared with CompareLogicalTo when SortSerial is set, else the VINs are compared
            // invariant and case-insensitive, and the result is negated for descending order.
            // Example: SortSerial false, descending, Vin "abc" against "ABD" gives a negative
            // comparison, negated to positive, so this node sorts after the other.
            if (other == null)
            {
                throw new ArgumentException("Object type not allowed");
            }
            // compare serial numbers (always as alphanumeric, here)
            int result = Program.Settings.Projects.SortSerial ?
                SerNo.CompareLogicalTo(other.SerNo) :
                string.Compare(this.Vin, other.Vin, StringComparison.InvariantCultureIgnoreCase);
            // Negating flips only the sign, so equal keys still return 0 in both directions.
            return Program.Settings.Projects.SortAscending ? result : -result;
        }

        #endregion

    }
}
