/*
 * Tests the configurations and conversions nodes of SimpleProjectExplorer on a fresh summary with
 * one project of two loggers. Menu items are found by their resource text and clicked, and node
 * properties are set the way the property grid would set them. Offered reads what a property's
 * combo would list by calling ComboboxDataEditor.GetTable with a minimal type-descriptor context.
 * The assertions then compare the tree, the model and the offered values.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Conv;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.View;
using DE.Velmerix.UniConf.Gui.View.Attributes;
using DE.Velmerix.UniConf.Gui.View.Conf;
using DE.Velmerix.UniConf.Gui.View.Conv;
using DE.Velmerix.UniConf.Gui.View.Proj;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.View
{
    /// <summary>
    /// J09 and J10: the configurations and conversions nodes of the summary tree, and the
    /// combos that offer what they create.
    /// </summary>
    public class ConfigurationsConversionsViewTests
    {
        /// <summary>
        /// The summary tree of a project with two loggers, as the main window shows it.
        /// </summary>
        private static ProjectCtrl Open(SimpleProjectExplorer explorer)
        {
            CompleteControl control = CompleteControl.GetInstance();
            // A new ProjectSummary is opened first, so the project below is created in it.
            ProjectCtrl project = control.OpenSummary(new ProjectSummary()).Projects.CreateProject("Fleet", "Fleet.PRJ");
            // The first of the two loggers is 100-CAN2L, the serial the conversion test looks up.
            project.CreateLoggers("100-CAN2L", 2, eLoggerType.Art1130101);
            explorer.ShowSummary(control);
            return project;
        }

        private static ToolStripMenuItem MenuItem(TreeElement node, Type view, string key)
        {
            // The text comes from the view's own resources, so the lookup follows its
            // localisation; Single throws unless exactly one item matches.
            string text = new ResourceManager(view).GetString(key);
            return node.TNode.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
        }

        /// <summary>
        /// The values the property's drop-down offers.
        /// </summary>
        private static object[] Offered(object owner, string property)
        {
            DataTable table = ComboboxDataEditor.GetTable(new Context(owner, property));
            // DBNull cells become null, so an empty choice compares equal to null in the
            // assertions.
            return table.Rows.Cast<DataRow>().Select(r => r["Value"] == DBNull.Value ? null : r["Value"]).ToArray();
        }

        /// <summary>
        /// Only Instance and PropertyDescriptor carry values; there is no container and no service,
        /// and component changes are always allowed.
        /// </summary>
        private sealed class Context : ITypeDescriptorContext
        {
            public Context(object owner, string property)
            {
                Instance = owner;
                // Null when the owner has no property of that name.
                PropertyDescriptor = TypeDescriptor.GetProperties(owner)[property];
            }

            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container => null;
            public object GetService(Type serviceType) => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
        }

        [Fact]
        public void ConfigurationFromThePresetIsOfferedAsDefConfigUntilDeleted()
        {
            using (SimpleProjectExplorer explorer = new SimpleProjectExplorer())
            {
                Open(explorer);
                VConfigurations node = explorer.SummaryNode.Nodes.OfType<VConfigurations>().Single();

                // Each entry of the New configuration menu carries its logger type in Tag, and the
                // Art1131801 entry is clicked.
                MenuItem(node, typeof(VConfigurations), "miNewCfg").DropDownItems.OfType<ToolStripMenuItem>()
                    .Single(i => (eLoggerType)i.Tag == eLoggerType.Art1131801).PerformClick();

                VConfiguration cfg = Assert.IsType<VConfiguration>(Assert.Single(node.Nodes));
                Assert.Same(cfg.TNode, node.TNode.Nodes.Cast<TreeNode>().Single());
                Assert.Equal("Configuration", cfg.TNode.Text);
                Assert.Equal(1, cfg.Outputs);
                // The node's text is the NodeText resource formatted with 1, the number of
                // configurations now.
                Assert.Equal(string.Format(new ResourceManager(typeof(VConfigurations)).GetString("NodeText"), 1), node.TNode.Text);
                WDataLoggers loggers = explorer.SummaryNode.DataLoggersNode;
                Assert.Equal(new object[] { cfg.Ctrl }, Offered(loggers, "CurrentConfig"));
                // A single logger offers an empty choice first, while the loggers node offers only
                // the configuration.
                Assert.Equal(new object[] { null, cfg.Ctrl }, Offered(loggers.Nodes[0], "CurrentConfig"));

                // the name is checked
                cfg.Name = "a;b";
                Assert.Equal("Configuration", cfg.TNode.Text);
                cfg.Name = "Urban";
                Assert.Equal("Urban", cfg.TNode.Text);

                // what the confirmed Delete does
                node.DeleteSubNode(cfg);
                Assert.Empty(node.Nodes);
                Assert.Empty(node.TNode.Nodes);
                Assert.Empty(((ProjectSummary)CompleteControl.GetInstance().Summary.Model).Configurations);
                Assert.Empty(Offered(loggers, "CurrentConfig"));
            }
        }

        [Fact]
        public void NewConversionWithServiceAndUploadPathBecomesTheDefaultOfDefPProc()
        {
            using (SimpleProjectExplorer explorer = new SimpleProjectExplorer())
            {
                ProjectCtrl project = Open(explorer);
                VConversions node = explorer.SummaryNode.Nodes.OfType<VConversions>().Single();

                MenuItem(node, typeof(VConversions), "miNewConv").PerformClick();
                // Clicked twice, so the second conversion, Conversion2, sits at index 1.
                MenuItem(node, typeof(VConversions), "miNewConv").PerformClick();

                VConversion conv = Assert.IsType<VConversion>(node.Nodes[1]);
                Assert.Equal("Conversion2", conv.TNode.Text);
                // the rows of the property grid; the port waits for a host
                Func<string, PropertyDescriptor> row = name => TypeDescriptor.GetConverter(conv).GetProperties(conv)[name];
                Assert.True(row("DnvPort").IsReadOnly);
                row("DnvHost").SetValue(conv, "127.0.0.1");
                row("DnvPort").SetValue(conv, 7000);
                row("UploadPath").SetValue(conv, "/tmp/upload");
                row("UncPath").SetValue(conv, @"\\server\upload");

                MenuItem(conv, typeof(VConversion), "miDefConv").PerformClick();

                ConversionCtrl ctrl = project.Convs.DefaultConv;
                Assert.Equal("Conversion2", ctrl.Name);
                Assert.Same(ctrl.Model, ((Project)project.Model).Conversions[1]);
                Assert.Equal("127.0.0.1", ctrl.Dnv.Host);
                Assert.Equal(7000, ctrl.Dnv.Port);
                Assert.Equal(@"\\server\upload", ctrl.UploadPath.UncPath);
                Assert.Null(project.FindUploadPath("100-CAN2L", false, out Uri path));
                Assert.Equal(StorageFactory<IDataStorage>.GetStorage("velmerix.file:////tmp/upload").Location, path);
                Assert.True(conv.TNode.NodeFont.Bold);
                // A null NodeFont means the other conversion node uses the tree's font, not bold.
                Assert.Null(node.Nodes[0].TNode.NodeFont);
                Assert.True(CompleteControl.GetInstance().Modified);

                WDataLoggers loggers = explorer.SummaryNode.DataLoggersNode;
                Assert.Same(ctrl, loggers.CurrentConversion);
                object[] offered = Offered(loggers, "CurrentConversion");
                // Two entries, with the default conversion second.
                Assert.Equal(2, offered.Length);
                Assert.Same(ctrl, offered[1]);
                Assert.Contains(ctrl, Offered(loggers.Nodes[0], "CurrentConversion"));
            }
        }
    }
}
