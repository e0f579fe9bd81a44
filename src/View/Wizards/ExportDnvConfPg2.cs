/*
 * Each time the page opens, it reads page one's choices, clears the earlier results and locks the
 * wizard buttons. It then starts a background thread that writes the file and, if asked, stops and
 * then starts the conversion. RemoteDNV reports progress and results through events. These arrive
 * off the UI thread and reach the controls through BeginInvoke. The worker sets stage so the
 * handlers can tell a stop from a start. Done unlocks Back and Next.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Conv;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Page two of ExportDnvConfWz: writes the file through ProjectCtrl.ExportDnvConfig and, when
    /// page one asks for it, stops and starts the conversion on the service through RemoteDNV,
    /// with its progress and results. Runs on a worker thread when the page opens.
    /// </summary>
    public class ExportDnvConfPg2 : WizardBannerPage
    {
        private readonly ComponentResourceManager res = new ComponentResourceManager(typeof(ExportDnvConfPg2));
        private readonly RemoteDNV dnv;
        private readonly ProjectCtrl project;
        /// <summary>
        /// Read when this page opens rather than at construction, so any changes made after going
        /// Back are used.
        /// </summary>
        private readonly ExportDnvConfPg1 page1;

        /// <summary>
        /// 0 while the conversion is stopped, 1 while it is started; each fills half of the bar.
        /// </summary>
        private int stage;

        internal ExportDnvConfPg2(RemoteDNV dnv, ProjectCtrl project, ExportDnvConfPg1 page1)
        {
            this.dnv = dnv;
            this.project = project;
            this.page1 = page1;
            InitializeComponent();
        }

        protected override void OnOpening(EventArgs e)
        {
            base.OnOpening(e);
            // Both values are read on the UI thread before the worker starts, because the worker
            // must not touch page one's controls.
            string fileName = page1.FileName;
            bool restart = page1.RestartService;
            lbFileResult.Text = string.Empty;
            lbServiceResult.Text = string.Empty;
            progressBar.Value = 0;
            // Without a restart, only the file result is shown.
            lbService.Visible = progressBar.Visible = restart;
            PageSettings.BackButtonSettings.Enabled = false;
            PageSettings.NextButtonSettings.Enabled = false;
            // Cancel is hidden because the worker cannot be stopped once started.
            PageSettings.CancelButtonSettings.Visible = false;
            OnUpdateWizardSettingsRequired(EventArgs.Empty);

            // Subscribed before the worker starts so that no early event is missed, and removed
            // again in OnClosing so reopening the page does not add the handlers twice.
            dnv.Progress += dnv_Progress;
            dnv.Finished += dnv_Finished;
            Thread worker = new Thread(delegate()
            {
                bool written = project.ExportDnvConfig(fileName);
                // Marshalled to the UI thread because labels may only be changed there.
                BeginInvoke(new Action(delegate()
                {
                    lbFileResult.Text = string.Format(res.GetString(written ? "FileOk" : "FileFailed"), fileName);
                }));
                // The service reads the configuration when the conversion starts, so a running
                // conversion is stopped first.
                if (written && restart)
                {
                    // Set before StopProcessing so that its progress maps into the first half of
                    // the bar.
                    stage = 0;
                    // Only NoService skips the start; any other stop result, including "nothing
                    // was running", still leads to a start.
                    if (dnv.StopProcessing() != RemoteDNV.NoService)
                    {
                        stage = 1;
                        dnv.StartProcessing();
                    }
                }
                // Queued after the file result, so the buttons unlock only after every step has
                // run.
                BeginInvoke(new Action(Done));
            })
            {
                // As a background thread, it does not keep the process alive. The copied cultures
                // make resource texts and formats match the UI.
                IsBackground = true,
                CurrentCulture = Thread.CurrentThread.CurrentCulture,
                CurrentUICulture = Thread.CurrentThread.CurrentUICulture
            };
            worker.Start();
        }

        protected override void OnClosing(EventArgs e)
        {
            dnv.Progress -= dnv_Progress;
            dnv.Finished -= dnv_Finished;
            base.OnClosing(e);
        }

        private void dnv_Progress(object sender, DnvProgressEventArgs e)
        {
            // The value is computed at event time, so it uses the stage then in effect; e.g.
            // Progress 60 gives 30 while stopping and 80 while starting.
            int value = stage * 50 + e.Progress / 2;
            BeginInvoke(new Action(delegate() { progressBar.Value = value; }));
        }

        private void dnv_Finished(object sender, DnvFinishedEventArgs e)
        {
            string text;
            // NoService is checked first, so it is reported the same way whether stop or start was
            // running.
            if (e.Result == RemoteDNV.NoService)
                text = res.GetString("NoService");
            else if (stage == 0)
                text = res.GetString(e.Result == RemoteDNV.Ok ? "StopOk" : "StopNone");
            else
                text = res.GetString(e.Result == RemoteDNV.Ok ? "StartOk" : "StartRefused");
            BeginInvoke(new Action(delegate()
            {
                // Results are appended on new lines, so a stop result followed by a start result
                // shows as two lines.
                lbServiceResult.Text += (lbServiceResult.Text.Length > 0 ? Environment.NewLine : string.Empty) + text;
            }));
        }

        /// <summary>
        /// Cancel stays hidden, so the page is left with Next or Back.
        /// </summary>
        private void Done()
        {
            PageSettings.BackButtonSettings.Enabled = true;
            PageSettings.NextButtonSettings.Enabled = true;
            OnUpdateWizardSettingsRequired(EventArgs.Empty);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// One column with four auto-sized rows: file result, service label, progress bar and
        /// service results.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportDnvConfPg2));
            this.tableLayout = new TableLayoutPanel();
            this.lbFileResult = new Label();
            this.lbService = new Label();
            this.progressBar = new ProgressBar();
            this.lbServiceResult = new Label();
            this.Contents.SuspendLayout();
            this.tableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // Contents
            // 
            this.Contents.Controls.Add(this.tableLayout);
            // 
            // tableLayout
            // 
            resources.ApplyResources(this.tableLayout, "tableLayout");
            this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.Controls.Add(this.lbFileResult, 0, 0);
            this.tableLayout.Controls.Add(this.lbService, 0, 1);
            this.tableLayout.Controls.Add(this.progressBar, 0, 2);
            this.tableLayout.Controls.Add(this.lbServiceResult, 0, 3);
            this.tableLayout.Dock = DockStyle.Fill;
            this.tableLayout.Name = "tableLayout";
            // 
            // lbFileResult
            // 
            resources.ApplyResources(this.lbFileResult, "lbFileResult");
            this.lbFileResult.AutoSize = true;
            this.lbFileResult.Name = "lbFileResult";
            // 
            // lbService
            // 
            resources.ApplyResources(this.lbService, "lbService");
            this.lbService.AutoSize = true;
            this.lbService.Name = "lbService";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Dock = DockStyle.Fill;
            this.progressBar.Name = "progressBar";
            // 
            // lbServiceResult
            // 
            resources.ApplyResources(this.lbServiceResult, "lbServiceResult");
            this.lbServiceResult.AutoSize = true;
            this.lbServiceResult.Name = "lbServiceResult";
            // 
            // ExportDnvConfPg2
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ExportDnvConfPg2";
            this.Contents.ResumeLayout(false);
            this.tableLayout.ResumeLayout(false);
            this.tableLayout.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayout;
        private Label lbFileResult;
        private Label lbService;
        private ProgressBar progressBar;
        private Label lbServiceResult;
    }
}
