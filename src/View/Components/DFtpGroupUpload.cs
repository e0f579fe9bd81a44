/*
 * Uploads one kind of file to every logger of a project, one after the other, on a background
 * thread. The constructor takes a snapshot of the project's loggers whose array indices match the
 * rows of the list. RunUploads walks that array, passes each status text to the UI thread through
 * SetStatus and collects one result per logger; the worker then posts the results to
 * UploadsFinished, which allows closing again and reports how many failed. The running flag keeps
 * the form from closing while the worker still writes into the list.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    /// <summary>
    /// Sends one kind of file to the upload server of every logger of a project: the recording
    /// configuration (kind 0), the transport configuration (1), a firmware file (2) or a licence
    /// file (3). Start runs the transfer for one logger after the other on a worker thread; the
    /// list shows per logger whether it runs, is done or failed.
    /// </summary>
    public class DFtpGroupUpload : Form
    {
        /// <summary>
        /// Texts of this dialog: the kind captions, chosen by "Kind" plus the kind number, the
        /// status texts and the result messages.
        /// </summary>
        private static readonly ComponentResourceManager Res = new ComponentResourceManager(typeof(DFtpGroupUpload));

        private readonly DataLoggerCtrl[] loggers;
        private readonly int kind;
        private readonly bool direct;
        private readonly bool prepareFtp;
        private readonly string file;
        /// <summary>
        /// Set in btStart_Click and cleared in UploadsFinished; both run on the UI thread, the
        /// latter through BeginInvoke.
        /// </summary>
        private bool running;

        /// <param name="direct">True: the loggers apply the file at once (immediate folder); false:
        /// at their next start (delayed folder).</param>
        /// <param name="prepareFtp">Create the logger's folders on the server before writing.</param>
        /// <param name="file">The firmware or licence file (kinds 2 and 3).</param>
        public DFtpGroupUpload(ProjectCtrl project, int kind, bool direct, bool prepareFtp, string file)
        {
            this.kind = kind;
            this.direct = direct;
            this.prepareFtp = prepareFtp;
            this.file = file;
            // A snapshot: later changes to the project's loggers do not reach this dialog, and
            // index i here is row i of lvLoggers.
            loggers = project.Loggers.ToArray();
            InitializeComponent();

            // The kind caption is a format text whose placeholder takes the file name; for kinds 0
            // and 1 the file may be null, Path.GetFileName then returns null and string.Format
            // inserts nothing.
            lbWhat.Text = string.Format(Res.GetString("Kind" + kind), Path.GetFileName(file))
                + Environment.NewLine + Res.GetString(direct ? "Immediate" : "Delayed");
            foreach (DataLoggerCtrl logger in loggers)
            {
                // The status column starts empty; SetStatus fills SubItems[1] later.
                lvLoggers.Items.Add(new ListViewItem(new[] { logger.Name, string.Empty }));
            }
        }

        /// <summary>
        /// Runs the transfer once for each logger of the list, in order, and shows each one's state
        /// in the list; returns per logger, in list order, whether its transfer succeeded.
        /// </summary>
        internal bool[] RunUploads()
        {
            // Every slot starts false and is overwritten by its logger's result.
            bool[] ok = new bool[loggers.Length];
            for (int i = 0; i < loggers.Length; i++)
            {
                SetStatus(i, Res.GetString("StRunning"));
                try
                {
                    ok[i] = Upload(loggers[i]);
                }
                catch
                {
                    // An exception must not end the worker thread and with it the program.
                    ok[i] = false;
                }
                SetStatus(i, Res.GetString(ok[i] ? "StDone" : "StFailed"));
            }
            return ok;
        }

        private bool Upload(DataLoggerCtrl logger)
        {
            // Any kind other than 0, 1 or 2 goes to the licence upload, so 3 and, for example, 5
            // both send a licence file.
            switch (kind)
            {
                case 0:
                    return logger.UploadMeasureConfiguration(direct, prepareFtp);
                case 1:
                    return logger.UploadTransportConfiguration(direct, prepareFtp);
                case 2:
                    return logger.UploadFirmwareFile(direct, file, prepareFtp);
                default:
                    return logger.UploadLicenseFile(direct, file, prepareFtp);
            }
        }

        private void SetStatus(int index, string text)
        {
            // Called from the worker, this hands over to the UI thread and calls itself there;
            // Invoke blocks the worker until the text is written, so the states appear in order.
            if (InvokeRequired)
            {
                Invoke(new Action<int, string>(SetStatus), index, text);
                return;
            }
            lvLoggers.Items[index].SubItems[1].Text = text;
        }

        private void btStart_Click(object sender, EventArgs e)
        {
            // Set before the worker starts so that closing is blocked from the first moment;
            // disabling Start keeps a second worker from starting.
            running = true;
            btStart.Enabled = false;
            btClose.Enabled = false;
            Thread worker = new Thread(delegate()
            {
                bool[] ok = RunUploads();
                // BeginInvoke posts the results to the UI thread without waiting, and the worker
                // then ends.
                BeginInvoke(new Action<bool[]>(UploadsFinished), ok);
            })
            {
                // A background thread does not keep the process alive; the copied cultures make
                // Res texts looked up on the worker come out in the same language as the UI.
                IsBackground = true,
                CurrentCulture = Thread.CurrentThread.CurrentCulture,
                CurrentUICulture = Thread.CurrentThread.CurrentUICulture
            };
            worker.Start();
        }

        private void UploadsFinished(bool[] ok)
        {
            running = false;
            btClose.Enabled = true;
            // Counts the false results; with 5 loggers of which 2 failed, the error message gets 2
            // and 5.
            int failed = ok.Count(r => !r);
            if (failed == 0)
            {
                TskDialog.MessageBox(this, ApplicationResources.ApplicationName,
                    string.Format(Res.GetString("ResAllDone"), ok.Length), "",
                    eTaskDialogButtons.OK, eSysIcons.Information);
            }
            else
            {
                TskDialog.MessageBox(this, ApplicationResources.ApplicationName,
                    string.Format(Res.GetString("ResFailed"), failed, ok.Length), "",
                    eTaskDialogButtons.OK, eSysIcons.Error);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The worker still writes into the list.
            e.Cancel = running;
            base.OnFormClosing(e);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DFtpGroupUpload));
            this.tableLayout = new TableLayoutPanel();
            this.lbWhat = new Label();
            this.lvLoggers = new ListView();
            this.chLogger = new ColumnHeader();
            this.chStatus = new ColumnHeader();
            this.buttonPanel = new FlowLayoutPanel();
            this.btClose = new Button();
            this.btStart = new Button();
            this.tableLayout.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            resources.ApplyResources(this.tableLayout, "tableLayout");
            this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.Controls.Add(this.lbWhat, 0, 0);
            this.tableLayout.Controls.Add(this.lvLoggers, 0, 1);
            this.tableLayout.Controls.Add(this.buttonPanel, 0, 2);
            this.tableLayout.Dock = DockStyle.Fill;
            this.tableLayout.Name = "tableLayout";
            // 
            // lbWhat
            // 
            resources.ApplyResources(this.lbWhat, "lbWhat");
            this.lbWhat.AutoSize = true;
            this.lbWhat.Name = "lbWhat";
            // 
            // lvLoggers
            // 
            resources.ApplyResources(this.lvLoggers, "lvLoggers");
            this.lvLoggers.Columns.AddRange(new ColumnHeader[] { this.chLogger, this.chStatus });
            this.lvLoggers.Dock = DockStyle.Fill;
            this.lvLoggers.FullRowSelect = true;
            this.lvLoggers.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvLoggers.MultiSelect = false;
            this.lvLoggers.Name = "lvLoggers";
            this.lvLoggers.UseCompatibleStateImageBehavior = false;
            this.lvLoggers.View = System.Windows.Forms.View.Details;
            // 
            // chLogger
            // 
            resources.ApplyResources(this.chLogger, "chLogger");
            // 
            // chStatus
            // 
            resources.ApplyResources(this.chStatus, "chStatus");
            // 
            // buttonPanel
            // 
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.AutoSize = true;
            this.buttonPanel.Controls.Add(this.btClose);
            this.buttonPanel.Controls.Add(this.btStart);
            this.buttonPanel.Dock = DockStyle.Fill;
            this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btClose
            // 
            resources.ApplyResources(this.btClose, "btClose");
            this.btClose.DialogResult = DialogResult.Cancel;
            this.btClose.Name = "btClose";
            this.btClose.UseVisualStyleBackColor = true;
            // 
            // btStart
            // 
            resources.ApplyResources(this.btStart, "btStart");
            this.btStart.Name = "btStart";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new EventHandler(this.btStart_Click);
            // 
            // DFtpGroupUpload
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btStart;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.Controls.Add(this.tableLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DFtpGroupUpload";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.tableLayout.ResumeLayout(false);
            this.tableLayout.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayout;
        private Label lbWhat;
        private ListView lvLoggers;
        private ColumnHeader chLogger;
        private ColumnHeader chStatus;
        private FlowLayoutPanel buttonPanel;
        private Button btClose;
        private Button btStart;
    }
}
