/*
 * Presents one transport configuration controller as a draggable tree node and as a set of
 * property-grid properties, and forwards every property read and write to that controller. The
 * constructor draws the node with Init(true), builds its context menu and subscribes to the
 * controller's change event; each change then runs Update, which calls Init(false) to redraw the
 * icon, name and default marking. The context menu can mark the config as default, delete it after
 * a confirmation, or export it to an XML file the user chooses. The attribute-provider methods
 * decide from the controller's current state which properties the grid shows. A drag exports the
 * config to a temporary file that node_StartDrag creates and node_FinishDrag deletes, with
 * dragFile and dataObject carrying that file between the two handlers.
 */
namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    using System;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.Globalization;

    using DE.Velmerix.UniConf.Gui.Controller;
    using DE.Velmerix.UniConf.Gui.Controller.Transport;
    using DE.Velmerix.UniConf.Gui.Controller.Attributes;
    using DE.Velmerix.UniConf.Gui.View.Attributes;
    using DE.Velmerix.UniConf.Gui.View.Components;
    using DE.Velmerix.UniConf.Gui.Properties;
    using DE.Velmerix.UniConf.GuiBase;
    using DE.Velmerix.UniConf.GuiBase.Attributes;
    using DE.Velmerix.UniConf.GuiBase.Controls;
    using DE.Velmerix.UniConf.GuiBase.TaskDialog;
    using System.IO;
    using DE.Velmerix.UniConf.GuiBase.Properties;

    /// <summary>Instances of this class represent configuration nodes.</summary>
    public class VTransportConfig: TreeElement
    {
        #region Control

        /// <summary>
        /// The controller behind this node, set once in the constructor; every property, provider
        /// and menu action reads or changes state through it.
        /// </summary>
        readonly TransportConfigCtrl trConfig;
        /// <summary>
        /// Read once at construction; ShowMultiModem, ExtendedModemSelect and
        /// SetModemRasTypeAttributes use this copy instead of reading the option again.
        /// </summary>
        readonly bool extendedModemSelect;

        /// <summary>
        /// The order matters here: Init(true) wires the drag handlers and draws the node, and
        /// InitCMenu adds this node's items to the context menu that the base class provides.
        /// </summary>
        public VTransportConfig(VTransportConfigs parent, TransportConfigCtrl trConfig): base(parent)
        {
            this.trConfig = trConfig;

            // true is passed only here, so the drag handlers are attached once; Update later
            // passes false.
            Init(true);
            InitCMenu();
            // Dispose removes this subscription again.
            trConfig.TConfigChanged += trConfig_TConfigChanged;
            extendedModemSelect = Controller.Constants.SpecialOptions.ExtendedModemSelect;
        }

        /// <summary>
        /// Every change the controller reports redraws the node through Update, for example a
        /// rename or a change of default.
        /// </summary>
        void trConfig_TConfigChanged(object sender, TransportConfigEventArgs e)
        {
            Update();
        }

        #endregion

        #region View

        protected void Init(bool first)
        {
            // The icon is set again on every call, so Update also restores it.
            tNode.ImageIndex = tNode.SelectedImageIndex = (int)VImageIndex.Transport;

            // Without this guard, each Update would attach the drag handlers again, a drag would
            // export once per attached handler, and Dispose would remove only one of each.
            if (first)
            {
                tNode.StartDrag += node_StartDrag;
                tNode.FinishDrag += node_FinishDrag;
                tNode.AllowDrag = true;
            }

            // There are two ways to mark the default config: with NoFontChange, the extra "(STD)"
            // text goes to SetAllText; otherwise the node uses the bold font.
            if (TreeNodeEx.NoFontChange)
                tNode.SetAllText(trConfig.Name, null, trConfig.IsDefault ? "(STD)" : null);
            else
            {
                // Setting the font to null removes the bold again when this config stops being the
                // default.
                tNode.NodeFont = trConfig.IsDefault ? nodeFontBold : null;
                tNode.Text = trConfig.Name;
            }
        }

        /// <summary>
        /// The handlers are removed only when disposing is true. The menu items use ?. because they
        /// stay null if InitCMenu never ran.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tNode.StartDrag -= node_StartDrag;
                tNode.FinishDrag -= node_FinishDrag;
                // Removing this handler stops the controller from calling Update on a disposed
                // node, and stops its event from keeping the node reachable.
                trConfig.TConfigChanged -= trConfig_TConfigChanged;

                sep2?.Dispose();
                miExpTrc?.Dispose();
                miDelTrc?.Dispose();
                miDefTrc?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The base class refreshes first, then Init(false) redraws the icon and text without
        /// attaching the drag handlers again.
        /// </summary>
        public override void Update()
        {
            base.Update();
            Init(false);
        }

        /// <summary>
        /// Adds set-default, delete, a separator and export ahead of the base class's separator and
        /// properties items, in exactly that order in the menu.
        /// </summary>
        protected void InitCMenu()
        {
            base.InitCMenu();
            miDefTrc = new ToolStripMenuItem(res.GetString("miDefTrc"));
            miDelTrc = new ToolStripMenuItem(res.GetString("miDelTrc"));
            miExpTrc = new ToolStripMenuItem(res.GetString("miExpTrc"));
            sep2 = new ToolStripSeparator();

            // SuspendLayout and ResumeLayout(false) batch the six insertions into one layout pass.
            contextMenu.SuspendLayout();
            contextMenu.Items.AddRange(new ToolStripItem[] { miDefTrc, miDelTrc, sep2, miExpTrc, miSeparator, miProperties, });
            contextMenu.ResumeLayout(false);

            miDefTrc.Click += miDefTrc_Click;
            miDelTrc.Click += miDelTrc_Click;
            miExpTrc.Click += miExpTrc_Click;
        }

        /// <summary>
        /// The default config is never deleted; contextMenu_Opening also disables this item for it.
        /// </summary>
        void miDelTrc_Click(object sender, EventArgs e)
        {
            if (trConfig.IsDefault) return;
            DeleteNode();
        }

        /// <summary>
        /// Only the controller changes here; the node's bold or "(STD)" marking is redrawn when
        /// Update runs.
        /// </summary>
        void miDefTrc_Click(object sender, EventArgs e)
        {
            trConfig.SetAsDefault();
        }

        /// <summary>
        /// If ProjectSaveRequest returns false, the export stops before any dialog is shown.
        /// </summary>
        void miExpTrc_Click(object sender, EventArgs e)
        {
            if (!Control.ProjectSaveRequest(ownerWindow)) return;

            var saveDlg = new SaveFileDialog
            {
                // Outside active project, optional summary not possible.
                Filter = Control.IsOpenProject ?
                    ApplicationResources.ExportTransportFilter2 : ApplicationResources.ExportTransportFilter3,
                FilterIndex = 1,
                RestoreDirectory = true,
                InitialDirectory = Settings.Default.ProjSummaryDir
            };

            // The using block disposes the dialog whether or not the user confirms it.
            using (saveDlg)
            {
                if (saveDlg.ShowDialog(ownerWindow.MainAppWindow) == DialogResult.OK)
                {
                    // The chosen folder is stored and saved right away, so the next export dialog
                    // opens there even if this export fails.
                    Settings.Default.ProjSummaryDir = Path.GetDirectoryName(saveDlg.FileName);
                    Settings.Default.Save();

                    // The third argument is true only when no project is open; the drag export
                    // always passes false. A false result is reported to the user; an exception is
                    // not caught here.
                    if (!trConfig.ExportTConfigXml(saveDlg.FileName,
                        ApplicationResources.DropImportTransportExt,
                        !Control.IsOpenProject))
                    {
                        TskDialog.MessageBox(
                            ownerWindow.MainAppWindow,
                            ApplicationResources.ApplicationName,
                            MainTextResources.ErrorExportTransportConfiguration,
                            "",
                            eTaskDialogButtons.Ok, eSysIcons.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Both actions are turned off for the current default, which can be neither deleted nor
        /// set as default again.
        /// </summary>
        protected override void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.contextMenu_Opening(sender, e);
            miDelTrc.Enabled = miDefTrc.Enabled = !trConfig.IsDefault;
        }

        #endregion

        #region View: Properties

        /// <summary>
        /// The grid orders the properties by PropertyOrder, and each PropertyAttributesProvider
        /// name matches a method in the Attribute Provider region that is asked at display time
        /// whether to show the property.
        /// </summary>
        [PropertyOrder(1), Category("Common"), DisplayName("Name")]
        public override string Name { get => trConfig.Name; set => trConfig.Name = value; }

        [PropertyOrder(2), Category("Common"), DisplayName("Description")]
        [Editor(typeof(MultiLineTextEditor), typeof(UITypeEditor))]
        public string Description { get => trConfig.Description; set => trConfig.Description = value; }

        /// <summary>
        /// Read-only; the "D" format gives the 36-character hyphenated form, and the invariant
        /// culture keeps it the same on every machine.
        /// </summary>
        [PropertyOrder(2000), Category("Common"), DisplayName("UUID")]
        [PropertyAttributesProvider("OnlyExpert")]
        public string UUID => trConfig.Uuid.ToString("D", CultureInfo.InvariantCulture);

        #region Transport Timing

        /// <summary>
        /// Each of the three bool switches in this group controls the visibility of the values
        /// after it. For example, with TrStartUp false, TrStartUpAtt hides StartUpTime and
        /// DurationStartUp.
        /// </summary>
        [PropertyOrder(1100), Category("TrTiming"), DisplayName("TrA1")]
        [DefaultValue(false)]
        [PropertyAttributesProvider("RemoteCfg")]
        [TypeConverter(typeof(BoolActiveInactiveConverter))]
        public bool TrStartUp { get => trConfig.TrStartUp; set => trConfig.TrStartUp = value; }

        [PropertyOrder(1110), Category("TrTiming"), DisplayName("TrA2")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        [PropertyAttributesProvider("TrStartUpAtt")]
        public uint StartUpTime { get => trConfig.StartUpTime; set => trConfig.StartUpTime = value; }

        [PropertyOrder(1120), Category("TrTiming"), DisplayName("TrA3")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        [PropertyAttributesProvider("TrStartUpAtt")]
        public uint DurationStartUp { get => trConfig.DurationStartUp; set => trConfig.DurationStartUp = value; }

        /// <summary>
        /// Second switch, which shows Period and DurationPeriod through TrPeriodAtt.
        /// </summary>
        [PropertyOrder(1200), Category("TrTiming"), DisplayName("TrB1")]
        [DefaultValue(false)]
        [PropertyAttributesProvider("RemoteCfg")]
        [TypeConverter(typeof(BoolActiveInactiveConverter))]
        public bool TrPeriod { get => trConfig.TrPeriod; set => trConfig.TrPeriod = value; }

        [PropertyOrder(1210), Category("TrTiming"), DisplayName("TrB2")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        [PropertyAttributesProvider("TrPeriodAtt")]
        public uint Period { get => trConfig.Period; set => trConfig.Period = value; }

        [PropertyOrder(1220), Category("TrTiming"), DisplayName("TrB3")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        [PropertyAttributesProvider("TrPeriodAtt")]
        public uint DurationPeriod { get => trConfig.DurationPeriod; set => trConfig.DurationPeriod = value; }

        /// <summary>
        /// Third switch, which shows the next three properties through TrEndAtt.
        /// </summary>
        [PropertyOrder(1300), Category("TrTiming"), DisplayName("TrC1")]
        [DefaultValue(false)]
        [PropertyAttributesProvider("RemoteCfg")]
        [TypeConverter(typeof(BoolActiveInactiveConverter))]
        public bool TrEnd { get => trConfig.TrEnd; set => trConfig.TrEnd = value; }

        [PropertyOrder(1310), Category("TrTiming"), DisplayName("TrC2")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        [PropertyAttributesProvider("TrEndAtt")]
        public uint K15End { get => trConfig.K15End; set => trConfig.K15End = value; }

        [PropertyOrder(1320), Category("TrTiming"), DisplayName("TrC3")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        [PropertyAttributesProvider("TrEndAtt")]
        public uint DurationEnd { get => trConfig.DurationEnd; set => trConfig.DurationEnd = value; }

        [PropertyOrder(1330), Category("TrTiming"), DisplayName("TrC4")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("TrEndAtt")]
        public bool ContinueEnd { get => trConfig.ContinueEnd; set => trConfig.ContinueEnd = value; }

        #endregion

        #region Storage

        /// <summary>
        /// Uses RemoteCfgStd, so it is also hidden while the controller reports UseMedapDataUpload.
        /// </summary>
        [PropertyOrder(1500), Category("Storage"), DisplayName("FileSize")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [PropertyAttributesProvider("RemoteCfgStd")]
        public eTransFileSizes FileSize { get => trConfig.FileSize; set => trConfig.FileSize = value; }
        /// <summary>
        /// Maps the numeric mode to a bool. Any nonzero mode reads as true, and writing stores only
        /// 1 or 0, so a mode of 2 turned off and on again becomes 1.
        /// </summary>
        [PropertyOrder(1510), Category("Storage"), DisplayName("CompressedFiles")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("ShowSimpleServer"), Browsable(false)]
        public bool CompressedFiles { get => trConfig.CompressionMode != 0; set => trConfig.CompressionMode = value ? (uint)1 : 0; }

        /// <summary>
        /// Choosing a server type decides which of SimpleServer, MedapServer and AzureServer the
        /// grid shows.
        /// </summary>
        [PropertyOrder(1520), Category("Storage"), DisplayName("ServerType")]
        [PropertyAttributesProvider("RemoteCfgServerType")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public ServerType ServerType { get => trConfig.ServerType; set => trConfig.ServerType = value; }

        /// <summary>
        /// Each read builds a new wrapper around the same controller, so this class caches no
        /// server settings; the two getters below work the same way.
        /// </summary>
        [PropertyOrder(1600), Category("Storage"), DisplayName("SimpleServer")]
        [PropertyAttributesProvider("ShowSimpleServer")]
        public VTransportSimpleServer SimpleServer
        {
            get => new VTransportSimpleServer(trConfig, ownerWindow.MainAppWindow, res);
        }

        [PropertyOrder(1610), Category("Storage"), DisplayName("MedapServer")]
        [PropertyAttributesProvider("ShowMedapServer")]
        public VTransportMedapServer MedapServer
        {
            get => new VTransportMedapServer(trConfig);
        }

        [PropertyOrder(1620), Category("Storage"), DisplayName("AzureServer")]
        [PropertyAttributesProvider("ShowAzureServer")]
        public VTransportAzureServer AzureServer
        {
            get => new VTransportAzureServer(trConfig);
        }

        #endregion

        #region MobilePhone

        /// <summary>
        /// Not gated by any provider, because most providers compare against this value; NONE hides
        /// most of the other settings.
        /// </summary>
        [PropertyOrder(10), Category("MobilePhone"), DisplayName("ConnectionType")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public eConnectionType ConnectionType { get => trConfig.ConnectionType; set => trConfig.ConnectionType = value; }

        /// <summary>
        /// Controls ConnTestUri: Disabled hides the URI, and only Enabled makes it editable.
        /// </summary>
        [PropertyOrder(8000), Category("MobilePhone"), DisplayName("ConnTestSett")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [PropertyAttributesProvider("RemoteCfg")]
        public eConnTestSett ConnTestSett { get => trConfig.ConnTestSett; set => trConfig.ConnTestSett = value; }
        [PropertyOrder(8010), Category("MobilePhone"), DisplayName("ConnTestUri")]
        [PropertyAttributesProvider("ConnTestSettings")]
        public string ConnTestUri { get => trConfig.ConnTestUri; set => trConfig.ConnTestUri = value; }

        /// <summary>
        /// A new wrapper is built on each read; it is shown only when the connection type is WLAN.
        /// </summary>
        [PropertyOrder(4100), Category("MobilePhone"), DisplayName("WlanSettings")]
        [PropertyAttributesProvider("UseWLAN")]
        public WlanInterfaceSettings WlanIFSettings { get => new WlanInterfaceSettings(trConfig); }

        /// <summary>
        /// Visibility follows the controller's UseNetwork flag, not a particular connection type.
        /// </summary>
        [PropertyOrder(4500), Category("MobilePhone"), DisplayName("InterfaceSettings")]
        [PropertyAttributesProvider("UseNetwork")]
        public NetworkInterfaceAddressSettings NwIFSettings { get => new NetworkInterfaceAddressSettings(trConfig); }

        [PropertyOrder(2000), Category("MobilePhone"), DisplayName("MdmName")]
        [PropertyAttributesProvider("UseModem")]
        public string MdmName { get => trConfig.MdmName; set => trConfig.MdmName = value; }

        [PropertyOrder(2010), Category("MobilePhone"), DisplayName("MdmComment")]
        [PropertyAttributesProvider("UseModem")]
        public string MdmComment { get => trConfig.MdmComment; set => trConfig.MdmComment = value; }

        /// <summary>
        /// Both SIM fields need a modem whose RAS type is UMTS, so changing ModemRasType shows or
        /// hides them.
        /// </summary>
        [PropertyOrder(2050), Category("MobilePhone"), DisplayName("SimPin")]
        [PropertyAttributesProvider("UmtsOnly")]
        public string SimPin { get => trConfig.SimPin; set => trConfig.SimPin = value; }

        [PropertyOrder(2060), Category("MobilePhone"), DisplayName("SimApn")]
        [PropertyAttributesProvider("UmtsOnly")]
        public string SimAccessPointName { get => trConfig.SimAccessPointName; set => trConfig.SimAccessPointName = value; }

        [PropertyOrder(2070), Category("MobilePhone"), DisplayName("PppUser")]
        [PropertyAttributesProvider("UseModem")]
        public string PppUsername { get => trConfig.PppUsername; set => trConfig.PppUsername = value; }

        /// <summary>
        /// PasswordPropertyText masks the value in the grid; the property itself returns the plain
        /// string.
        /// </summary>
        [PropertyOrder(2080), Category("MobilePhone"), DisplayName("PppPass")]
        [PasswordPropertyText(true)]
        [PropertyAttributesProvider("UseModem")]
        public string PppPassword { get => trConfig.PppPassword; set => trConfig.PppPassword = value; }

        /// <summary>
        /// Hidden from the grid with no provider to show it again, but still readable and writable
        /// from code; SimTargetNumber below works the same way.
        /// </summary>
        [PropertyOrder(2110), Category("MobilePhone"), DisplayName("SimSmsCenter")]
        [Browsable(false)]
        public string SimSmsCenter { get => trConfig.SimSmsCenter; set => trConfig.SimSmsCenter = value; }

        [PropertyOrder(2120), Category("MobilePhone"), DisplayName("SimSmsTarget")]
        [Browsable(false)]
        public string SimTargetNumber { get => trConfig.SimTargetNumber; set => trConfig.SimTargetNumber = value; }

        [PropertyOrder(2140), Category("MobilePhone"), DisplayName("ModemPort")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [PropertyAttributesProvider("ExtendedModemSelect")]
        public eModemPort ModemPort { get => trConfig.ModemPort; set => trConfig.ModemPort = value; }

        /// <summary>
        /// The EnumDescriptionSelection key ties this property to SetModemRasTypeAttributes, which
        /// influences which values the converter offers.
        /// </summary>
        [PropertyOrder(2160), Category("MobilePhone"), DisplayName("ModemRasType")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [EnumDescriptionSelection("ModemRasType")]
        [PropertyAttributesProvider("ShowMultiModem")]
        public eRasType ModemRasType { get => trConfig.ModemRasType; set => trConfig.ModemRasType = value; }

        /// <summary>
        /// Only a change from off to on is checked. Turning it off, or setting the same value
        /// again, is stored without a prompt.
        /// </summary>
        [PropertyOrder(2170), Category("MobilePhone"), DisplayName("ForceModemChange")]
        [DefaultValue(false)]
        [PropertyAttributesProvider("ShowForceMdmUpd")]
        [TypeConverter(typeof(BoolActiveInactiveConverter))]
        public bool ForceModemChange
        {
            get => trConfig.ForceModemChange;

            set
            {
                // & on two bools gives the same result as &&; the test is true only when the
                // stored value is false and the new one is true.
                if (!trConfig.ForceModemChange & value)
                {
                    // These TskDialog settings are set before the message box below is shown.
                    TskDialog.ForceEmulationMode = false;
                    TskDialog.UseToolWindowOnXP = true;
                    TskDialog.StartPosition = FormStartPosition.CenterParent;

                    // In expert mode the value stays true only if the user presses OK; Cancel
                    // turns it into false.
                    if (Program.Settings.Expert)
                    {
                        // Expert mode
                        value = TskDialog.MessageBox(
                            ownerWindow.MainAppWindow,
                            ApplicationResources.ApplicationName,
                            res.GetString("ForceModemChange.Title"),
                            res.GetString("ForceModemChange.Instr"),
                            eTaskDialogButtons.OKCancel, eSysIcons.Question) == DialogResult.OK;
                    }
                    else
                    {
                        // Non-expert mode light warning
                        TskDialog.MessageBox(
                            ownerWindow.MainAppWindow,
                            ApplicationResources.ApplicationName,
                            res.GetString("ForceModemChange.Title"),
                            res.GetString("ForceModemChangeNoExp.Instr"),
                            eTaskDialogButtons.Ok, eSysIcons.Question);
                        // Non-experts only see the warning, and the value is forced back to false,
                        // so they can never switch this on here.
                        value = false;
                    }
                }
                // Stores the value after any change made above; for example, an expert who cancels
                // stores false.
                trConfig.ForceModemChange = value;
            }
        }
        #endregion

        #region Error Handling

        /// <summary>
        /// All four retry values use OnlyExpert, so they appear only in expert mode and when the
        /// connection type is not NONE.
        /// </summary>
        [PropertyOrder(2000), PropertyAttributesProvider("OnlyExpert"), Category("ErrorHd")]
        public uint FastRetryCount { get => trConfig.FastRetryCount; set => trConfig.FastRetryCount = value; }
        [PropertyOrder(2010), PropertyAttributesProvider("OnlyExpert"), Category("ErrorHd")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        public uint FastRetryTime { get => trConfig.FastRetryTime; set => trConfig.FastRetryTime = value; }
        [PropertyOrder(2020), Category("ErrorHd")]
        [PropertyAttributesProvider("OnlyExpert")]
        public uint SlowRetryCount { get => trConfig.SlowRetryCount; set => trConfig.SlowRetryCount = value; }
        [PropertyOrder(2030), PropertyAttributesProvider("OnlyExpert"), Category("ErrorHd")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        public uint SlowRetryTime { get => trConfig.SlowRetryTime; set => trConfig.SlowRetryTime = value; }
        #endregion

        /// <summary>
        /// Gives code access to the controller while keeping it out of the grid.
        /// </summary>
        [Browsable(false)]
        public TransportConfigCtrl Ctrl => trConfig;

        #region MQTT

        /// <summary>
        /// Shown for any connection except NONE; switching it on reveals all the following MQTT
        /// properties through ShowMqttServer.
        /// </summary>
        [PropertyOrder(100), Category("Mqtt"), DisplayName("MqttEnabled")]
        [PropertyAttributesProvider("UseAnyNetwork")]
        [TypeConverter(typeof(BoolActiveInactiveConverter))]
        public bool MqttEnabled { get => trConfig.UseMqtt; set => trConfig.UseMqtt = value; }
        [PropertyOrder(1000), Category("Mqtt"), DisplayName("MqttHost")]
        [PropertyAttributesProvider("ShowMqttServer")]
        public string MqttHost { get => trConfig.MqttHost; set => trConfig.MqttHost = value; }
        [PropertyOrder(1010), Category("Mqtt"), DisplayName("MqttPort")]
        [PropertyAttributesProvider("ShowMqttServer")]
        public int MqttPort { get => trConfig.MqttPort; set => trConfig.MqttPort = value; }

        [PropertyOrder(1015), Category("Mqtt"), DisplayName("MqttPerm")]
        [PropertyAttributesProvider("ShowMqttServer")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        public bool PermanentConn { get => trConfig.MqttPermanentConn; set => trConfig.MqttPermanentConn = value; }

        [PropertyOrder(1020), Category("Mqtt"), DisplayName("MqttProtocol")]
        [PropertyAttributesProvider("ShowMqttServer")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public eMqttProtocol MqttProtocol { get => trConfig.MqttProtocol; set => trConfig.MqttProtocol = value; }
        [PropertyOrder(1030), Category("Mqtt"), DisplayName("MqttHBeat")]
        [PropertyAttributesProvider("ShowMqttServer")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        public uint MqttHBeat { get => trConfig.MqttHBeat; set => trConfig.MqttHBeat = value; }
        [PropertyOrder(1100), Category("Mqtt"), DisplayName("MqttStatusTopic")]
        [PropertyAttributesProvider("ShowMqttServer")]
        public string MqttStatusTopic { get => trConfig.MqttStatusTopic; set => trConfig.MqttStatusTopic = value; }
        [PropertyOrder(1110), Category("Mqtt"), DisplayName("MqttStatusPeriod")]
        [PropertyAttributesProvider("ShowMqttServer")]
        [TypeConverter(typeof(SecondsDurationConverter))]
        public uint MqttStatusPeriod { get => trConfig.MqttStatusPeriod; set => trConfig.MqttStatusPeriod = value; }
        [PropertyOrder(1200), Category("Mqtt"), DisplayName("MqttUser")]
        [PropertyAttributesProvider("ShowMqttServer")]
        public string MqttUser { get => trConfig.MqttUser; set => trConfig.MqttUser = value; }

        /// <summary>
        /// Masked in the grid like PppPassword.
        /// </summary>
        [PropertyOrder(1210), Category("Mqtt"), DisplayName("MqttPass")]
        [PasswordPropertyText(true)]
        [PropertyAttributesProvider("ShowMqttServer")]
        public string MqttPass { get => trConfig.MqttPass; set => trConfig.MqttPass = value; }

        [PropertyOrder(1220), Category("Mqtt"), DisplayName("MqttDeviceCerts")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("ShowMqttServer")]
        public bool UseDeviceCerts { get => trConfig.MqttUseDeviceCerts; set => trConfig.MqttUseDeviceCerts = value; }

        #endregion
        #endregion

        #region Attribute Provider

        /// <summary>
        /// Each provider below sets IsBrowsable, and ConnTestSettings also sets IsReadOnly, from
        /// the controller's current state when the grid asks. They are virtual, so a derived class
        /// can change a rule.
        /// </summary>
        [PropertyAttributesProvider("RemoteCfg")]
        public virtual void RemoteCfg(PropertyAttributes a)
        {
            // Every ConnectionType NONE check below hides the remote settings when the config has no
            // transport at all.
            a.IsBrowsable = trConfig.ConnectionType != eConnectionType.NONE;
        }

        /// <summary>
        /// Adds one more condition to RemoteCfg: the property is also hidden while the controller
        /// reports UseMedapDataUpload.
        /// </summary>
        [PropertyAttributesProvider("RemoteCfgStd")]
        public virtual void RemoteCfgStd(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType != eConnectionType.NONE
                && !trConfig.UseMedapDataUpload;
        }

        /// <summary>
        /// A derived class can set hideServerType to hide ServerType even when a connection is
        /// configured.
        /// </summary>
        [PropertyAttributesProvider("RemoteCfgServerType")]
        public virtual void RemoteCfgServerType(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType != eConnectionType.NONE && !hideServerType;
        }

        /// <summary>
        /// Needs a modem; hideForceModemUpdate can hide the property anyway.
        /// </summary>
        [PropertyAttributesProvider("ShowForceMdmUpd")]
        public virtual void ShowForceMdmUpd(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.UseModem && !hideForceModemUpdate;
        }

        /// <summary>
        /// Starts from RemoteCfg's result and then hides the property when the IP is dynamic. For
        /// example, LAN with DynamicIP true is hidden, and LAN with DynamicIP false is shown.
        /// </summary>
        [PropertyAttributesProvider("NeedsStaticIP")]
        public virtual void NeedsStaticIP(PropertyAttributes a)
        {
            RemoteCfg(a);
            if (trConfig.DynamicIP) a.IsBrowsable = false;
        }

        /// <summary>
        /// The three timing providers each combine their switch with a connection other than NONE,
        /// so a switch that is on still shows nothing when the type is NONE.
        /// </summary>
        [PropertyAttributesProvider("TrStartUpAtt")]
        public virtual void TrStartUpAtt(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.TrStartUp && trConfig.ConnectionType != eConnectionType.NONE;
        }

        [PropertyAttributesProvider("TrPeriodAtt")]
        public virtual void TrPeriodAtt(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.TrPeriod && trConfig.ConnectionType != eConnectionType.NONE;
        }

        [PropertyAttributesProvider("TrEndAtt")]
        public virtual void TrEndAtt(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.TrEnd && trConfig.ConnectionType != eConnectionType.NONE;
        }

        /// <summary>
        /// Also applies to UUID, so even experts don't see the UUID while the connection type is
        /// NONE.
        /// </summary>
        [PropertyAttributesProvider("OnlyExpert")]
        public virtual void OnlyExpert(PropertyAttributes a)
        {
            a.IsBrowsable = Program.Settings.Expert && trConfig.ConnectionType != eConnectionType.NONE;
        }

        [PropertyAttributesProvider("UseAnyNetwork")]
        public virtual void UseAnyNetwork(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType != eConnectionType.NONE;
        }

        /// <summary>
        /// Unlike most providers, these three test for one exact connection type.
        /// </summary>
        [PropertyAttributesProvider("UseWLAN")]
        public virtual void UseWLAN(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType == eConnectionType.WLAN;
        }

        [PropertyAttributesProvider("UseEthernet")]
        public virtual void UseEthernet(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType == eConnectionType.LAN;
        }

        [PropertyAttributesProvider("UseRndis")]
        public virtual void UseRndis(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType == eConnectionType.RNDIS;
        }

        /// <summary>
        /// UseNetwork and UseModem come from the controller's own flags, not from a ConnectionType
        /// comparison made here.
        /// </summary>
        [PropertyAttributesProvider("UseNetwork")]
        public virtual void UseNetwork(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.UseNetwork;
        }

        [PropertyAttributesProvider("UseModem")]
        public virtual void UseModem(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.UseModem;
        }

        /// <summary>
        /// SimPin and SimAccessPointName need both a modem and the UMTS RAS type; a modem with any
        /// other RAS type hides them.
        /// </summary>
        [PropertyAttributesProvider("UmtsOnly")]
        public virtual void UmtsOnly(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.UseModem && trConfig.ModemRasType == eRasType.UMTS;
        }

        /// <summary>
        /// ModemRasType is shown for a modem if either the project's MultiModem setting or the
        /// extended-select option captured at construction is on.
        /// </summary>
        [PropertyAttributesProvider("ShowMultiModem")]
        public virtual void ShowMultiModem(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.UseModem && (Program.Settings.Projects.MultiModem || extendedModemSelect);
        }

        /// <summary>
        /// &amp; on two bools gives the same result as &amp;&amp;; ModemPort needs both a modem and
        /// extended modem selection.
        /// </summary>
        [PropertyAttributesProvider("ExtendedModemSelect")]
        public virtual void ExtendedModemSelect(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.UseModem & extendedModemSelect;
        }

        /// <summary>
        /// Tied to ModemRasType through the same EnumDescriptionSelection key. It always sets block
        /// to true and always returns one type: typeof(int) when extended selection is on,
        /// otherwise InvisibleFieldAttribute.
        /// </summary>
        [EnumDescriptionSelection("ModemRasType")]
        public void SetModemRasTypeAttributes(out bool block, out Type[] att)
        {
            att = new Type[] {extendedModemSelect ? typeof(int) : typeof(InvisibleFieldAttribute)};
            block = true;
        }

        /// <summary>
        /// Matches any of the three FTP-style server types; for example, ServerSftp with a LAN
        /// connection shows SimpleServer, while ServerAzure hides it.
        /// </summary>
        [PropertyAttributesProvider("ShowSimpleServer")]
        public virtual void ShowSimpleServer(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType != eConnectionType.NONE 
                && trConfig?.ServerType is ServerType.ServerFtp or ServerType.ServerSftp or ServerType.ServerFtps;
        }

        [PropertyAttributesProvider("ShowMedapServer")]
        public virtual void ShowMedapServer(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType != eConnectionType.NONE
                && trConfig?.ServerType == ServerType.ServerMedap;
        }

        [PropertyAttributesProvider("ShowAzureServer")]
        public virtual void ShowAzureServer(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType != eConnectionType.NONE 
                && trConfig?.ServerType == ServerType.ServerAzure;
        }

        /// <summary>
        /// UseMqtt == true is false when the lifted comparison meets a null, so MQTT details appear
        /// only when MQTT is switched on.
        /// </summary>
        [PropertyAttributesProvider("ShowMqttServer")]
        public virtual void ShowMqttServer(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType != eConnectionType.NONE 
                && trConfig?.UseMqtt == true;
        }

        /// <summary>
        /// Disabled hides the URI and Enabled makes it editable. A setting that is neither shows
        /// the URI as read-only, and NONE hides it and makes it read-only.
        /// </summary>
        [PropertyAttributesProvider("ConnTestSettings")]
        public virtual void ConnTestSettings(PropertyAttributes a)
        {
            a.IsBrowsable = trConfig.ConnectionType != eConnectionType.NONE
                && trConfig?.ConnTestSett != eConnTestSett.Disabled;
            a.IsReadOnly = trConfig.ConnectionType == eConnectionType.NONE
                || trConfig?.ConnTestSett != eConnTestSett.Enabled;
        }
        #endregion

        #region Private

        /// <summary>
        /// Cancel is the default button and only OK continues; the actual removal is done by the
        /// parent node's DeleteSubNode.
        /// </summary>
        protected void DeleteNode()
        {
            if (TskDialog.MessageBox(
                ownerWindow.MainAppWindow,
                ApplicationResources.ApplicationName,
                res.GetString("DeletePromptCaption"),
                res.GetString("DeletePrompt"),
                eTaskDialogButtons.OKCancel, eTaskDialogDefButton.Cancel, eSysIcons.Question)
                != DialogResult.OK)
                return;

            parent.DeleteSubNode(this);
        }

        /// <summary>
        /// Offers a drag only for an open project and after ProjectSaveRequest succeeds; in any
        /// other case e.Data stays unset and nothing is dragged.
        /// </summary>
        void node_StartDrag(object sender, DragStartEventArgs e)
        {
            if (!Control.IsOpenProject)
                return;
            if (!Control.ProjectSaveRequest(ownerWindow))
                return;

            // A random name in the temp folder keeps separate drags from writing to the same file.
            // The path is kept so node_FinishDrag can delete it.
            dragFile = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
            
            try
            {
                // If the export returns false or throws, e.Data is left unset, so the drag carries
                // no file.
                if (trConfig.ExportTConfigXml(dragFile, ApplicationResources.DragExportTransportExt, false))
                {
                    e.AllowedEffect = DragDropEffects.Copy | DragDropEffects.Move;
                    // The name shown to the drop target is the config name, an underscore, the
                    // UUID and the drag extension, for example "Net_<uuid><ext>", while the data
                    // points at the random temp file.
                    dataObject = new FileDropManager($"{trConfig.Name}_{trConfig.Uuid.ToString("D", CultureInfo.InvariantCulture)}{ApplicationResources.DragExportTransportExt}", dragFile, true);
                    e.Data = dataObject;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs after every drag. If node_StartDrag returned before setting a path, File.Delete
        /// gets null and throws, and the catch absorbs it.
        /// </summary>
        void node_FinishDrag(object sender, DragEventArgs e)
        {
            try
            {
                File.Delete(dragFile);
            }
            catch { }

            // Clearing both fields means the next drag starts with no leftover path or data
            // object.
            dataObject = null;
            dragFile = null;
        }
        #endregion

#region Private data
        /// <summary>
        /// Not set anywhere in this class; a derived class can set them to hide ServerType and
        /// ForceModemChange.
        /// </summary>
        protected bool hideServerType;
        protected bool hideForceModemUpdate;

        /// <summary>
        /// Hold state only between node_StartDrag and node_FinishDrag.
        /// </summary>
        FileDropManager? dataObject;
        string? dragFile;

        /// <summary>
        /// Null until InitCMenu creates them, which is why Dispose uses ?. on each one.
        /// </summary>
        ToolStripMenuItem? miDefTrc;
        ToolStripMenuItem? miDelTrc;
        ToolStripMenuItem? miExpTrc;
        ToolStripSeparator? sep2;
#endregion
    }
}
