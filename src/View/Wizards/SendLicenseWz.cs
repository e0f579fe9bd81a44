using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.GuiBase.Wizard;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard to send a licence file to a connected logger: page one picks the file and shows what
    /// it licenses, Next sends it and the last page shows whether the logger accepted it.
    /// </summary>
    public class SendLicenseWz : WizardForm
    {
        public SendLicenseWz(string port)
        {
            InitializeComponent();
            page1 = new SendLicensePg1(port);
            page2 = new DeviceResultPage(page1.SendLicense);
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
            // SendLicenseWz
            // 
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SendLicenseWz));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendLicenseWz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion

        #region Members

        private SendLicensePg1 page1;
        private DeviceResultPage page2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
