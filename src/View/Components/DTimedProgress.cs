/*
 * Modal dialog that runs an action on a background thread while showing what an ITimedProgress
 * reports. The static ShowDialog subscribes UpdateProgress, starts the worker and shows the form.
 * A 100 ms timer polls Finished, which turns true once the worker has ended, and then closes the
 * dialog with OK. Reports may come from any thread; BeginInvoke moves them into ShowProgress on
 * the UI thread, and the cancel flag goes back to the action through the same report.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DE.Velmerix.UniConf.Gui.Controller.Components;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    /// <summary>
    /// Modal progress of a long action that runs on another thread: caption, progress bar and
    /// the time gone (and left). Closes with OK as soon as <see cref="Finished"/> turns true; Cancel
    /// closes it with Cancel and asks the action to stop at its next progress report.
    /// </summary>
    public class DTimedProgress : Form
    {
        private static readonly ResourceManager res = new ResourceManager(typeof(DTimedProgress));

        /// <summary>
        /// Set by the Cancel button; handed to the action with each progress report.
        /// </summary>
        private volatile bool cancelled;

        public DTimedProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Polled while the dialog is shown; true closes it with OK.
        /// </summary>
        public Func<bool> Finished { get; set; }

        /// <summary>
        /// Shows a progress report. May be called from any thread.
        /// </summary>
        public void UpdateProgress(object sender, TimedProgressEventArgs e)
        {
            // OR-ed in so that a cancel already set by another handler is never cleared.
            e.Cancel |= cancelled;
            // Before the handle exists or after disposal the report is dropped, but the cancel
            // flag above still goes back.
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(new Action<TimedProgressEventArgs>(ShowProgress), e);
            }
        }

        /// <summary>
        /// Shows the dialog while <paramref name="work"/> runs on a worker thread, with the progress
        /// that <paramref name="progress"/> reports; returns when the work has finished.
        /// </summary>
        /// <param name="caption">the caption to report with; null keeps the one of progress</param>
        public static void ShowDialog(IWin32Window owner, string caption, ITimedProgress progress, Action work)
        {
            using (DTimedProgress dlg = new DTimedProgress())
            {
                Thread worker = new Thread(() => work()) { IsBackground = true };
                dlg.Finished = () => !worker.IsAlive;
                progress.TimedProgress += dlg.UpdateProgress;
                progress.InitProgress();
                if (caption != null)
                {
                    progress.Caption = caption;
                }
                worker.Start();
                // Blocks until the timer sees that the worker has ended or the user presses
                // Cancel.
                dlg.ShowDialog(owner);
                // After Cancel the work goes on until it sees the request.
                worker.Join();
                // Detached only after Join, so the worker cannot report once the dialog leaves the
                // using block.
                progress.TimedProgress -= dlg.UpdateProgress;
            }
        }

        #region Implementation

        private void ShowProgress(TimedProgressEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            if (!string.IsNullOrEmpty(e.Caption))
            {
                lbCaption.Text = e.Caption;
            }
            // The designer starts the bar in Marquee; the first report switches it to a real bar.
            pbProgress.Style = ProgressBarStyle.Continuous;
            // At least 1, so a MaxProgress of 0 still gives a valid range. Value is clamped into
            // 0..Maximum, e.g. 12 of 10 shows 10.
            pbProgress.Maximum = Math.Max(e.MaxProgress, 1);
            pbProgress.Value = Math.Max(0, Math.Min(e.CurrentProgress, pbProgress.Maximum));
            // DateTime.MinValue means no start time and is shown as 00:00:00.
            TimeSpan gone = e.Start == DateTime.MinValue ? TimeSpan.Zero : DateTime.Now - e.Start;
            // None hides both labels, Time2 shows both, and any other value shows only the time
            // gone.
            lbTimeGone.Visible = e.Labels != TimedProgressEventArgs.TimeLabels.None;
            lbTimeGone.Text = string.Format(res.GetString("TimeGone"), FormatTime(gone));
            lbTimeLeft.Visible = e.Labels == TimedProgressEventArgs.TimeLabels.Time2;
            // Only with at least one step done and no step past the maximum. E.g. 30 s gone at
            // step 3 of 10 gives 10 s per step times 7 steps, shown as 00:01:10; the tick division
            // rounds down.
            if (e.CurrentProgress > 0 && e.MaxProgress >= e.CurrentProgress)
            {
                // The rest takes as long per step as the steps so far.
                TimeSpan left = TimeSpan.FromTicks(gone.Ticks / e.CurrentProgress * (e.MaxProgress - e.CurrentProgress));
                lbTimeLeft.Text = string.Format(res.GetString("TimeLeft"), FormatTime(left));
            }
            else
            {
                lbTimeLeft.Text = string.Format(res.GetString("TimeLeft"), "--:--:--");
            }
        }

        private static string FormatTime(TimeSpan time)
        {
            // hh is only the hours part, so days are not shown: 25 hours reads 01:00:00.
            return time.ToString(@"hh\:mm\:ss");
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Without a Finished check the dialog closes at the first tick; setting DialogResult
            // ends the modal loop.
            if (Finished == null || Finished())
            {
                timer.Stop();
                DialogResult = DialogResult.OK;
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult already closes the dialog; this handler only records the
            // request.
            cancelled = true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Polling starts only once the dialog is visible.
            timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            timer.Stop();
            base.OnFormClosed(e);
        }

        #endregion

        #region Designer generated code

        private IContainer components;
        private TableLayoutPanel table;
        private Label lbCaption;
        private ProgressBar pbProgress;
        private Label lbTimeGone;
        private Label lbTimeLeft;
        private Button btCancel;
        private System.Windows.Forms.Timer timer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DTimedProgress));
            this.table = new TableLayoutPanel();
            this.lbCaption = new Label();
            this.pbProgress = new ProgressBar();
            this.lbTimeGone = new Label();
            this.lbTimeLeft = new Label();
            this.btCancel = new Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.table.SuspendLayout();
            this.SuspendLayout();
            // 
            // table
            // 
            resources.ApplyResources(this.table, "table");
            this.table.ColumnCount = 2;
            this.table.RowCount = 4;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.table.Controls.Add(this.lbCaption, 0, 0);
            this.table.SetColumnSpan(this.lbCaption, 2);
            this.table.Controls.Add(this.pbProgress, 0, 1);
            this.table.SetColumnSpan(this.pbProgress, 2);
            this.table.Controls.Add(this.lbTimeGone, 0, 2);
            this.table.Controls.Add(this.btCancel, 1, 2);
            this.table.SetRowSpan(this.btCancel, 2);
            this.table.Controls.Add(this.lbTimeLeft, 0, 3);
            this.table.Name = "table";
            // 
            // lbCaption
            // 
            resources.ApplyResources(this.lbCaption, "lbCaption");
            this.lbCaption.Name = "lbCaption";
            // 
            // pbProgress
            // 
            resources.ApplyResources(this.pbProgress, "pbProgress");
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Style = ProgressBarStyle.Marquee;
            // 
            // lbTimeGone
            // 
            resources.ApplyResources(this.lbTimeGone, "lbTimeGone");
            this.lbTimeGone.Name = "lbTimeGone";
            // 
            // lbTimeLeft
            // 
            resources.ApplyResources(this.lbTimeLeft, "lbTimeLeft");
            this.lbTimeLeft.Name = "lbTimeLeft";
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // timer
            // 
            this.timer.Interval = 100;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // DTimedProgress
            // 
            this.CancelButton = this.btCancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.table);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DTimedProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
