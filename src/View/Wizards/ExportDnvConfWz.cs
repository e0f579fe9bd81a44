using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Conv;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.GuiBase.Wizard;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard to export the converter (DNV) configuration of a project's loggers to a file and,
    /// on request, to restart the conversion on the conversion service of the default conversion
    /// so that it works with the new configuration.
    /// </summary>
    public class ExportDnvConfWz : WizardForm
    {
        public ExportDnvConfWz(RemoteDNV dnv, ProjectCtrl project)
        {
            InitializeComponent();
            page1 = new ExportDnvConfPg1(project);
            page2 = new ExportDnvConfPg2(dnv, project, page1);
            Pages.Add("Page 1", page1);
            Pages.Add("Page 2", page2);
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
            this.SuspendLayout();
            // 
            // ExportDnvConfWz
            // 
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportDnvConfWz));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportDnvConfWz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion

        #region Members

        private ExportDnvConfPg1 page1;
        private ExportDnvConfPg2 page2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
