/*
 * Runs a two-page wizard that formats a logger's memory card. The settings page fixes which card
 * and what size, and opening the result page performs the format and reports the outcome. The card
 * is addressed by a URI: built from the logger's port for a card in the logger, or taken from the
 * drive picker otherwise. FormatCard runs the format on a background thread behind a modal
 * progress dialog, which is fed through a static event of DataLoggerCtrl.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.View.Components;
using DE.Velmerix.UniConf.GuiBase.Wizard;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Formats the memory card of a logger, for that logger (encrypted with its password when it
    /// is protected): a card in a card reader, or the card inside the logger connected over USB.
    /// Page one shows what is formatted and asks for the card and the size, page two formats and
    /// shows the result.
    /// </summary>
    public class CfcFormatWz : WizardForm
    {
        private static readonly ResourceManager res = new ResourceManager(typeof(CfcFormatWz));

        /// <summary>
        /// The sizes offered, in MiB; 0 is the whole card. The logger takes the size as a 32-bit
        /// byte count, so 2 GiB is the largest.
        /// </summary>
        private static readonly long[] SizesMiB = { 0, 128, 256, 512, 1024, 2048 };

        private readonly DataLoggerCtrl logger;
        private readonly eCardLocation location;
        private readonly string port;
        private readonly SettingsPage settingsPage;
        private readonly ResultPage resultPage;

        /// <param name="logger">the logger the card is formatted for</param>
        /// <param name="location">where the card is</param>
        /// <param name="selectDrive">the user picks the card reader (the card in a logger needs no choice)</param>
        public CfcFormatWz(DataLoggerCtrl logger, eCardLocation location, bool selectDrive)
        {
            InitializeComponent();
            this.logger = logger;
            this.location = location;
            if (location == eCardLocation.DataLogger)
            {
                // Only the in-logger case has a port; for a card reader it stays null, and CardUri
                // and the info text read it only in the logger case.
                port = CompleteControl.DeviceInfoList[logger.SerialNum].Port;
            }
            // The pages are built after the fields are set, because the SettingsPage constructor
            // reads location, logger and port.
            settingsPage = new SettingsPage(this, selectDrive);
            resultPage = new ResultPage(this);
            Pages.Add("Settings", settingsPage);
            Pages.Add("Result", resultPage);
        }

        #region Implementation

        /// <summary>
        /// The card to format as URI; null while no card is selected.
        /// </summary>
        private string CardUri => location == eCardLocation.DataLogger
            ? "velmerix.uc2p:///" + int.Parse(port.Substring(3), CultureInfo.InvariantCulture)
            : settingsPage.SelectedCard;

        /// <summary>
        /// Formats the card on a worker thread while the progress is shown.
        /// </summary>
        /// <returns><see cref="Program.RC_FRM_OK"/> or an error code</returns>
        private int FormatCard()
        {
            // For a card in the logger, CardUri drops the first three characters of the port and
            // parses the rest as an integer, so a port "COM7" gives a URI ending in "/7"; a
            // remainder that is not a number makes int.Parse throw.
            string uri = CardUri;
            // The chosen entry is shifted left by 20 bits to turn MiB into bytes: 512 gives
            // 536870912 and 2048 gives 2147483648, while the whole-card entry stays 0.
            long size = settingsPage.SelectedSize;
            string pInfo = logger.PInfo();
            // Stays the error code unless the worker assigns the formatter's return value.
            int result = Program.RC_FRM_ERROR;
            Thread worker = new Thread(() => result = DataLoggerCtrl.FormatCard(uri, size, pInfo)) { IsBackground = true };
            using (DTimedProgress progress = new DTimedProgress { Finished = () => !worker.IsAlive })
            {
                // Subscribed before Start so that no progress report from the format is missed.
                DataLoggerCtrl.CardProgress += progress.UpdateProgress;
                worker.Start();
                // ShowDialog blocks until the dialog closes, and the Join that follows ensures
                // result has been written before it is read.
                progress.ShowDialog(this);
                // A cancel reaches the format with its next progress report.
                worker.Join();
                // CardProgress is static, so the handler is removed before the dialog is disposed;
                // otherwise later card operations would keep reporting to it.
                DataLoggerCtrl.CardProgress -= progress.UpdateProgress;
            }
            return result;
        }

        #endregion

        #region Pages

        /// <summary>
        /// What is formatted; the card reader (when the user picks it) and the size.
        /// </summary>
        private class SettingsPage : WizardBannerPage
        {
            private readonly CfcFormatWz wizard;

            public SettingsPage(CfcFormatWz wizard, bool selectDrive)
            {
                this.wizard = wizard;
                InitializeComponent();
                lbDrive.Visible = selectDrive;
                cfcSelectDrive.Visible = selectDrive;
                lbInfo.Text = wizard.location == eCardLocation.DataLogger
                    ? string.Format(res.GetString("InfoLogger"), wizard.logger.Name, wizard.port)
                    : string.Format(res.GetString("InfoReader"), wizard.logger.Name);
                foreach (long size in SizesMiB)
                {
                    // Items are added in the order of SizesMiB, so the selected index maps
                    // straight to a size; 0 shows the whole-card text.
                    cbSize.Items.Add(size == 0 ? res.GetString("SizeWhole") : string.Format(res.GetString("SizeMiB"), size));
                }
                // Preselecting the whole card means SelectedSize never indexes with -1.
                cbSize.SelectedIndex = 0;
            }

            public string SelectedCard => cfcSelectDrive.ContainerPath;

            /// <summary>
            /// The size to format to, in bytes; 0 for the whole card.
            /// </summary>
            public long SelectedSize => SizesMiB[cbSize.SelectedIndex] << 20;

            protected override void OnOpening(EventArgs e)
            {
                base.OnOpening(e);
                UpdateNext();
            }

            private void cfcSelectDrive_MediaChanged(object sender, EventArgs e)
            {
                UpdateNext();
            }

            private void UpdateNext()
            {
                // For the logger, CardUri is a concatenation and never null, so Next is always
                // enabled; for a reader, Next stays off until the picker has a container path.
                PageSettings.NextButtonSettings.Enabled = wizard.CardUri != null;
                OnUpdateWizardSettingsRequired(EventArgs.Empty);
            }

            #region Designer generated code

            private TableLayoutPanel table;
            private Label lbInfo;
            private Label lbDrive;
            private CfcSelectDriveEx cfcSelectDrive;
            private Label lbSize;
            private ComboBox cbSize;

            private void InitializeComponent()
            {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(CfcFormatWz));
                this.table = new TableLayoutPanel();
                this.lbInfo = new Label();
                this.lbDrive = new Label();
                this.cfcSelectDrive = new CfcSelectDriveEx();
                this.lbSize = new Label();
                this.cbSize = new ComboBox();
                this.Contents.SuspendLayout();
                this.table.SuspendLayout();
                this.SuspendLayout();
                // 
                // Contents
                // 
                this.Contents.Controls.Add(this.table);
                // 
                // table
                // 
                resources.ApplyResources(this.table, "table");
                this.table.ColumnCount = 2;
                this.table.RowCount = 4;
                this.table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
                this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                this.table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                this.table.Controls.Add(this.lbInfo, 0, 0);
                this.table.SetColumnSpan(this.lbInfo, 2);
                this.table.Controls.Add(this.lbDrive, 0, 1);
                this.table.Controls.Add(this.cfcSelectDrive, 1, 1);
                this.table.Controls.Add(this.lbSize, 0, 2);
                this.table.Controls.Add(this.cbSize, 1, 2);
                this.table.Name = "table";
                // 
                // lbInfo
                // 
                resources.ApplyResources(this.lbInfo, "lbInfo");
                this.lbInfo.Name = "lbInfo";
                // 
                // lbDrive
                // 
                resources.ApplyResources(this.lbDrive, "lbDrive");
                this.lbDrive.Name = "lbDrive";
                // 
                // cfcSelectDrive
                // 
                resources.ApplyResources(this.cfcSelectDrive, "cfcSelectDrive");
                this.cfcSelectDrive.Name = "cfcSelectDrive";
                this.cfcSelectDrive.MediaChanged += new EventHandler<EventArgs>(this.cfcSelectDrive_MediaChanged);
                // 
                // lbSize
                // 
                resources.ApplyResources(this.lbSize, "lbSize");
                this.lbSize.Name = "lbSize";
                // 
                // cbSize
                // 
                resources.ApplyResources(this.cbSize, "cbSize");
                this.cbSize.DropDownStyle = ComboBoxStyle.DropDownList;
                this.cbSize.Name = "cbSize";
                // 
                // SettingsPage
                // 
                resources.ApplyResources(this, "settingsPage");
                this.AutoScaleMode = AutoScaleMode.Font;
                this.Name = "SettingsPage";
                this.PageSettings.BackButtonSettings.Visible = false;
                this.PageSettings.NextButtonSettings.Text = eWizardButton.next;
                this.table.ResumeLayout(false);
                this.table.PerformLayout();
                this.Contents.ResumeLayout(false);
                this.ResumeLayout(false);
            }

            #endregion
        }

        /// <summary>
        /// Formats the card when it opens and shows the result.
        /// </summary>
        private class ResultPage : WizardBannerPage
        {
            private readonly CfcFormatWz wizard;

            public ResultPage(CfcFormatWz wizard)
            {
                this.wizard = wizard;
                InitializeComponent();
            }

            protected override void OnOpening(EventArgs e)
            {
                base.OnOpening(e);
                // The format runs synchronously here, so the text is set only after the progress
                // dialog has closed; any code other than RC_FRM_OK shows the error text.
                lbResult.Text = res.GetString(wizard.FormatCard() == Program.RC_FRM_OK ? "FormatOk" : "FormatError");
            }

            #region Designer generated code

            private Label lbResult;

            private void InitializeComponent()
            {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(CfcFormatWz));
                this.lbResult = new Label();
                this.Contents.SuspendLayout();
                this.SuspendLayout();
                // 
                // Contents
                // 
                this.Contents.Controls.Add(this.lbResult);
                // 
                // lbResult
                // 
                resources.ApplyResources(this.lbResult, "lbResult");
                this.lbResult.Name = "lbResult";
                // 
                // ResultPage
                // 
                resources.ApplyResources(this, "resultPage");
                this.AutoScaleMode = AutoScaleMode.Font;
                this.Name = "ResultPage";
                this.PageSettings.BackButtonSettings.Visible = false;
                this.PageSettings.CancelButtonSettings.Visible = false;
                this.Contents.ResumeLayout(false);
                this.ResumeLayout(false);
            }

            #endregion
        }

        #endregion

        #region Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CfcFormatWz));
            this.SuspendLayout();
            // 
            // CfcFormatWz
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CfcFormatWz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
