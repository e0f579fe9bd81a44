using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// The last page of a wizard that works on a logger: when it opens it runs the job of the page
    /// before, which returns the text of its result (lines separated by '\n'), and shows the result;
    /// Finish closes the wizard.
    /// </summary>
    public class DeviceResultPage : GuiBase.Wizard.Controls.WizardBannerPage
    {
        private readonly Func<string> job;

        public DeviceResultPage(Func<string> job)
        {
            InitializeComponent();
            this.job = job;
        }

        protected override void OnOpening(EventArgs e)
        {
            base.OnOpening(e);
            Cursor = Cursors.WaitCursor;
            tbResult.Lines = job().Split('\n');
            Cursor = Cursors.Default;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceResultPage));
            this.tbResult = new TextBox();
            this.Contents.SuspendLayout();
            this.SuspendLayout();
            // 
            // Contents
            // 
            this.Contents.Controls.Add(this.tbResult);
            resources.ApplyResources(this.Contents, "Contents");
            // 
            // tbResult
            // 
            this.tbResult.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbResult, "tbResult");
            this.tbResult.Multiline = true;
            this.tbResult.Name = "tbResult";
            this.tbResult.ReadOnly = true;
            this.tbResult.TabStop = false;
            // 
            // DeviceResultPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "DeviceResultPage";
            this.PageSettings.BackButtonSettings.Enabled = false;
            this.PageSettings.CancelButtonSettings.Visible = false;
            this.Contents.ResumeLayout(false);
            this.Contents.PerformLayout();
            this.ResumeLayout(false);
        }

        private TextBox tbResult;

        #endregion
    }
}
