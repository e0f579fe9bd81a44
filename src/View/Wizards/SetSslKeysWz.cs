using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.GuiBase.Wizard;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard to write the data upload certificates and private key into a connected logger that
    /// reports no certificate store (capability 88): like <see cref="SetTlsKeysWz"/> for
    /// <see cref="eCertificateClass.DataUpload"/>, the slots by <see cref="Controller.Stp.KeyType"/>.
    /// A UniCAN 3 (uc3) is offered PEM and DER files, the other loggers DER files only.
    /// </summary>
    public class SetSslKeysWz : WizardForm
    {
        public SetSslKeysWz(string port, bool uc3)
        {
            InitializeComponent();
            page1 = new SetKeysPg1(port, eCertificateClass.DataUpload, null, uc3);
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
            // SetSslKeysWz
            // 
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetSslKeysWz));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetSslKeysWz";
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
