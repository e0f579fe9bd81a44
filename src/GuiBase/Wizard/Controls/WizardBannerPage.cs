using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.GuiBase.Wizard.Controls
{
    /// <summary>
    /// The texts a wizard button can carry (both spellings of next are in use).
    /// </summary>
    public enum eWizardButton
    {
        back,
        cancel,
        custom,
        help,
        next,
        None,
        OK,
        Yes,
        Refresh,
        Next
    }

    /// <summary>
    /// How one wizard button looks on a page.
    /// </summary>
    public class WizardButtonSettings
    {
        public WizardButtonSettings(eWizardButton text, bool visible)
        {
            Text = text;
            Visible = visible;
        }

        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; }
        public eWizardButton Text { get; set; }
    }

    /// <summary>
    /// The wizard buttons of a page.
    /// </summary>
    public class WizardPageSettings
    {
        public WizardButtonSettings BackButtonSettings { get; } = new WizardButtonSettings(eWizardButton.back, true);
        public WizardButtonSettings NextButtonSettings { get; } = new WizardButtonSettings(eWizardButton.next, true);
        public WizardButtonSettings CancelButtonSettings { get; } = new WizardButtonSettings(eWizardButton.cancel, true);
        public WizardButtonSettings CustomButtonSettings { get; } = new WizardButtonSettings(eWizardButton.custom, false);
        public WizardButtonSettings HelpButtonSettings { get; } = new WizardButtonSettings(eWizardButton.help, false);
    }

    /// <summary>
    /// Where the buttons lead from a page, by page key; empty means the page before or after in
    /// the wizard's order (Cancel: close the wizard).
    /// </summary>
    public class WizardNavigationSettings
    {
        public string CancelPageKey { get; set; } = string.Empty;
        public string CustomPageKey { get; set; } = string.Empty;
        public string HelpPageKey { get; set; } = string.Empty;
        public string NextPageKey { get; set; } = string.Empty;
        public string PreviousPageKey { get; set; } = string.Empty;
    }

    /// <summary>
    /// A wizard page: a banner with the page's text above the <see cref="Contents"/> panel.
    /// </summary>
    public class WizardBannerPage : UserControl
    {
        private readonly Label banner;

        public WizardBannerPage()
        {
            Contents = new Panel { Dock = DockStyle.Fill };
            banner = new Label { Dock = DockStyle.Top, Height = 48, BackColor = SystemColors.Window, Padding = new Padding(12, 0, 0, 0), TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Font, FontStyle.Bold) };
            Controls.Add(Contents);
            Controls.Add(banner);
        }

        /// <summary>
        /// The panel that holds the controls of the page.
        /// </summary>
        public Panel Contents { get; }

        [Browsable(true)]
        public override string Text
        {
            get { return banner.Text; }
            set { banner.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WizardPageSettings PageSettings { get; } = new WizardPageSettings();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WizardNavigationSettings NavigationSettings { get; } = new WizardNavigationSettings();

        /// <summary>
        /// Raised when the page changed its settings and the wizard must show them again.
        /// </summary>
        public event EventHandler UpdateWizardSettingsRequired;

        /// <summary>
        /// The wizard is about to show this page.
        /// </summary>
        protected virtual void OnOpening(EventArgs e)
        {
        }

        /// <summary>
        /// The wizard leaves this page or closes.
        /// </summary>
        protected virtual void OnClosing(EventArgs e)
        {
        }

        protected void OnUpdateWizardSettingsRequired(EventArgs e)
        {
            UpdateWizardSettingsRequired?.Invoke(this, e);
        }

        internal void Open() => OnOpening(EventArgs.Empty);

        internal void Close() => OnClosing(EventArgs.Empty);
    }
}
