using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.GuiBase.Wizard;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard that shows the licences of the logger on a port.
    /// </summary>
    public class ShowLicWz : WizardForm
    {
        public ShowLicWz(string port)
        {
            InitializeComponent();
            Pages.Add("Page 1", new ShowLicPg1(port));
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ShowLicWz));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowLicWz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
