using System;
using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.GuiBase.Wizard;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// A wizard on the logger of a port: the page that prepares the job and, where there is a
    /// job, the page that runs it and shows the result. Title and size come from the resources of
    /// the derived wizard.
    /// </summary>
    public abstract class DeviceWz : WizardForm
    {
        protected DeviceWz(WizardBannerPage page1, Func<string> job)
        {
            SuspendLayout();
            ComponentResourceManager resources = new ComponentResourceManager(GetType());
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = GetType().Name;
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
            Pages.Add("Page 1", page1);
            if (job != null)
                Pages.Add("Page 2", new DeviceResultPage(job));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (WizardBannerPage page in Pages)
                    page.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
