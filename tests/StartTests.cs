/*
 * Checks that LeanMainForm builds the parts of its main window and keeps the property grid on the
 * selected tree node. Also checks that ProgramSettings survive a save and a load into a config
 * folder redirected through XDG_CONFIG_HOME.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests
{
    /// <summary>
    /// J01: the main window and the program settings.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void MainWindowHoldsExplorerPropertyGridIncidentListAndExit()
        {
            using (var form = new LeanMainForm())
            {
                // Collected once before Show; the later queries for the tree and the grid run over
                // this list.
                var all = Descendants(form).ToList();
                Assert.Equal("SolviTo", form.Text);
                Assert.Contains(all, c => c is Gui.View.SimpleProjectExplorer);
                Assert.Contains(all, c => c is PropertyGrid);
                Assert.Contains(all, c => c is ListView);
                var file = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
                Assert.Contains(file.DropDownItems.Cast<ToolStripItem>(), i => i.Text == "E&xit");
                form.Show();
                TreeView tree = all.OfType<TreeView>().Single();
                Assert.Equal(2, tree.Nodes.Count);
                // After Show the grid holds the object of the second node until another node is
                // selected.
                Assert.Same(tree.Nodes[1].Tag, all.OfType<PropertyGrid>().Single().SelectedObject);
                tree.SelectedNode = tree.Nodes[0];
                Assert.Same(tree.Nodes[0].Tag, all.OfType<PropertyGrid>().Single().SelectedObject);
            }
        }

        [Fact]
        public void ProgramSettingsSurviveSaveAndLoad()
        {
            string oldHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A fresh folder that does not exist yet, so the first Load starts with no saved file.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            try
            {
                Assert.True(ProgramSettings.Load().Wizards.Show);
                var settings = new ProgramSettings { Expert = true };
                settings.UsbSett.ComTimeout = 3500;
                // 2 to the 56th lies above 32 bits, so the round trip checks that the full 64-bit
                // value is kept.
                settings.Selection.IgnoreArt = 1ul << 56;
                settings.Save();

                ProgramSettings loaded = ProgramSettings.Load();
                Assert.True(loaded.Expert);
                Assert.Equal(3500u, loaded.UsbSett.ComTimeout);
                Assert.Equal(1ul << 56, loaded.Selection.IgnoreArt);
                Assert.StartsWith(dir, ProgramSettings.FileName);
            }
            finally
            {
                // Restored even when an assertion fails, since the variable is process-wide and
                // the tests run one after another.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldHome);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            // Depth-first: each child comes before its own descendants, then the next sibling
            // follows.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control sub in Descendants(child)) yield return sub;
            }
        }
    }
}
