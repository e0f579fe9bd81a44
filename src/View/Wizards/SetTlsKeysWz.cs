using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.GuiBase.Wizard;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard to write certificates and the private key of a certificate class into the
    /// certificate store of a connected logger: page one picks the files (PEM or DER), Next
    /// writes them and the last page shows the result.
    /// </summary>
    public class SetTlsKeysWz : WizardForm
    {
        public SetTlsKeysWz(DataLoggerCtrl logger, string port, eCertificateClass certClass)
        {
            InitializeComponent();
            page1 = new SetKeysPg1(port, certClass, logger.SerialNum, true);
            page2 = new DeviceResultPage(page1.WriteKeys);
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
            // SetTlsKeysWz
            // 
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetTlsKeysWz));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetTlsKeysWz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion

        #region Members

        private SetKeysPg1 page1;
        private DeviceResultPage page2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
