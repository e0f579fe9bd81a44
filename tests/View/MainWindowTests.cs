using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.Gui.View;
using DE.Velmerix.UniConf.Gui.View.Conf;
using DE.Velmerix.UniConf.Gui.View.Conv;
using DE.Velmerix.UniConf.Gui.View.Proj;
using DE.Velmerix.UniConf.Gui.View.Transport;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.View
{
    /// <summary>
    /// The main window and the project tree it joins: new project, open and save, project and
    /// logger properties, logger nodes (J02–J08, J15).
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// There is one shared instance, and each test opens its own summary in it.
        /// </summary>
        private static CompleteControl Control => CompleteControl.GetInstance();

        /// <summary>
        /// A summary with one project of the loggers' serials (UniCAN 2), opened in a main window.
        /// </summary>
        private static LeanMainForm Window(eLoggerType type, params string[] serials)
        {
            ProjectSummary summary = new ProjectSummary();
            ProjectCtrl project = Control.OpenSummary(summary).Projects.CreateProject("Fleet", "Fleet.PRJ");
            foreach (string serial in serials)
                project.CreateLogger(serial, type);
            // The window builds its tree from the summary already open, so the project and its
            // loggers are created first.
            return new LeanMainForm();
        }

        private static WDataLoggers Loggers(LeanMainForm form) => form.SimpleProjectExplorer.SummaryNode.DataLoggersNode;

        /// <summary>
        /// The project node is the first child of the first root node, and its Tag holds the view
        /// element.
        /// </summary>
        private static VProject ProjectNode(LeanMainForm form) => (VProject)form.SimpleProjectExplorer.SummaryNode.TNode.TreeView.Nodes[0].Nodes[0].Tag;

        private static PropertyDescriptorCollection GridRows(object element) =>
            TypeDescriptor.GetConverter(element).GetProperties(null, element, null);

        [Fact]
        public void FileNewProjectCreatesTheProjectAndItsNodes()
        {
            // This closes any summary left open by an earlier test, so New starts with none open.
            Control.OpenSummary(null);
            // The setting is shared, so it is restored in finally.
            Program.Settings.Wizards.Show = false;
            try
            {
                using (var form = new LeanMainForm())
                {
                    var file = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
                    file.DropDownItems["miNewProject"].PerformClick();

                    Assert.True(Control.IsOpenProject);
                    ProjectSummaryNode summary = form.SimpleProjectExplorer.SummaryNode;
                    Assert.Same(Control.Summary.Projects.Projects.Single(), summary.Project);
                    // These are the nodes under the summary node, in their order.
                    Assert.Collection(summary.Nodes,
                        n => Assert.IsType<WDataLoggers>(n),
                        n => Assert.IsType<VConfigurations>(n),
                        n => Assert.IsType<VTransportConfigs>(n),
                        n => Assert.IsType<VConversions>(n));
                }
            }
            finally
            {
                Program.Settings.Wizards.Show = true;
            }
        }

        [Fact]
        public void SavedSummaryOpensWithItsProjectLoggersAndConfigurations()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".vpsz");
            try
            {
                using (var form = Window(eLoggerType.Art1130101, "100-CAN2L", "101-CAN2L"))
                {
                    ProjectCtrl project = Control.Summary.Projects.Projects.Single();
                    project.CurrentConfig = Control.Summary.Configs.CreateConfig("Config", eLoggerType.Art1130101);
                    project.TConfigs.CreateTConfig("Upload", eProjectType.FleetNetwork);
                    ProjectNode(form).Description = "North fleet";
                    Assert.True(Control.Modified);
                    Assert.True(Control.SaveSummary(file));
                    // Saving clears the modified flag.
                    Assert.False(Control.Modified);
                }
                byte[] head = File.ReadAllBytes(file).Take(2).ToArray();
                // 0x1f 0x8b opens every gzip stream, so the saved summary is compressed.
                Assert.Equal(new byte[] { 0x1f, 0x8b }, head);

                Assert.NotNull(Control.LoadSummary(file));
                // A fresh window is built from the summary just loaded.
                using (var form = new LeanMainForm())
                {
                    ProjectCtrl project = Control.Summary.Projects.Projects.Single();
                    Assert.Equal(new[] { "100-CAN2L", "101-CAN2L" }, project.Loggers.Select(l => l.SerialNum));
                    Assert.Equal("Config", project.CurrentConfig.Name);
                    Assert.Equal("Upload", project.TConfigs.TransportConfigs.Single().Name);
                    Assert.Equal(2, Loggers(form).Nodes.Count);
                    Assert.Equal("North fleet", ProjectNode(form).Description);
                    Assert.Equal(file, Control.SummaryFile);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ProjectNameIsCheckedAndApiLevelRowsFollowTheTransportFamily()
        {
            using (var form = Window(eLoggerType.Art1351501, "100-CAN2L"))
            {
                VProject vp = ProjectNode(form);
                vp.Name = "a/b";
                // A name with '/' is refused, and the node keeps "Fleet".
                Assert.Equal("Fleet", vp.TNode.Text);
                vp.Name = "Renamed";
                Assert.Equal("Renamed", vp.TNode.Text);

                WDataLoggers loggers = Loggers(form);
                Assert.NotNull(GridRows(loggers).Find("ApiLevel", false));
                Assert.Null(GridRows(loggers).Find("ApiLevelSsl", false));
                // Setting a FleetNetwork transport configuration as the default swaps the ApiLevel
                // row for ApiLevelSsl.
                Control.Summary.Projects.Projects.Single().TConfigs.CreateTConfig("Ssl", eProjectType.FleetNetwork).SetAsDefault();
                Assert.Null(GridRows(loggers).Find("ApiLevel", false));
                Assert.NotNull(GridRows(loggers).Find("ApiLevelSsl", false));
            }
        }

        [Fact]
        public void LoggerNodesAreSortedBySerial()
        {
            using (var form = Window(eLoggerType.Art1130101, "300-CAN2L", "100-CAN2L", "200-CAN2L"))
            {
                WDataLoggers loggers = Loggers(form);
                // The loggers were created out of order, and Refresh sorts the nodes.
                loggers.Refresh();
                Assert.Equal(new[] { "100-CAN2L", "200-CAN2L", "300-CAN2L" },
                    loggers.TNode.Nodes.Cast<TreeNode>().Select(n => n.Text.Split(' ')[0]));
            }
        }

        [Fact]
        public void LoggerSerialIsValidatedAndReKeyedAndLicencesShowWithoutInstrumentation()
        {
            using (var form = Window(eLoggerType.Art1130101, "100-CAN2L", "200-CAN2L"))
            {
                VDataLogger node = (VDataLogger)Loggers(form).Nodes[0];
                PropertyDescriptor serial = GridRows(node).Find("SerNo", false);
                // A serial that another logger holds is refused.
                serial.SetValue(node, "200-CAN2L");
                Assert.Equal("100-CAN2L", node.SerNo);
                // A bare number is completed with the type's suffix, and the dictionary is
                // re-keyed under it.
                serial.SetValue(node, "150");
                Assert.Equal("150-CAN2L", node.SerNo);
                Assert.True(Control.LoggersDict.ContainsKey("150-CAN2L"));
                Assert.StartsWith("150-CAN2L", node.TNode.Text);

                ((IDataLogger)node.Logger.Model).Instrumentation = null;
                Assert.Null(GridRows(node.Licenses).Find("HasDataUpload", false));
            }
        }

        [Fact]
        public void DeletedLoggerLeavesTreeAndProject()
        {
            using (var form = Window(eLoggerType.Art1130101, "100-CAN2L", "200-CAN2L"))
            {
                WDataLoggers loggers = Loggers(form);
                VDataLogger node = (VDataLogger)loggers.Nodes[0];
                Assert.True(loggers.DeleteLogger(node));
                Assert.DoesNotContain(node.TNode, loggers.TNode.Nodes.Cast<TreeNode>());
                Assert.Equal(new[] { "200-CAN2L" }, Control.LoggersDict.Keys);
            }
        }

        [Fact]
        public void LoggerWithOwnConfigurationIsMarkedUntilAllUseTheDefault()
        {
            using (var form = Window(eLoggerType.Art1130101, "100-CAN2L"))
            {
                DataLoggerCtrl logger = Control.LoggersDict["100-CAN2L"];
                VDataLogger node = (VDataLogger)Loggers(form).Nodes[0];
                logger.CurrentConfig = Control.Summary.Configs.CreateConfig("Own", eLoggerType.Art1130101);
                // " *" marks a logger that has its own configuration.
                Assert.EndsWith(" *", node.TNode.Text);
                Control.Summary.Projects.Projects.Single().SetLoggersToDefaultMCfg();
                // Setting the loggers to the default clears their own configuration and removes
                // the mark.
                Assert.Null(logger.CurrentConfig);
                Assert.False(node.TNode.Text.EndsWith(" *"));
            }
        }

        [Fact]
        public void ProjectCheckIncidentsReachTheIncidentList()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".vps");
            try
            {
                using (var form = Window(eLoggerType.Art1130101, "100-CAN2L"))
                {
                    TransportConfigCtrl upload = Control.Summary.Projects.Projects.Single().TConfigs.CreateTConfig("Upload", eProjectType.FleetNetwork);
                    // A transport configuration with all three triggers off yields the error with
                    // code 9510, which names it.
                    upload.TrStartUp = upload.TrPeriod = upload.TrEnd = false;
                    // The summary is saved under a file name first, and miSave then runs the
                    // project check that fills the incident list.
                    Assert.True(Control.SaveSummary(file));
                    var menu = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
                    menu.DropDownItems["miSave"].PerformClick();

                    // The incident list is the ListView in the second panel of the window's only
                    // SplitContainer.
                    ListView list = form.Controls.OfType<SplitContainer>().Single().Panel2.Controls.OfType<ListView>().Single();
                    // The columns are severity, code and text, in that order.
                    ListViewItem transport = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "9510");
                    Assert.Equal("Error", transport.SubItems[0].Text);
                    Assert.Contains("Upload", transport.SubItems[2].Text);
                    Assert.Contains("100-CAN2L", list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "9300").SubItems[2].Text);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
