using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.GuiBase.Wizard;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard to set the clock of a connected logger to the computer's time: page one shows both
    /// clocks, Next sets the logger's clock and the last page shows the result.
    /// </summary>
    public class SetRtcWz : WizardForm
    {
        public SetRtcWz(string port)
        {
            InitializeComponent();
            page1 = new SetRtcPg1(port);
            page2 = new DeviceResultPage(page1.SetClock);
            Pages.Add("Page 1", page1);
            Pages.Add("Page 2", page2);
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                page1.Dispose();
                page2.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SetRtcWz
            // 
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetRtcWz));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetRtcWz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion

        #region Members

        private SetRtcPg1 page1;
        private DeviceResultPage page2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
