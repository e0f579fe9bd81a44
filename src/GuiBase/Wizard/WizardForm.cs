/*
 * Hosts WizardBannerPage controls one at a time above a right-to-left button bar. A page's
 * NavigationSettings may name target pages by key; without a key, Next and Back fall back to list
 * order and the history stack, Cancel sets DialogResult.Cancel, and Custom and Help do nothing.
 * Every page change goes through Show, which closes and unhooks the old page, hooks and opens the
 * new one, then refreshes the buttons from the new page's PageSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DE.Velmerix.UniConf.GuiBase.Properties;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

namespace DE.Velmerix.UniConf.GuiBase.Wizard
{
    /// <summary>
    /// A wizard: its pages one after the other, with Back, Next (Finish on the last page), Cancel
    /// and the optional Custom and Help buttons, as each page's settings say.
    /// </summary>
    public class WizardForm : Form
    {
        private readonly Panel pageArea = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel buttonBar = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
        private readonly Button btBack = new Button(), btNext = new Button(), btCancel = new Button(), btCustom = new Button(), btHelp = new Button();
        /// <summary>
        /// Pages left by a forward move, newest on top; Back pops only when the page has no
        /// PreviousPageKey, and a backward move never pushes.
        /// </summary>
        private readonly Stack<WizardBannerPage> history = new Stack<WizardBannerPage>();
        private WizardBannerPage current;

        public WizardForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 440);
            // The bar flows right to left, so Cancel sits at the right edge, followed by Next,
            // Back, Custom and Help.
            foreach (Button b in new[] { btCancel, btNext, btBack, btCustom, btHelp })
            {
                b.AutoSize = true;
                b.MinimumSize = new Size(80, 0);
                buttonBar.Controls.Add(b);
            }
            btBack.Click += (s, e) => Show(PageOrNull(current.NavigationSettings.PreviousPageKey) ?? (history.Count > 0 ? history.Pop() : null), false);
            btNext.Click += (s, e) => Next();
            btCancel.Click += (s, e) => GoTo(current.NavigationSettings.CancelPageKey, DialogResult.Cancel);
            btCustom.Click += (s, e) => GoTo(current.NavigationSettings.CustomPageKey, DialogResult.None);
            btHelp.Click += (s, e) => GoTo(current.NavigationSettings.HelpPageKey, DialogResult.None);
            Controls.Add(pageArea);
            Controls.Add(buttonBar);
        }

        /// <summary>
        /// The pages by key, in the order they were added.
        /// </summary>
        public WizardPages Pages { get; } = new WizardPages();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Pages.Count > 0)
                Show(Pages[0], false);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Gives the visible page its closing hook however the wizard closes.
            current?.Close();
            current = null;
            base.OnFormClosed(e);
        }

        private WizardBannerPage PageOrNull(string key)
        {
            return string.IsNullOrEmpty(key) ? null : Pages[key];
        }

        private WizardBannerPage NextPage()
        {
            // Without a NextPageKey the next page follows current in list order; with three pages
            // and current at index 2 there is none, so the result is null, Next reads Finish and a
            // click sets DialogResult.OK.
            int i = Pages.IndexOf(current);
            return PageOrNull(current.NavigationSettings.NextPageKey) ?? (i + 1 < Pages.Count ? Pages[i + 1] : null);
        }

        private void Next()
        {
            WizardBannerPage next = NextPage();
            if (next == null)
                DialogResult = DialogResult.OK;
            else
                Show(next, true);
        }

        /// <summary>
        /// A key shows that page as a forward move; otherwise a result other than None closes the
        /// modal form with it, and None leaves everything as is.
        /// </summary>
        private void GoTo(string key, DialogResult result)
        {
            WizardBannerPage page = PageOrNull(key);
            if (page != null)
                Show(page, true);
            else if (result != DialogResult.None)
                DialogResult = result;
        }

        private void Show(WizardBannerPage page, bool forward)
        {
            if (page == null)
                return;
            if (current != null)
            {
                // The old page is closed and unhooked before removal, so its events no longer
                // refresh the buttons for a page that is gone.
                current.Close();
                current.UpdateWizardSettingsRequired -= Page_UpdateWizardSettingsRequired;
                pageArea.Controls.Remove(current);
                if (forward)
                    history.Push(current);
            }
            current = page;
            page.Dock = DockStyle.Fill;
            page.UpdateWizardSettingsRequired += Page_UpdateWizardSettingsRequired;
            pageArea.Controls.Add(page);
            // Open runs once the page is docked and added, and UpdateButtons comes last because it
            // reads current.
            page.Open();
            UpdateButtons();
        }

        private void Page_UpdateWizardSettingsRequired(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            WizardPageSettings s = current.PageSettings;
            bool last = NextPage() == null;
            Apply(btBack, s.BackButtonSettings, null);
            Apply(btNext, s.NextButtonSettings, last ? "Finish" : null);
            Apply(btCancel, s.CancelButtonSettings, null);
            Apply(btCustom, s.CustomButtonSettings, null);
            Apply(btHelp, s.HelpButtonSettings, null);
            // Back stays enabled only if the page allows it and there is a target: a history entry
            // or a PreviousPageKey.
            btBack.Enabled &= history.Count > 0 || !string.IsNullOrEmpty(current.NavigationSettings.PreviousPageKey);
            AcceptButton = btNext.Enabled ? btNext : null;
        }

        private static void Apply(Button button, WizardButtonSettings settings, string finishKey)
        {
            // Finish replaces the label only on a button whose setting is either spelling of next;
            // other buttons pass their enum name, such as "cancel", to GuiBaseResources.Button.
            bool next = settings.Text == eWizardButton.next || settings.Text == eWizardButton.Next;
            button.Text = GuiBaseResources.Button(finishKey != null && next ? finishKey : settings.Text.ToString());
            button.Visible = settings.Visible;
            button.Enabled = settings.Enabled;
        }

        /// <summary>
        /// Pages with their keys, in order.
        /// </summary>
        public class WizardPages : List<WizardBannerPage>
        {
            private readonly Dictionary<string, WizardBannerPage> byKey = new Dictionary<string, WizardBannerPage>();

            public void Add(string key, WizardBannerPage page)
            {
                // The key is added first, so a duplicate key throws before the page joins the
                // list; pages added without a key cannot be found by key.
                byKey.Add(key, page);
                Add(page);
            }

            public WizardBannerPage this[string key] => byKey[key];
        }
    }
}
