/*
 * Checks that a two-page WizardForm walks its pages in order. Each test Page appends its opening
 * and closing to one shared list, and the accept button is clicked twice. The list order and the
 * dialog result then show that each page closes before the next one opens, and that the last click
 * finishes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DE.Velmerix.UniConf.GuiBase.Wizard;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.GuiBase
{
    /// <summary>
    /// The wizard opens and closes its pages in order and finishes on the last page.
    /// </summary>
    public class WizardTests
    {
        private class Page : WizardBannerPage
        {
            /// <summary>
            /// Shared by all pages of a test, so one list records the order across pages.
            /// </summary>
            private readonly List<string> log;

            public Page(string name, List<string> log)
            {
                Name = name;
                this.log = log;
            }

            protected override void OnOpening(EventArgs e) => log.Add("open " + Name);
            protected override void OnClosing(EventArgs e) => log.Add("close " + Name);
        }

        [Fact]
        public void NextLeavesOnePageForTheOtherAndFinishesOnTheLast()
        {
            var log = new List<string>();
            using (var wizard = new WizardForm())
            {
                wizard.Pages.Add("Page 1", new Page("p1", log));
                wizard.Pages.Add("Page 2", new Page("p2", log));
                wizard.Show();
                Button next = (Button)wizard.AcceptButton;
                // In WinForms button text the ampersand marks the mnemonic letter.
                Assert.Equal("&Next >", next.Text);
                next.PerformClick();
                Assert.Equal("Finish", next.Text);
                next.PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                wizard.Close();
            }
            Assert.Equal(new[] { "open p1", "close p1", "open p2", "close p2" }, log);
        }
    }
}
