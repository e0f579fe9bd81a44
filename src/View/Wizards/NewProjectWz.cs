using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Constants;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.Wizard;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard for a new project: name and file, project type, its loggers and, for a fleet-network
    /// project, the transfer settings of its transport configuration. The caller creates all of it
    /// after OK (ProjectsCtrl.CreateProject, ProjectCtrl.CreateLoggers,
    /// TransportConfigsCtrl.CreateTConfig).
    /// </summary>
    public class NewProjectWz : WizardForm
    {
        private readonly ProjectsCtrl projectsCtrl;

        /// <summary>
        /// The name the file name was last made of; while the file name is that name + ".PRJ",
        /// it follows the name.
        /// </summary>
        private string fileOfName;

        public NewProjectWz(ProjectsCtrl projectsCtrl)
        {
            this.projectsCtrl = projectsCtrl;
            InitializeComponent();

            fileOfName = projectsCtrl.GetNewProjectName();
            tbName.Text = fileOfName;
            tbFile.Text = fileOfName + ".PRJ";
            tbName.TextChanged += (s, e) => NameChanged();
            tbFile.TextChanged += (s, e) => CheckName();

            foreach (DataRow row in EnumDescriptionConverter.GetEnumAsDataTable(typeof(eProjectType)).Rows)
                cbPrjType.Items.Add(new Choice(row[0], (string)row[1]));
            cbPrjType.SelectedIndex = 0;
            cbPrjType.SelectedIndexChanged += (s, e) => ProjectTypeChanged();
            cbLogType.SelectedIndexChanged += (s, e) => ShowStartSN();
            tbStartSN.TextChanged += (s, e) => CheckLogger();
            tbStartSN.Validated += (s, e) => ShowStartSN();

            foreach (eTransFileSizes size in Enum.GetValues(typeof(eTransFileSizes)))
                cbFileSize.Items.Add(new Choice(size, string.Format(resources.GetString("FileSizeText"), 16 << (int)size)));
            cbFileSize.SelectedIndex = (int)eTransFileSizes.Fs256k;
            cbStartUp.CheckedChanged += (s, e) => TriggerChanged(cbStartUp, numStartDur, cbPeriod, numPeriodDur);
            cbPeriod.CheckedChanged += (s, e) => TriggerChanged(cbPeriod, numPeriodDur, cbStartUp, numStartDur);
            cbEnd.CheckedChanged += (s, e) => TriggerChanged(cbEnd, null, null, null);
            numStartDur.ValueChanged += (s, e) => DurationChanged(numStartDur, numPeriodDur);
            numPeriodDur.ValueChanged += (s, e) => DurationChanged(numPeriodDur, numStartDur);
            tbUri.TextChanged += (s, e) => CheckTransfer();

            Pages.Add("Page 1", pgName);
            Pages.Add("Page 2", pgLogger);
            ProjectTypeChanged();
            CheckName();
            TriggerChanged(cbStartUp, null, null, null);
            TriggerChanged(cbPeriod, null, null, null);
            TriggerChanged(cbEnd, null, null, null);
        }

        #region Values for the caller

        public string ProjectName => tbName.Text;

        public string ProjectFile => tbFile.Text;

        public eProjectType ProjectType => (eProjectType)((Choice)cbPrjType.SelectedItem).Value;

        public eLoggerType LoggerType => (eLoggerType)((Choice)cbLogType.SelectedItem).Value;

        /// <summary>
        /// The first serial number, in the form the project stores when it is valid.
        /// </summary>
        public string StartSN
        {
            get
            {
                string sn = tbStartSN.Text;
                NewLoggerWz.CheckSerNo(ref sn, LoggerType);
                return sn;
            }
        }

        public int Count => (int)numCount.Value;

        public bool LgTrStartUp => cbStartUp.Checked;

        /// <summary>
        /// Delay of the start-up transfer in s.
        /// </summary>
        public uint LgStartDel => (uint)numStartDel.Value;

        public uint LgStartDur => (uint)numStartDur.Value;

        public bool LgTrPeriod => cbPeriod.Checked;

        /// <summary>
        /// Period of the periodic transfer in s.
        /// </summary>
        public uint LgPeriodRst => (uint)numPeriod.Value;

        public uint LgPeriodDur => (uint)numPeriodDur.Value;

        public bool LgTrEnd => cbEnd.Checked;

        /// <summary>
        /// Delay of the transfer after the end of recording (K15 end) in s.
        /// </summary>
        public uint LgEndDel => (uint)numEndDel.Value;

        public uint LgEndDur => (uint)numEndDur.Value;

        public bool LgTrEndCont => cbEndCont.Checked;

        /// <summary>
        /// The FTP server the loggers upload to; null while the text is no FTP URI.
        /// </summary>
        public Uri LgServerUri => Uri.TryCreate(tbUri.Text, UriKind.Absolute, out Uri uri) && uri.Scheme == Uri.UriSchemeFtp ? uri : null;

        public eTransFileSizes LgFileSize => (eTransFileSizes)((Choice)cbFileSize.SelectedItem).Value;

        #endregion

        #region Page 1: name and file

        private void NameChanged()
        {
            if (tbFile.Text == fileOfName + ".PRJ")
                tbFile.Text = tbName.Text + ".PRJ";
            fileOfName = tbName.Text;
            CheckName();
        }

        private void CheckName()
        {
            string err = ProjectsCtrl.CheckProjectName(ProjectName, projectsCtrl, null)
                ?? ProjectsCtrl.CheckProjectFilename(ProjectFile, projectsCtrl, null);
            ShowError(pgName, lbNameError, err);
        }

        #endregion

        #region Page 2: project type and loggers

        /// <summary>
        /// Offers the logger types that fit the project type (DataLoggerCtrl.CheckProjectCompatibility)
        /// and the transfer page for a fleet-network project only.
        /// </summary>
        private void ProjectTypeChanged()
        {
            eProjectType prjType = ProjectType;
            eLoggerType? selected = cbLogType.SelectedItem == null ? Program.Settings.Selection.LoggerType : LoggerType;
            cbLogType.BeginUpdate();
            cbLogType.Items.Clear();
            foreach (DataRow row in EnumDescriptionConverter.GetEnumAsDataTable(typeof(eLoggerType)).Rows)
            {
                if (DataLoggerCtrl.CheckProjectCompatibility((eLoggerType)row[0], prjType) == null)
                {
                    Choice c = new Choice(row[0], (string)row[1]);
                    cbLogType.Items.Add(c);
                    if ((eLoggerType)c.Value == selected)
                        cbLogType.SelectedItem = c;
                }
            }
            if (cbLogType.SelectedItem == null)
                cbLogType.SelectedIndex = 0;
            cbLogType.EndUpdate();

            // The transfer page has no key: it is only in the list of pages or not.
            Pages.Remove(pgTransfer);
            if (prjType == eProjectType.FleetNetwork)
                Pages.Add(pgTransfer);
            ShowStartSN();
        }

        /// <summary>
        /// Shows the start serial number in its checked form, with the suffix of the logger type.
        /// </summary>
        private void ShowStartSN()
        {
            tbStartSN.Text = StartSN;
            CheckLogger();
        }

        private void CheckLogger()
        {
            string sn = tbStartSN.Text;
            ShowError(pgLogger, lbLoggerError, NewLoggerWz.CheckSerNo(ref sn, LoggerType));
        }

        #endregion

        #region Page 3: transfer

        /// <summary>
        /// A trigger enables its values. Start-up and periodic transfer share one duration in the
        /// transport configuration: switched on while the other one is on, a trigger takes the
        /// other's duration, as TransportConfigCtrl.TrStartUp / TrPeriod do.
        /// </summary>
        private void TriggerChanged(CheckBox trigger, NumericUpDown duration, CheckBox other, NumericUpDown otherDuration)
        {
            foreach (Control c in tblTransfer.Controls)
            {
                if (c != trigger && tblTransfer.GetRow(c) == tblTransfer.GetRow(trigger))
                    c.Enabled = trigger.Checked;
            }
            cbEndCont.Enabled = cbEnd.Checked;
            if (duration != null && trigger.Checked && other.Checked)
                duration.Value = otherDuration.Value;
        }

        /// <summary>
        /// Keeps the shared duration of start-up and periodic transfer the same while both are on
        /// (TransportConfigCtrl.DurationStartUp / DurationPeriod).
        /// </summary>
        private void DurationChanged(NumericUpDown duration, NumericUpDown otherDuration)
        {
            if (cbStartUp.Checked && cbPeriod.Checked)
                otherDuration.Value = duration.Value;
        }

        private void CheckTransfer()
        {
            ShowError(pgTransfer, lbTransferError, LgServerUri == null ? resources.GetString("ErrUri") : null);
        }

        #endregion

        /// <summary>
        /// Shows the error of a page; Next stays disabled while there is one.
        /// </summary>
        internal static void ShowError(Page page, Label label, string err)
        {
            label.Text = err ?? string.Empty;
            page.PageSettings.NextButtonSettings.Enabled = err == null;
            page.Changed();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            resources = new ComponentResourceManager(typeof(NewProjectWz));
            this.pgName = new Page();
            this.tblName = new TableLayoutPanel();
            this.lbName = new Label();
            this.tbName = new TextBox();
            this.lbFile = new Label();
            this.tbFile = new TextBox();
            this.lbNameError = new Label();
            this.pgLogger = new Page();
            this.tblLogger = new TableLayoutPanel();
            this.lbPrjType = new Label();
            this.cbPrjType = new ComboBox();
            this.lbLogType = new Label();
            this.cbLogType = new ComboBox();
            this.lbStartSN = new Label();
            this.tbStartSN = new TextBox();
            this.lbCount = new Label();
            this.numCount = new NumericUpDown();
            this.lbLoggerError = new Label();
            this.pgTransfer = new Page();
            this.tblTransfer = new TableLayoutPanel();
            this.cbStartUp = new CheckBox();
            this.lbStartDel = new Label();
            this.numStartDel = new NumericUpDown();
            this.lbStartDur = new Label();
            this.numStartDur = new NumericUpDown();
            this.cbPeriod = new CheckBox();
            this.lbPeriod = new Label();
            this.numPeriod = new NumericUpDown();
            this.lbPeriodDur = new Label();
            this.numPeriodDur = new NumericUpDown();
            this.cbEnd = new CheckBox();
            this.lbEndDel = new Label();
            this.numEndDel = new NumericUpDown();
            this.lbEndDur = new Label();
            this.numEndDur = new NumericUpDown();
            this.cbEndCont = new CheckBox();
            this.lbUri = new Label();
            this.tbUri = new TextBox();
            this.lbFileSize = new Label();
            this.cbFileSize = new ComboBox();
            this.lbTransferError = new Label();
            foreach (NumericUpDown n in new[] { numCount, numStartDel, numStartDur, numPeriod, numPeriodDur, numEndDel, numEndDur })
                ((ISupportInitialize)n).BeginInit();
            this.pgName.SuspendLayout();
            this.tblName.SuspendLayout();
            this.pgLogger.SuspendLayout();
            this.tblLogger.SuspendLayout();
            this.pgTransfer.SuspendLayout();
            this.tblTransfer.SuspendLayout();
            this.SuspendLayout();
            //
            // pgName
            //
            this.pgName.Contents.Controls.Add(this.tblName);
            resources.ApplyResources(this.pgName, "pgName");
            //
            // tblName
            //
            this.tblName.ColumnCount = 2;
            this.tblName.ColumnStyles.Add(new ColumnStyle());
            this.tblName.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblName.Controls.Add(this.lbName, 0, 0);
            this.tblName.Controls.Add(this.tbName, 1, 0);
            this.tblName.Controls.Add(this.lbFile, 0, 1);
            this.tblName.Controls.Add(this.tbFile, 1, 1);
            this.tblName.Controls.Add(this.lbNameError, 0, 2);
            this.tblName.SetColumnSpan(this.lbNameError, 2);
            this.tblName.Dock = DockStyle.Fill;
            this.tblName.Name = "tblName";
            resources.ApplyResources(this.tblName, "tblName");
            //
            // lbName
            //
            this.lbName.Anchor = AnchorStyles.Left;
            this.lbName.AutoSize = true;
            this.lbName.Name = "lbName";
            resources.ApplyResources(this.lbName, "lbName");
            //
            // tbName
            //
            // ProjectsCtrl.CheckProjectName allows 32 characters.
            this.tbName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.MaxLength = 32;
            this.tbName.Name = "tbName";
            resources.ApplyResources(this.tbName, "tbName");
            //
            // lbFile
            //
            this.lbFile.Anchor = AnchorStyles.Left;
            this.lbFile.AutoSize = true;
            this.lbFile.Name = "lbFile";
            resources.ApplyResources(this.lbFile, "lbFile");
            //
            // tbFile
            //
            this.tbFile.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tbFile.Name = "tbFile";
            resources.ApplyResources(this.tbFile, "tbFile");
            //
            // lbNameError
            //
            this.lbNameError.AutoSize = true;
            this.lbNameError.ForeColor = Color.Red;
            this.lbNameError.Name = "lbNameError";
            resources.ApplyResources(this.lbNameError, "lbNameError");
            //
            // pgLogger
            //
            this.pgLogger.Contents.Controls.Add(this.tblLogger);
            resources.ApplyResources(this.pgLogger, "pgLogger");
            //
            // tblLogger
            //
            this.tblLogger.ColumnCount = 2;
            this.tblLogger.ColumnStyles.Add(new ColumnStyle());
            this.tblLogger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblLogger.Controls.Add(this.lbPrjType, 0, 0);
            this.tblLogger.Controls.Add(this.cbPrjType, 1, 0);
            this.tblLogger.Controls.Add(this.lbLogType, 0, 1);
            this.tblLogger.Controls.Add(this.cbLogType, 1, 1);
            this.tblLogger.Controls.Add(this.lbStartSN, 0, 2);
            this.tblLogger.Controls.Add(this.tbStartSN, 1, 2);
            this.tblLogger.Controls.Add(this.lbCount, 0, 3);
            this.tblLogger.Controls.Add(this.numCount, 1, 3);
            this.tblLogger.Controls.Add(this.lbLoggerError, 0, 4);
            this.tblLogger.SetColumnSpan(this.lbLoggerError, 2);
            this.tblLogger.Dock = DockStyle.Fill;
            this.tblLogger.Name = "tblLogger";
            resources.ApplyResources(this.tblLogger, "tblLogger");
            //
            // lbPrjType
            //
            this.lbPrjType.Anchor = AnchorStyles.Left;
            this.lbPrjType.AutoSize = true;
            this.lbPrjType.Name = "lbPrjType";
            resources.ApplyResources(this.lbPrjType, "lbPrjType");
            //
            // cbPrjType
            //
            this.cbPrjType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPrjType.Name = "cbPrjType";
            resources.ApplyResources(this.cbPrjType, "cbPrjType");
            //
            // lbLogType
            //
            this.lbLogType.Anchor = AnchorStyles.Left;
            this.lbLogType.AutoSize = true;
            this.lbLogType.Name = "lbLogType";
            resources.ApplyResources(this.lbLogType, "lbLogType");
            //
            // cbLogType
            //
            this.cbLogType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLogType.Name = "cbLogType";
            resources.ApplyResources(this.cbLogType, "cbLogType");
            //
            // lbStartSN
            //
            this.lbStartSN.Anchor = AnchorStyles.Left;
            this.lbStartSN.AutoSize = true;
            this.lbStartSN.Name = "lbStartSN";
            resources.ApplyResources(this.lbStartSN, "lbStartSN");
            //
            // tbStartSN
            //
            this.tbStartSN.Name = "tbStartSN";
            this.tbStartSN.Text = "100-CAN2L";
            resources.ApplyResources(this.tbStartSN, "tbStartSN");
            //
            // lbCount
            //
            this.lbCount.Anchor = AnchorStyles.Left;
            this.lbCount.AutoSize = true;
            this.lbCount.Name = "lbCount";
            resources.ApplyResources(this.lbCount, "lbCount");
            //
            // numCount
            //
            // CreateLoggers numbers from 100 to 65530 at most.
            this.numCount.Minimum = 1;
            this.numCount.Maximum = 65431;
            this.numCount.Name = "numCount";
            resources.ApplyResources(this.numCount, "numCount");
            //
            // lbLoggerError
            //
            this.lbLoggerError.AutoSize = true;
            this.lbLoggerError.ForeColor = Color.Red;
            this.lbLoggerError.Name = "lbLoggerError";
            resources.ApplyResources(this.lbLoggerError, "lbLoggerError");
            //
            // pgTransfer
            //
            this.pgTransfer.Contents.Controls.Add(this.tblTransfer);
            resources.ApplyResources(this.pgTransfer, "pgTransfer");
            //
            // tblTransfer
            //
            this.tblTransfer.ColumnCount = 5;
            for (int i = 0; i < 5; i++)
                this.tblTransfer.ColumnStyles.Add(new ColumnStyle());
            this.tblTransfer.Controls.Add(this.cbStartUp, 0, 0);
            this.tblTransfer.Controls.Add(this.lbStartDel, 1, 0);
            this.tblTransfer.Controls.Add(this.numStartDel, 2, 0);
            this.tblTransfer.Controls.Add(this.lbStartDur, 3, 0);
            this.tblTransfer.Controls.Add(this.numStartDur, 4, 0);
            this.tblTransfer.Controls.Add(this.cbPeriod, 0, 1);
            this.tblTransfer.Controls.Add(this.lbPeriod, 1, 1);
            this.tblTransfer.Controls.Add(this.numPeriod, 2, 1);
            this.tblTransfer.Controls.Add(this.lbPeriodDur, 3, 1);
            this.tblTransfer.Controls.Add(this.numPeriodDur, 4, 1);
            this.tblTransfer.Controls.Add(this.cbEnd, 0, 2);
            this.tblTransfer.Controls.Add(this.lbEndDel, 1, 2);
            this.tblTransfer.Controls.Add(this.numEndDel, 2, 2);
            this.tblTransfer.Controls.Add(this.lbEndDur, 3, 2);
            this.tblTransfer.Controls.Add(this.numEndDur, 4, 2);
            this.tblTransfer.Controls.Add(this.cbEndCont, 1, 3);
            this.tblTransfer.SetColumnSpan(this.cbEndCont, 4);
            this.tblTransfer.Controls.Add(this.lbUri, 0, 4);
            this.tblTransfer.Controls.Add(this.tbUri, 1, 4);
            this.tblTransfer.SetColumnSpan(this.tbUri, 4);
            this.tblTransfer.Controls.Add(this.lbFileSize, 0, 5);
            this.tblTransfer.Controls.Add(this.cbFileSize, 1, 5);
            this.tblTransfer.SetColumnSpan(this.cbFileSize, 2);
            this.tblTransfer.Controls.Add(this.lbTransferError, 0, 6);
            this.tblTransfer.SetColumnSpan(this.lbTransferError, 5);
            this.tblTransfer.Dock = DockStyle.Fill;
            this.tblTransfer.Name = "tblTransfer";
            resources.ApplyResources(this.tblTransfer, "tblTransfer");
            //
            // Triggers, their labels and values; ranges as the TransportConfigCtrl setters
            // constrain them, values as a new fleet-network transport configuration starts.
            //
            foreach (CheckBox c in new[] { cbStartUp, cbPeriod, cbEnd, cbEndCont })
            {
                c.Anchor = AnchorStyles.Left;
                c.AutoSize = true;
            }
            foreach (Label l in new[] { lbStartDel, lbStartDur, lbPeriod, lbPeriodDur, lbEndDel, lbEndDur, lbUri, lbFileSize })
            {
                l.Anchor = AnchorStyles.Left;
                l.AutoSize = true;
            }
            this.cbStartUp.Name = "cbStartUp";
            resources.ApplyResources(this.cbStartUp, "cbStartUp");
            this.lbStartDel.Name = "lbStartDel";
            resources.ApplyResources(this.lbStartDel, "lbStartDel");
            this.numStartDel.Minimum = TC.StartUpTimeMin;
            this.numStartDel.Maximum = TC.StartUpTimeMax;
            this.numStartDel.Value = TC.StartUpTimeDef;
            this.numStartDel.Name = "numStartDel";
            resources.ApplyResources(this.numStartDel, "numStartDel");
            this.lbStartDur.Name = "lbStartDur";
            resources.ApplyResources(this.lbStartDur, "lbStartDur");
            this.numStartDur.Minimum = TC.DurationStartUpMin;
            this.numStartDur.Maximum = TC.DurationStartUpMax;
            this.numStartDur.Value = TC.DurationStartUpDef;
            this.numStartDur.Name = "numStartDur";
            resources.ApplyResources(this.numStartDur, "numStartDur");
            this.cbPeriod.Name = "cbPeriod";
            resources.ApplyResources(this.cbPeriod, "cbPeriod");
            this.lbPeriod.Name = "lbPeriod";
            resources.ApplyResources(this.lbPeriod, "lbPeriod");
            this.numPeriod.Minimum = TC.PeriodMin;
            this.numPeriod.Maximum = TC.PeriodMax;
            this.numPeriod.Value = TC.PeriodDef;
            this.numPeriod.Name = "numPeriod";
            resources.ApplyResources(this.numPeriod, "numPeriod");
            this.lbPeriodDur.Name = "lbPeriodDur";
            resources.ApplyResources(this.lbPeriodDur, "lbPeriodDur");
            this.numPeriodDur.Minimum = TC.DurationPeriodMin;
            this.numPeriodDur.Maximum = TC.DurationPeriodMax;
            this.numPeriodDur.Value = TC.DurationPeriodDef;
            this.numPeriodDur.Name = "numPeriodDur";
            resources.ApplyResources(this.numPeriodDur, "numPeriodDur");
            this.cbEnd.Checked = true;
            this.cbEnd.Name = "cbEnd";
            resources.ApplyResources(this.cbEnd, "cbEnd");
            this.lbEndDel.Name = "lbEndDel";
            resources.ApplyResources(this.lbEndDel, "lbEndDel");
            this.numEndDel.Minimum = TC.Klemme15EndMin;
            this.numEndDel.Maximum = TC.Klemme15EndMax;
            this.numEndDel.Value = TC.Klemme15EndDef;
            this.numEndDel.Name = "numEndDel";
            resources.ApplyResources(this.numEndDel, "numEndDel");
            this.lbEndDur.Name = "lbEndDur";
            resources.ApplyResources(this.lbEndDur, "lbEndDur");
            this.numEndDur.Minimum = TC.DurationEndMin;
            this.numEndDur.Maximum = TC.DurationEndMax;
            this.numEndDur.Value = TC.DurationEndDef;
            this.numEndDur.Name = "numEndDur";
            resources.ApplyResources(this.numEndDur, "numEndDur");
            this.cbEndCont.Checked = true;
            this.cbEndCont.Name = "cbEndCont";
            resources.ApplyResources(this.cbEndCont, "cbEndCont");
            this.lbUri.Name = "lbUri";
            resources.ApplyResources(this.lbUri, "lbUri");
            this.tbUri.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tbUri.Name = "tbUri";
            this.tbUri.Text = "ftp://User:Pass@127.0.0.1:21/LOGGER/";
            resources.ApplyResources(this.tbUri, "tbUri");
            this.lbFileSize.Name = "lbFileSize";
            resources.ApplyResources(this.lbFileSize, "lbFileSize");
            this.cbFileSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFileSize.Name = "cbFileSize";
            resources.ApplyResources(this.cbFileSize, "cbFileSize");
            this.lbTransferError.AutoSize = true;
            this.lbTransferError.ForeColor = Color.Red;
            this.lbTransferError.Name = "lbTransferError";
            resources.ApplyResources(this.lbTransferError, "lbTransferError");
            //
            // NewProjectWz
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewProjectWz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            foreach (NumericUpDown n in new[] { numCount, numStartDel, numStartDur, numPeriod, numPeriodDur, numEndDel, numEndDur })
                ((ISupportInitialize)n).EndInit();
            this.tblTransfer.ResumeLayout(false);
            this.tblTransfer.PerformLayout();
            this.pgTransfer.ResumeLayout(false);
            this.tblLogger.ResumeLayout(false);
            this.tblLogger.PerformLayout();
            this.pgLogger.ResumeLayout(false);
            this.tblName.ResumeLayout(false);
            this.tblName.PerformLayout();
            this.pgName.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Members

        /// <summary>
        /// A page; <see cref="Changed"/> lets the wizard show its button settings again (also
        /// the page of <see cref="NewLoggerWz"/>).
        /// </summary>
        internal class Page : WizardBannerPage
        {
            public void Changed() => OnUpdateWizardSettingsRequired(EventArgs.Empty);
        }

        /// <summary>
        /// An enum value with its text, as a combo box item.
        /// </summary>
        internal class Choice
        {
            public Choice(object value, string text)
            {
                Value = value;
                Text = text;
            }

            public object Value { get; }
            public string Text { get; }
            public override string ToString() => Text;
        }

        private ComponentResourceManager resources;
        private Page pgName;
        private TableLayoutPanel tblName;
        private Label lbName;
        private TextBox tbName;
        private Label lbFile;
        private TextBox tbFile;
        private Label lbNameError;
        private Page pgLogger;
        private TableLayoutPanel tblLogger;
        private Label lbPrjType;
        private ComboBox cbPrjType;
        private Label lbLogType;
        private ComboBox cbLogType;
        private Label lbStartSN;
        private TextBox tbStartSN;
        private Label lbCount;
        private NumericUpDown numCount;
        private Label lbLoggerError;
        private Page pgTransfer;
        private TableLayoutPanel tblTransfer;
        private CheckBox cbStartUp;
        private Label lbStartDel;
        private NumericUpDown numStartDel;
        private Label lbStartDur;
        private NumericUpDown numStartDur;
        private CheckBox cbPeriod;
        private Label lbPeriod;
        private NumericUpDown numPeriod;
        private Label lbPeriodDur;
        private NumericUpDown numPeriodDur;
        private CheckBox cbEnd;
        private Label lbEndDel;
        private NumericUpDown numEndDel;
        private Label lbEndDur;
        private NumericUpDown numEndDur;
        private CheckBox cbEndCont;
        private Label lbUri;
        private TextBox tbUri;
        private Label lbFileSize;
        private ComboBox cbFileSize;
        private Label lbTransferError;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
