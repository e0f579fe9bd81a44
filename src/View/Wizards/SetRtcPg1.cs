/*
 * Shows the logger's clock beside the computer's and sets the logger's clock to the computer's
 * time. While the page is open, a one-second timer refreshes both clocks. The timer starts in
 * OnOpening and stops in OnClosing. A device change redraws the clocks at once. SetClock asks the
 * projects controller to set the clock through the port, then queries the device again before it
 * reads the clock back for the result text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// First page of <see cref="SetRtcWz"/>: the logger's clock beside the computer's, both
    /// running; <see cref="SetClock"/> sets the logger's clock to the computer's time.
    /// </summary>
    public class SetRtcPg1 : DevicePortPage
    {
        /// <summary>
        /// One static manager, shared by all pages, supplies the RtcFailed and RtcSet result
        /// strings.
        /// </summary>
        private static readonly ComponentResourceManager res = new ComponentResourceManager(typeof(SetRtcPg1));

        public SetRtcPg1(string port)
            : base(port)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the logger's clock to the computer's time through
        /// <see cref="ProjectsCtrl.UsbDevSetRtc"/>; returns the text of the result.
        /// </summary>
        internal string SetClock()
        {
            // On failure the RtcFailed text is returned and the device is not queried again.
            if (ProjectsCtrl.UsbDevSetRtc(Port) == false)
                return res.GetString("RtcFailed");

            // The clock was set through another connection; read it anew.
            QueryDevice();
            Device.GetRtc(out DateTime time);
            // RtcSet is a format string whose {0} takes the clock value read back.
            return string.Format(res.GetString("RtcSet"), time);
        }

        protected override void OnOpening(EventArgs e)
        {
            base.OnOpening(e);
            // Each tick, every 1000 ms, calls ShowClocks.
            clockTimer.Start();
        }

        protected override void OnClosing(EventArgs e)
        {
            // The ticks are stopped before the base class handles the closing.
            clockTimer.Stop();
            base.OnClosing(e);
        }

        protected override void OnDeviceChanged(EventArgs e)
        {
            base.OnDeviceChanged(e);
            ShowClocks();
        }

        private void clockTimer_Tick(object sender, EventArgs e)
        {
            ShowClocks();
        }

        private void ShowClocks()
        {
            // When the logger reports no clock, "--" is shown.
            tbLoggerClock.Text = Device.GetRtc(out DateTime time) ? time.ToString() : @"--";
            tbPcClock.Text = DateTime.Now.ToString();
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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetRtcPg1));
            this.tlpClocks = new TableLayoutPanel();
            this.lbLoggerClock = new Label();
            this.tbLoggerClock = new TextBox();
            this.lbPcClock = new Label();
            this.tbPcClock = new TextBox();
            this.lbHint = new Label();
            this.clockTimer = new Timer(this.components);
            this.Body.SuspendLayout();
            this.tlpClocks.SuspendLayout();
            this.SuspendLayout();
            // 
            // Body
            // 
            this.Body.Controls.Add(this.tlpClocks);
            // 
            // tlpClocks
            // 
            resources.ApplyResources(this.tlpClocks, "tlpClocks");
            this.tlpClocks.ColumnCount = 2;
            this.tlpClocks.ColumnStyles.Add(new ColumnStyle());
            this.tlpClocks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpClocks.RowCount = 3;
            this.tlpClocks.RowStyles.Add(new RowStyle());
            this.tlpClocks.RowStyles.Add(new RowStyle());
            this.tlpClocks.RowStyles.Add(new RowStyle());
            this.tlpClocks.Controls.Add(this.lbLoggerClock, 0, 0);
            this.tlpClocks.Controls.Add(this.tbLoggerClock, 1, 0);
            this.tlpClocks.Controls.Add(this.lbPcClock, 0, 1);
            this.tlpClocks.Controls.Add(this.tbPcClock, 1, 1);
            this.tlpClocks.Controls.Add(this.lbHint, 0, 2);
            this.tlpClocks.SetColumnSpan(this.lbHint, 2);
            this.tlpClocks.Name = "tlpClocks";
            // 
            // lbLoggerClock
            // 
            resources.ApplyResources(this.lbLoggerClock, "lbLoggerClock");
            this.lbLoggerClock.Name = "lbLoggerClock";
            // 
            // tbLoggerClock
            // 
            this.tbLoggerClock.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbLoggerClock, "tbLoggerClock");
            this.tbLoggerClock.Name = "tbLoggerClock";
            this.tbLoggerClock.ReadOnly = true;
            this.tbLoggerClock.TabStop = false;
            // 
            // lbPcClock
            // 
            resources.ApplyResources(this.lbPcClock, "lbPcClock");
            this.lbPcClock.Name = "lbPcClock";
            // 
            // tbPcClock
            // 
            this.tbPcClock.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbPcClock, "tbPcClock");
            this.tbPcClock.Name = "tbPcClock";
            this.tbPcClock.ReadOnly = true;
            this.tbPcClock.TabStop = false;
            // 
            // lbHint
            // 
            resources.ApplyResources(this.lbHint, "lbHint");
            this.lbHint.Name = "lbHint";
            // 
            // clockTimer
            // 
            this.clockTimer.Interval = 1000;
            this.clockTimer.Tick += new EventHandler(this.clockTimer_Tick);
            // 
            // SetRtcPg1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "SetRtcPg1";
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            this.tlpClocks.ResumeLayout(false);
            this.tlpClocks.PerformLayout();
            this.ResumeLayout(false);
        }

        private IContainer components = null;
        private TableLayoutPanel tlpClocks;
        private Label lbLoggerClock;
        private TextBox tbLoggerClock;
        private Label lbPcClock;
        private TextBox tbPcClock;
        private Label lbHint;
        private Timer clockTimer;

        #endregion
    }
}
