/*
 * Shows a project's data loggers as one tree node with a child VDataLogger node per logger and a
 * node caption that reflects the logger count. Through the property grid it edits project-wide
 * defaults: the configuration, the transport configuration, the conversion and API levels. Each of
 * these is paired by name with a combobox provider method and, for some, an attribute callback
 * that hides or shows it. A context menu starts logger creation, wizards, Dnv actions and FTP
 * group uploads. Most of these actions first pass ExportPreCheck. A static handler reacts to newly
 * plugged USB devices and offers actions for each one. Every member works on the shared project
 * field, and any ProjectChanged event re-runs Update to refresh the caption.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using DE.Velmerix.UniConf.GuiBase;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Stp;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.Gui.View.Wizards;
using DE.Velmerix.UniConf.Gui.View.Attributes;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;
using DE.Velmerix.UniConf.GuiBase.Controls;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Controller.Conv;
using DE.Velmerix.UniConf.Gui.View.Components;
using DE.Velmerix.UniConf.Gui.Controller.Constants;

#endregion

namespace DE.Velmerix.UniConf.Gui.View.Proj
{
    /// <summary>
    /// Tree element that owns the view nodes of all loggers of one project. It keeps them sorted
    /// and routes group actions to the project controller.
    /// </summary>
    public class WDataLoggers : TreeElementFixedName
    {
        /// <summary>
        /// Project controller shared by every member. Logger creation, deletion and all default
        /// settings go through it.
        /// </summary>
        private readonly ProjectCtrl project;
        /// <summary>
        /// Static resource manager, needed because the static ProcessConnectedDevices may run with
        /// no instance and so cannot use the instance res.
        /// </summary>
        private static readonly RecursiveResourceManager Res;

        #region Initialization

        /// <summary>
        /// Order matters here: Init(true) fills the child nodes, then InitCMenu reads
        /// project.Loggers to pick a menu layout. InitCMenu is only called here, so this class
        /// never revisits that choice when loggers are added or removed later.
        /// </summary>
        public WDataLoggers(TreeElement parent, ProjectCtrl project) : base(parent)
        {
            this.project = project;

            Name = "DLgs";
            nameHidden = true;
            Init(true);
            InitCMenu();

            // Any project change refreshes the icon, font and count text through Update.
            project.ProjectChanged += new EventHandler<ProjectEventArgs>(project_ProjectChanged);
        }

        static WDataLoggers()
        {
            Res = new RecursiveResourceManager(typeof(WDataLoggers));
        }

        private void project_ProjectChanged(object sender, ProjectEventArgs e)
        {
            Update();
        }

        #endregion

        #region Tree Management

        /// <summary>
        /// With first set, it adds one VDataLogger per existing logger, so calling it with true
        /// again would add duplicates. With false it only restyles this node. For example, 3
        /// loggers give the NodeText format filled with 3 and the normal font, while 0 loggers give
        /// NodeTextEmpty in nodeFontSl.
        /// </summary>
        private void Init(bool first)
        {
            TNode.ImageIndex = TNode.SelectedImageIndex = 33;
            if (first)
            {
                foreach (DataLoggerCtrl logger in project.Loggers)
                {
                    nodes.Add(new VDataLogger(this, logger));
                }
            }

            int cnt = project.Loggers.Count();
            TNode.NodeFont = (cnt == 0) ? nodeFontSl : null;
            TNode.Text = (cnt == 0)
                ? res.GetString("NodeTextEmpty")
                : string.Format(res.GetString("NodeText"), cnt);
        }

        /// <summary>
        /// Runs the base update first, then refreshes the count caption without touching the child
        /// nodes.
        /// </summary>
        public override void Update()
        {
            base.Update();
            Init(false);
        }

        #endregion

        #region Edit Properties

        /// <summary>
        /// Property-grid entry whose dropdown rows come from the ComboboxDataProvider of the same
        /// name, ListConfigs. It reads and writes project.CurrentConfig directly.
        /// </summary>
        [PropertyOrder(1010), Category("Configs"), DisplayName("DefConfig")]
        [ComboboxDataProvider("ConfigurationCtrl")]
        [Editor(typeof(ComboboxDataEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ConfigurationCtrl CurrentConfig
        {
            get { return project.CurrentConfig; }
            set { project.CurrentConfig = value; }
        }

        /// <summary>
        /// The setter does not assign into project. It calls SetAsDefault on the chosen config, and
        /// the getter then reads the new default back from project.TConfigs.
        /// </summary>
        [PropertyOrder(1210), Category("Configs"), DisplayName("DefTConfig")]
        [ComboboxDataProvider("TransportConfigCtrl")]
        [Editor(typeof(ComboboxDataEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public TransportConfigCtrl CurrentTConfig
        {
            get { return project.TConfigs.DefaultTransportConfig; }
            set { value.SetAsDefault(); }
        }

        /// <summary>
        /// Hidden by ConversionAttribute whenever the project has no default conversion. As with
        /// the transport config, setting it marks the chosen conversion as the default.
        /// </summary>
        [PropertyOrder(1410), Category("Configs"), DisplayName("DefPProc")]
        [ComboboxDataProvider("ConversionCtrl")]
        [Editor(typeof(ComboboxDataEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyAttributesProvider("ConversionAttribute")]
        public ConversionCtrl CurrentConversion
        {
            get { return project.Convs.DefaultConv; }
            set { value.SetAsDefault(); }
        }

        /// <summary>
        /// Visible and editable only while the default transport config is not an SSL one, through
        /// CheckStdDevice.
        /// </summary>
        [PropertyOrder(100), Category("Common"), DisplayName("ApiLevel")]
        [ComboboxDataProvider("ApiLevelSelection")]
        [Editor(typeof (ComboboxDataEditor), typeof (System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(UC2P_FwVersConverter))]
        [PropertyAttributesProvider("CheckStdDevice")]
        public int ApiLevel
        {
            get { return project.ApiLevel; }
            set { project.ApiLevel = value; }
        }

        /// <summary>
        /// Uses the same visibility rule as ApiLevel, but reads and writes the separate
        /// project.ApiLevel3 value.
        /// </summary>
        [PropertyOrder(101), Category("Common"), DisplayName("ApiLevel3")]
        [ComboboxDataProvider("ApiLevel3Selection")]
        [Editor(typeof(ComboboxDataEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(UC3_FwVersConverter))]
        [PropertyAttributesProvider("CheckStdDevice")]
        public int ApiLevel3
        {
            get { return project.ApiLevel3; }
            set { project.ApiLevel3 = value; }
        }

        /// <summary>
        /// Backed by the same project.ApiLevel as ApiLevel, but it offers the SSL version list and
        /// converter. CheckSslDevice makes exactly one of the two browsable at a time.
        /// </summary>
        [PropertyOrder(102), Category("Common"), DisplayName("ApiLevel")]
        [ComboboxDataProvider("ApiLevelSelectionSsl")]
        [Editor(typeof(ComboboxDataEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(UC2PSsl_FwVersConverter))]
        [PropertyAttributesProvider("CheckSslDevice")]
        public int ApiLevelSsl
        {
            get { return project.ApiLevel; }
            set { project.ApiLevel = value; }
        }

        /// <summary>
        /// The provider methods below are matched to the properties above by the name string in
        /// their attribute, not by method name. Each returns the table the dropdown lists.
        /// </summary>
        [ComboboxDataProvider("ConfigurationCtrl")]
        private System.Data.DataTable ListConfigs()
        {
            return Control.ConfigsTable;
        }

        [ComboboxDataProvider("TransportConfigCtrl")]
        private System.Data.DataTable ListTConfigs()
        {
            return project.TConfigs.TransportConfigsTable;
        }

        [ComboboxDataProvider("ConversionCtrl")]
        private System.Data.DataTable ListConversions()
        {
            return project.Convs.ConversionsTable;
        }

        [ComboboxDataProvider("ApiLevelSelection")]
        private System.Data.DataTable ListApiLevels()
        {
            return ApiLevels.UC2P_FwVersTable(true);
        }

        [ComboboxDataProvider("ApiLevel3Selection")]
        private System.Data.DataTable ListApiLevels3()
        {
            return ApiLevels.UC3_FwVersTable(true);
        }

        [ComboboxDataProvider("ApiLevelSelectionSsl")]
        private System.Data.DataTable ListApiLevelsSsl()
        {
            return ApiLevels.UC2PSsl_FwVersTable(true);
        }

        /// <summary>
        /// A missing default transport config also counts as non-SSL here, because null as
        /// TransportConfigSslCtrl is null. The standard entries stay visible in that case.
        /// </summary>
        [PropertyAttributesProvider("CheckStdDevice")]
        public void CheckStdDevice(PropertyAttributes pa)
        {
            bool show = project.TConfigs.DefaultTransportConfig as TransportConfigSslCtrl == null;

            pa.IsBrowsable = show;
            pa.IsReadOnly = !show;
        }

        /// <summary>
        /// The mirror test of CheckStdDevice: these entries show only when the default transport
        /// config really is a TransportConfigSslCtrl.
        /// </summary>
        [PropertyAttributesProvider("CheckSslDevice")]
        public void CheckSslDevice(PropertyAttributes pa)
        {
            bool show = project.TConfigs.DefaultTransportConfig as TransportConfigSslCtrl != null;

            pa.IsBrowsable = show;
            pa.IsReadOnly = !show;
        }

        #endregion


        #region Context Menu Handling

        /// <summary>
        /// Menu items created in InitCMenu. The Im/Dl pairs are the immediate and delayed variants
        /// of the same four FTP uploads.
        /// </summary>
        private ToolStripMenuItem miNewLog;
        private ToolStripSeparator miSep2;
        private ToolStripMenuItem miCardsFill;
        private ToolStripMenuItem smDnvCfg;
        private ToolStripMenuItem miExportDnvCfg;
        private ToolStripMenuItem miStartDnv;
        private ToolStripMenuItem miStopDnv;
        private ToolStripMenuItem smOnFtp;
        private ToolStripMenuItem miDspState;
        private ToolStripMenuCategory miFtpImm;
        private ToolStripMenuCategory miFtpDly;
        private ToolStripMenuItem miRecCfgIm;
        private ToolStripMenuItem miTrnCfgIm;
        private ToolStripMenuItem miFirmwIm;
        private ToolStripMenuItem miLicsIm;
        private ToolStripMenuItem miRecCfgDl;
        private ToolStripMenuItem miTrnCfgDl;
        private ToolStripMenuItem miFirmwDl;
        private ToolStripMenuItem miLicsDl;
        private ToolStripMenuItem miDefMCfgAll;

        /// <summary>
        /// Hides the base InitCMenu with new rather than overriding it, and calls the base version
        /// first to create contextMenu, miSeparator and miProperties.
        /// </summary>
        protected void InitCMenu()
        {
            base.InitCMenu();

            bool sslMenu = false;
            // Both branches break, so only the first logger decides. If its effective transport
            // config is SSL, the short menu is used. A project with no loggers gets the full menu.
            foreach (DataLoggerCtrl logger  in project.Loggers)
            {
                if (logger.EffectiveTConfig as TransportConfigSslCtrl == null)
                    break;
                sslMenu = true;
                break;
            }

            // All items are created and wired even when the SSL layout leaves cards fill, the Dnv
            // submenu and the FTP submenu out of contextMenu.
            miNewLog = new ToolStripMenuItem(res.GetString("miNewLog"));
            miSep2 = new ToolStripSeparator();
            miCardsFill = new ToolStripMenuItem(res.GetString("miCardsFill"));
            smDnvCfg = new ToolStripMenuItem(res.GetString("smDnvCfg"));
            miExportDnvCfg = new ToolStripMenuItem(res.GetString("miExportDnvCfg"));
            miStartDnv = new ToolStripMenuItem(res.GetString("miStartDnv"));
            miStopDnv = new ToolStripMenuItem(res.GetString("miStopDnv"));
            smOnFtp = new ToolStripMenuItem(res.GetString("smOnFtp"));
            miDspState = new ToolStripMenuItem(res.GetString("miDspState"));
            miFtpImm = new ToolStripMenuCategory(res.GetString("miFtpImm"));
            miRecCfgIm = new ToolStripMenuItem(res.GetString("miRecCfg"));
            miTrnCfgIm = new ToolStripMenuItem(res.GetString("miTrnCfg"));
            miFirmwIm = new ToolStripMenuItem(res.GetString("miFirmw"));
            miLicsIm = new ToolStripMenuItem(res.GetString("miLicense"));
            miFtpDly = new ToolStripMenuCategory(res.GetString("miFtpDly"));
            miRecCfgDl = new ToolStripMenuItem(res.GetString("miRecCfg"));
            miTrnCfgDl = new ToolStripMenuItem(res.GetString("miTrnCfg"));
            miFirmwDl = new ToolStripMenuItem(res.GetString("miFirmw"));
            miLicsDl = new ToolStripMenuItem(res.GetString("miLicense"));
            miDefMCfgAll = new ToolStripMenuItem(res.GetString("miDefMCfgAll"));

            smDnvCfg.DropDownItems.Add(miExportDnvCfg);
            smDnvCfg.DropDownItems.Add(miStartDnv);
            smDnvCfg.DropDownItems.Add(miStopDnv);

            smOnFtp.DropDownItems.Add(miDspState);
            smOnFtp.DropDownItems.Add(miFtpImm);
            smOnFtp.DropDownItems.Add(miRecCfgIm);
            smOnFtp.DropDownItems.Add(miTrnCfgIm);
            smOnFtp.DropDownItems.Add(miFirmwIm);
            smOnFtp.DropDownItems.Add(miLicsIm);
            smOnFtp.DropDownItems.Add(miFtpDly);
            smOnFtp.DropDownItems.Add(miRecCfgDl);
            smOnFtp.DropDownItems.Add(miTrnCfgDl);
            smOnFtp.DropDownItems.Add(miFirmwDl);
            smOnFtp.DropDownItems.Add(miLicsDl);

            // Layout is suspended around AddRange and resumed without an immediate relayout.
            contextMenu.SuspendLayout();
            if (sslMenu)
            {
                contextMenu.Items.AddRange(new ToolStripItem[] 
                { miNewLog,
                  new ToolStripSeparator(), 
                  miDefMCfgAll, 
                  miSeparator,
                  miProperties
                });

            }
            else
            {
                contextMenu.Items.AddRange(new ToolStripItem[] 
                { miNewLog,
                  miSep2, 
                  miCardsFill,
                  smDnvCfg,
                  smOnFtp,
                  new ToolStripSeparator(), 
                  miDefMCfgAll, 
                  miSeparator,
                  miProperties
                });

            }
            contextMenu.ResumeLayout(false);

            miNewLog.Click += new EventHandler(miNewLog_Click);
            miCardsFill.Click += new EventHandler(miCardsFill_Click);

            miExportDnvCfg.Click += new EventHandler(miExportDnvCfg_Click);
            miStartDnv.Click += new EventHandler(miStartDnv_Click);
            miStopDnv.Click += new EventHandler(miStopDnv_Click);

            smOnFtp.DropDownOpening += new System.EventHandler(smOnFtp_DropDownOpening);
            miDefMCfgAll.Click += new System.EventHandler(miDefMCfgAll_Click);

            // These ints are boxed into Tag and unboxed with an (int) cast in miFtpSubMenu_Click.
            // Each Dl tag is its Im tag plus 4.
            miRecCfgIm.Tag = 0;
            miTrnCfgIm.Tag = 1;
            miFirmwIm.Tag = 2;
            miLicsIm.Tag = 3;
            miRecCfgDl.Tag = 4;
            miTrnCfgDl.Tag = 5;
            miFirmwDl.Tag = 6;
            miLicsDl.Tag = 7;

            miRecCfgIm.Click += new EventHandler(miFtpSubMenu_Click);
            miTrnCfgIm.Click += new System.EventHandler(miFtpSubMenu_Click);
            miFirmwIm.Click += new System.EventHandler(miFtpSubMenu_Click);
            miLicsIm.Click += new System.EventHandler(miFtpSubMenu_Click);
            miRecCfgDl.Click += new EventHandler(miFtpSubMenu_Click);
            miTrnCfgDl.Click += new System.EventHandler(miFtpSubMenu_Click);
            miFirmwDl.Click += new System.EventHandler(miFtpSubMenu_Click);
            miLicsDl.Click += new System.EventHandler(miFtpSubMenu_Click);
        }

        /// <summary>
        /// Runs the full-project pre-check, which may also require a save, before showing the cards
        /// wizard modally. It disposes the wizard after it closes.
        /// </summary>
        private void miCardsFill_Click(object sender, EventArgs e)
        {
            if (!ExportPreCheck())
                return;

            AllCardsCreateWz wz = new AllCardsCreateWz(project);
            wz.ShowDialog(ownerWindow);
            wz.Dispose();
        }

        /// <summary>
        /// Needs two Yes answers, first to the general Dnv notice and then to the start question.
        /// Any other answer returns without calling the project. The last dialog picks both its
        /// text and its icon from the returned bool.
        /// </summary>
        void miStartDnv_Click(object sender, EventArgs e)
        {
            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                                     res.GetString("DnvStartStop.Caption"),
                                     res.GetString("DnvStartStop.Text"), eTaskDialogButtons.YesNo,
                                     eSysIcons.Question) != DialogResult.Yes)
                return;

            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                                     res.GetString("AskStartDnv"),
                                     "", eTaskDialogButtons.YesNo,
                                     eSysIcons.Question) != DialogResult.Yes)
                return;

            bool succ = project.StartDefDnv();

            TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                                 res.GetString(succ ? "ResStartDnv" : "ResStartDnvFail"),
                                 "", eTaskDialogButtons.Ok,
                                 succ ? eSysIcons.Information : eSysIcons.Warning);
        }

        /// <summary>
        /// Same two-step confirmation as starting, ending in StopDefDnv and a success or warning
        /// result box.
        /// </summary>
        void miStopDnv_Click(object sender, EventArgs e)
        {
            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                                     res.GetString("DnvStartStop.Caption"),
                                     res.GetString("DnvStartStop.Text"), eTaskDialogButtons.YesNo,
                                     eSysIcons.Question) != DialogResult.Yes)
                return;

            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                                     res.GetString("AskStopDnv"),
                                     "", eTaskDialogButtons.YesNo,
                                     eSysIcons.Question) != DialogResult.Yes)
                return;

            bool succ = project.StopDefDnv();

            TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                                 res.GetString(succ ? "ResStopDnv" : "ResStopDnvFail"),
                                 "", eTaskDialogButtons.Ok,
                                 succ ? eSysIcons.Information : eSysIcons.Warning);
        }

        /// <summary>
        /// Asks with OK/Cancel rather than Yes/No. Only OK lets SetLoggersToDefaultMCfg run for all
        /// loggers.
        /// </summary>
        private void miDefMCfgAll_Click(object sender, EventArgs e)
        {
            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                                     res.GetString("DefMCfgAllPrompt"),
                                     "", eTaskDialogButtons.OkCancel,
                                     eSysIcons.Question) != DialogResult.OK)
                return;

            project.SetLoggersToDefaultMCfg();
        }

        /// <summary>
        /// Evaluated each time the FTP submenu opens, so it follows the current default transport
        /// config. A null config makes any false through ?. and == true, which disables all eight
        /// upload items. miDspState is disabled on every opening.
        /// </summary>
        private void smOnFtp_DropDownOpening(object sender, EventArgs e)
        {
            bool any = project.TConfigs.DefaultTransportConfig?.UseAnyNetwork == true;
            miDspState.Enabled = false;
            miRecCfgIm.Enabled = any;
            miTrnCfgIm.Enabled = any;
            miFirmwIm.Enabled = any;
            miLicsIm.Enabled = any;
            miRecCfgDl.Enabled = any;
            miTrnCfgDl.Enabled = any;
            miFirmwDl.Enabled = any;
            miLicsDl.Enabled = any;
        }

        /// <summary>
        /// Runs the pre-check before the confirmation, so errors or a declined save stop it before
        /// the user is asked. Each run builds a fresh RemoteDNV for the wizard.
        /// </summary>
        private void miExportDnvCfg_Click(object sender, EventArgs e)
        {
            if (!ExportPreCheck())
                return;

            if (TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                                     res.GetString("DnvExport.Caption"),
                                     res.GetString("DnvExport.Text"), eTaskDialogButtons.YesNo,
                                     eSysIcons.Question) != DialogResult.Yes)
                return;

            ExportDnvConfWz wz = new ExportDnvConfWz(new RemoteDNV(), project);
            wz.ShowDialog(ownerWindow);
            wz.Dispose();
        }

        /// <summary>
        /// Only defers to the base handler. The menu contents are not changed on opening.
        /// </summary>
        protected override void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            base.contextMenu_Opening(sender, e);
        }

        /// <summary>
        /// Shared click handler for all eight FTP upload items. The upload kind and timing come
        /// from the item's Tag.
        /// </summary>
        private void miFtpSubMenu_Click(object sender, EventArgs e)
        {
            int tag = 0;

#pragma warning disable 168
            // A sender that is not a ToolStripMenuItem, or a Tag that is not a boxed int, ends the
            // handler silently.
            try { tag = (int)((ToolStripMenuItem)sender).Tag; }
            catch { return; }
#pragma warning restore 168

            // Tags 0-3 are the immediate FTP items and 4-7 the delayed ones, set in InitCMenu. For
            // example, tag 6 becomes direct = false and tag 2, the firmware item. Reordering
            // those tags changes what each menu item sends.
            bool direct = true;
            if ( tag > 3 )
            {
                direct = false;
                tag -= 4;
            }

            // After the switch, fullpath holds a file only for kinds 2 and 3. A cancelled file
            // dialog returns empty and aborts. Kinds 0 and 1 keep the empty path and must pass
            // ExportPreCheck instead. The firmware and license uploads skip that check.
            string fullpath = string.Empty;
            switch (tag)
            {
                case 2:
                    fullpath = SelectFirmwareFile();
                    if (string.IsNullOrEmpty(fullpath))
                        return;
                    break;
                case 3:
                    fullpath = SelectLicenseFile();
                    if (string.IsNullOrEmpty(fullpath))
                        return;
                    break;
                default:
                    if (!ExportPreCheck())
                        return;
                    break;
            }

            // The normalized kind 0 to 3, the immediate flag and the optional file all go to the
            // upload dialog, which is disposed after it closes.
            DFtpGroupUpload dlg = new DFtpGroupUpload(project, tag, direct, true, fullpath);
            dlg.ShowDialog(ownerWindow);
            dlg.Dispose();
        }

        private void miNewLog_Click(object sender, EventArgs e)
        {
            CreateLogger();
        }

        /// <summary>
        /// Returns an empty string when the user cancels. On OK it remembers the chosen folder in
        /// Settings and saves it straight away.
        /// </summary>
        private static string SelectFirmwareFile()
        {
            string ret = string.Empty;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = ApplicationResources.FirmwareFileFilter;
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            ofd.InitialDirectory = Settings.Default.FirmwareFileDir;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ret = ofd.FileName;
                Settings.Default.FirmwareFileDir = Path.GetDirectoryName(ofd.FileName);
                Settings.Default.Save();
            }
            return ret;
        }

        /// <summary>
        /// Reads and writes the same FirmwareFileDir setting as SelectFirmwareFile, so both dialogs
        /// open where the last file of either kind was picked.
        /// </summary>
        private static string SelectLicenseFile()
        {
            string ret = string.Empty;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = ApplicationResources.HwLicenseFilter;
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            ofd.InitialDirectory = Settings.Default.FirmwareFileDir;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ret = ofd.FileName;
                Settings.Default.FirmwareFileDir = Path.GetDirectoryName(ofd.FileName);
                Settings.Default.Save();
            }
            return ret;
        }

        #endregion


        #region Insert Element

        /// <summary>
        /// The Insert key on this node opens the same new-logger wizard as the menu item.
        /// </summary>
        public override void InsertKey(object sender, KeyEventArgs e)
        {
            CreateLogger();
        }

        #endregion

        #region Logger Handling

        /// <summary>
        /// Only adds a view node for a logger that already exists in the project. A null logger
        /// adds nothing and returns false.
        /// </summary>
        private bool AddNewLogger(DataLoggerCtrl logger)
        {
            if (logger == null)
                return false;

            nodes.Add(new VDataLogger(this, logger));
            return true;
        }

        /// <summary>
        /// Detaches every child tree node, resets its text to the element name, sorts nodes and
        /// re-attaches the tree nodes in that order. The tree then matches the list order. It exits
        /// early when the node has no children, which also skips the sort.
        /// </summary>
        private void SortLoggerNodes(bool suspendLayout)
        {
            if (TNode.Nodes.Count == 0)
                return;

            // CreateLogger passes true to avoid repainting during the re-attach. Refresh passes
            // false.
            if (suspendLayout)
                ownerWindow.SuspendLayout();

            foreach (var n in nodes)
            {
                TNode.Nodes.Remove(n.TNode);
                n.TNode.Text = n.Name;
            }

            nodes.Sort();

            foreach (var n in nodes)
            {
                TNode.Nodes.Add(n.TNode);
            }

            if (suspendLayout)
                ownerWindow.ResumeLayout();
        }

        /// <summary>
        /// Re-sorts after the base refresh, which also resets each child's caption to its Name.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            SortLoggerNodes(false);
        }

        #endregion

        #region DataLogger-Action-Handling

        /// <summary>
        /// Checks every logger's effective configuration before a group export. A logger with none
        /// is recorded as error 9300 with its name, while the others add their own CheckErrors
        /// results. The incidents go to the main window when it is a LeanMainForm. Any error shows
        /// a stop message and returns false. Otherwise the result depends on
        /// Control.ProjectSaveRequest, so a project with no loggers still goes through the save
        /// request.
        /// </summary>
        private bool ExportPreCheck()
        {
            NotificationCollection incidents = new NotificationCollection();
            foreach (DataLoggerCtrl logger in project.Loggers)
            {
                if (logger.EffectiveConfig == null)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9300, logger.Name, string.Empty));
                }
                else
                {
                    logger.EffectiveConfig.CheckErrors(incidents);
                }
            }
            Notification.eSeverity maxSeverity = incidents.GetMaxSeverity(Notification.eSeverity.Error);

            (ownerWindow.MainAppWindow as LeanMainForm)?.PublishIncidents(incidents);
            // The collection is disposed here, after the severity is read and the incidents are
            // published.
            incidents.Dispose();

            if (maxSeverity == Notification.eSeverity.Error)
            {
                MsgBox.Show(res.GetString("ErrInConfigDisk"), ApplicationResources.ApplicationName,
                   MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            return Control.ProjectSaveRequest(ownerWindow);
        }

        /// <summary>
        /// The tree node and view are removed and disposed only when the project accepts the
        /// deletion. The return value is the result of removing from nodes. Update always runs, so
        /// the count caption stays current either way.
        /// </summary>
        public bool DeleteLogger(VDataLogger vlogger)
        {
            bool ret = false;
            if (project.DeleteLogger(vlogger.Logger))
            {
                TNode.Nodes.Remove(vlogger.TNode);
                ret = nodes.Remove(vlogger);
                vlogger.Dispose();
            }
            Update();
            return ret;
        }

        public bool DuplicateLogger(VDataLogger vlogger)
        {
            return false;
        }

        /// <summary>
        /// The wizard is told whether the default transport config is SSL and starts with a count
        /// of 1, the last used logger type and a preset serial text. Cancelling disposes it and
        /// changes nothing, not even the remembered type.
        /// </summary>
        private void CreateLogger()
        {
            NewLoggerWz dlg = new NewLoggerWz(CurrentTConfig as TransportConfigSslCtrl != null)
            {
                Count = 1,
                LoggerType = Program.Settings.Selection.LoggerType,
                SerNo = "100-CAN2L"
            };

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                dlg.Dispose();
                return;
            }

            // A null result adds no nodes, but the chosen logger type is still stored and saved as
            // the next default.
            var loggers = project.CreateLoggers(dlg.SerNo, dlg.Count, dlg.LoggerType);
            if (loggers != null)
            {
                foreach (var logger in loggers)
                    AddNewLogger(logger);
                loggers = null;
            }

            Program.Settings.Selection.LoggerType = dlg.LoggerType;
            Program.Settings.Save();
            dlg.Dispose();

            // New nodes were appended at the end, so they are sorted into place before Update
            // refreshes the count.
            SortLoggerNodes(true);
            Update();
        }

        #endregion

        #region Dynamic Property Attributes

        /// <summary>
        /// Hides the default-conversion entry when the project has no default conversion. It is
        /// virtual so subclasses can change the rule.
        /// </summary>
        [PropertyAttributesProvider("ConversionAttribute")]
        public virtual void ConversionAttribute(PropertyAttributes pa)
        {
            pa.IsBrowsable = (CurrentConversion != null);
        }

        #endregion


        #region HOT PLUG & PLAY - processes device connection notifications from device manager

        /// <summary>
        /// Instance entry point that passes itself as the target node.
        /// </summary>
        internal void ProcessConnectedDevices(ConnectedDevicesChangedEventArgs e)
        {
            ProcessConnectedDevices(this, e);
        }

        /// <summary>
        /// Handles new USB devices, using This when given or else the loggers node found through
        /// e.Owner. It sets e.Handled, so a later call with the same event args returns at once.
        /// </summary>
        internal static void ProcessConnectedDevices(WDataLoggers This, ConnectedDevicesChangedEventArgs e)
        {
            if (e.Handled)
                return;
            // Only devices marked IsNew are handled, and the flag is cleared first. A device that
            // is skipped or declined below is therefore not offered again on the next
            // notification.
            foreach (var dev in e.DeviceList.Values)
                if (dev.IsNew)
                {
                    dev.IsNew = false;
                    eLoggerType loggerType;
                    System.Type storageType;
                    // A device whose type cannot be looked up only gets a warning naming its
                    // generic type and serial number, and gets no actions.
                    if (!DataLoggerCapabilities.LookupDataLoggerTyp(dev, out storageType, out loggerType))
                    {
                        TskDialog.MessageBox(ApplicationResources.ApplicationName,
                            Res.GetString("NhdDevUnknown"), 
                            string.Format(Res.GetString("NhdFormDescr"), 
                                Res.GetString(dev.Instrumentation.LogType == (int)eInstrumentation.LLX ? "NhdDevType0" : "NhdDevType1"), 
                                dev.SerialNo),
                            eTaskDialogButtons.Ok, eSysIcons.Warning
                            );
                        continue;
                    }
                    DSelectCommand<eUsbActions> dscs = new DSelectCommand<eUsbActions>();
                    DataLoggerCtrl logger = null;
                    // With no loggers node, no project is considered open, so the only
                    // project-level offer is to create a project. With a node, adding or updating
                    // is offered only for a compatible logger type: add when the serial is
                    // unknown, update when CompareLogger reports a difference.
                    if (This == null)
                        This = (e.Owner as LeanMainForm)?.SimpleProjectExplorer?.SummaryNode?.DataLoggersNode;
                    if (This != null)
                    {
                        if (This.project.IsCompatible(loggerType))
                        {
                            logger = This.project.GetLogger(dev.SerialNo);
                            if (logger == null)
                                dscs.AddCommand(eUsbActions.AddLogger, Res.GetString("NhdActAddLogger"));
                            else 
                                if (!logger.CompareLogger(dev, loggerType))
                                    dscs.AddCommand(eUsbActions.UpdateLogger, Res.GetString("NhdActUpdateLogger"));
                        }
                    } else
                        dscs.AddCommand(eUsbActions.CreateProject, Res.GetString("NhdActCreateProject"));

                    // The low-battery warning and the automatic clock set run before the action
                    // dialog, so they happen even when nothing is offered afterwards.
                    if (ProjectsCtrl.UsbDevGetLowBatt(dev.Port))
                        TskDialog.MessageBox(e.Owner, ApplicationResources.ApplicationName, Res.GetString("NhdLowBatt"),
                                             Res.GetString("NhdLowBattDesc"), eTaskDialogButtons.Ok, eSysIcons.Warning);
                    if (Program.Settings.UsbSett.AutoRtc)
                        ProjectsCtrl.UsbDevSetRtc(dev.Port);

                    // Setting the time is offered only when it is asked for and not already done
                    // automatically.
                    if (Program.Settings.UsbSett.AskSetRtc && !Program.Settings.UsbSett.AutoRtc)
                        dscs.AddCommand(eUsbActions.SetTime, Res.GetString("NhdActSetTime"));
                    if (Program.Settings.UsbSett.AskGetLic)
                        dscs.AddCommand(eUsbActions.CheckLicenses, Res.GetString("NhdActCheckLicenses"));
                    if (Program.Settings.UsbSett.AskSendLic)
                        dscs.AddCommand(eUsbActions.SendLicenses, Res.GetString("NhdActSendLicenses"));

                    // With no actions or no owner window, the device is skipped without a dialog.
                    if (dscs.Count <= 0 || e.Owner == null)
                        continue;
                    EnumDescriptionConverter cv = new EnumDescriptionConverter(typeof(eLoggerType));
                    string m = cv.GetEnumDescription(loggerType);
                    bool f3 = LoggerFamiliyAttribute.IsUniCan3(loggerType);
                    string msg = string.Format(Res.GetString("NhdFormDescr"), m, dev.SerialNo);
                    // The title type text prefers the UniCan3 family. Otherwise it uses the LLX
                    // instrumentation check, the same one used for unknown devices.
                    string tit = string.Format(Res.GetString("NhdTitle")
                                              ,Res.GetString(f3 ? "NhdDevType2" : dev.Instrumentation.LogType == (int)eInstrumentation.LLX ? "NhdDevType0" : "NhdDevType1")
                                              );
                    string opt = VDataLogger.GetOptionText(dev);
                    eUsbActions? mret= dscs.Show(e.Owner, ApplicationResources.ApplicationName, tit, msg, opt, string.Empty, string.Empty,
                                      true, eSysIcons.Information, eSysIcons.Information);
                    // A null result means the dialog was dismissed without a choice.
                    if (!mret.HasValue)
                        continue;
                    switch (mret.Value)
                    {
                        case eUsbActions.CreateProject:
                            var mw = e.Owner as LeanMainForm;
                            if (mw == null)
                                continue;
                            mw.NewProjectFromDevice(loggerType, dev);
                            continue;
                        case eUsbActions.AddLogger:
                            // AddLogger is offered only when This was found. The ?. still guards
                            // it, and a null ndc skips the device. The node is added before
                            // UpdateLogger copies the device data, and Update then refreshes the
                            // count.
                            DataLoggerCtrl ndc = This?.project.CreateLogger(dev.SerialNo, loggerType);
                            if (ndc == null)
                                continue;
                            This.AddNewLogger(ndc);
                            ndc.UpdateLogger(dev, loggerType);
                            This.Update();
                            continue;
                        case eUsbActions.UpdateLogger:
                            // logger is the project entry found earlier by serial number, which is
                            // the entry for which UpdateLogger was offered.
                            logger?.UpdateLogger(dev, loggerType);
                            if (This != null)
                                This.Update();
                            continue;
                        case eUsbActions.SetTime:
                            // Each device wizard is modal and works on the device's port. The
                            // using statement disposes it when it closes.
                            using (SetRtcWz x = new SetRtcWz(dev.Port))
                                x.ShowDialog();
                            continue;
                        case eUsbActions.CheckLicenses:
                            using (ShowLicWz x = new ShowLicWz(dev.Port))
                                x.ShowDialog();
                            continue;
                        case eUsbActions.SendLicenses:
                            using (SendLicenseWz x = new SendLicenseWz(dev.Port))
                                x.ShowDialog();
                            continue;
                        default:
                            continue;
                    }
                }
            // Reached after the loop has run through all devices, even when no device was new or
            // every one was skipped.
            e.Handled = true;
        }

        #endregion
    }
}
