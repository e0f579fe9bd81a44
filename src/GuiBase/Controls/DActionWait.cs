/*
 * Shows a modal wait window with a marquee bar while other code works. Once the window is shown, a
 * timer polls Finished every 100 ms, and when it reports true it sets DialogResult to OK, which
 * closes the dialog. The Cancel button, also pressed by Escape, closes it with Cancel unless
 * PreventCancel hides that button and refuses the close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DE.Velmerix.UniConf.GuiBase.Properties;

namespace DE.Velmerix.UniConf.GuiBase.Controls
{
    /// <summary>
    /// Modal wait dialog: closes with OK as soon as <see cref="Finished"/> turns true, with Cancel
    /// when the user cancels (unless <see cref="PreventCancel"/>).
    /// </summary>
    public class DActionWait : Form
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly Button cancel;

        public Func<bool> Finished { get; set; }

        public bool PreventCancel { get; set; }

        public DActionWait()
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 90);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Bounds = new Rectangle(12, 16, 296, 20) });
            cancel = new Button { Text = GuiBaseResources.Button("Cancel"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(228, 52, 80, 26) };
            Controls.Add(cancel);
            CancelButton = cancel;
            timer.Tick += (s, e) =>
            {
                // A null Finished counts as done, so the window closes on the first tick.
                if (Finished == null || Finished())
                {
                    timer.Stop();
                    DialogResult = DialogResult.OK;
                }
            };
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // PreventCancel is read here, not in the constructor, so callers may set it after
            // construction but before ShowDialog.
            cancel.Visible = !PreventCancel;
            timer.Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // While PreventCancel is set, every close except the timer's OK is refused.
            e.Cancel = PreventCancel && DialogResult != DialogResult.OK;
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
