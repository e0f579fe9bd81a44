using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.GuiBase.Wizard;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard that shows what the certificate store of a connected logger holds for a certificate
    /// class: the certificates' subject, issuer and validity and whether a private key is stored.
    /// </summary>
    public class CheckTlsKeysWz : WizardForm
    {
        public CheckTlsKeysWz(DataLoggerCtrl logger, string port, eCertificateClass certClass)
        {
            InitializeComponent();
            page1 = new CheckTlsKeysPg1(port, certClass, logger.SerialNum);
            Pages.Add("Page 1", page1);
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                page1.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CheckTlsKeysWz
            // 
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CheckTlsKeysWz));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckTlsKeysWz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion

        #region Members

        private CheckTlsKeysPg1 page1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
