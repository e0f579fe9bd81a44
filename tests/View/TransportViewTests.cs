using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.Gui.View;
using DE.Velmerix.UniConf.Gui.View.Transport;
using DE.Velmerix.UniConf.GuiBase;
using DE.Velmerix.UniConf.GuiBase.Attributes;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.View
{
    /// <summary>
    /// The transport configurations node of the explorer, its configuration nodes and their
    /// property grid (jobs J11 to J14).
    /// </summary>
    public class TransportViewTests
    {
        #region Helpers

        /// <summary>
        /// The transport configurations node of a new project with one logger, as the explorer
        /// shows the open summary.
        /// </summary>
        private static VTransportConfigs ConfigsNode(out ProjectCtrl project)
        {
            CompleteControl control = CompleteControl.GetInstance();
            control.OpenSummary(new ProjectSummary());
            project = control.Summary.Projects.CreateProject("Fleet", "Fleet.PRJ");
            project.CreateLogger("100-CAN2L", eLoggerType.Art1130101);
            SimpleProjectExplorer explorer = new SimpleProjectExplorer();
            explorer.ShowSummary(control);
            return explorer.SummaryNode.Nodes.OfType<VTransportConfigs>().Single();
        }

        /// <summary>
        /// Clicks New › (project type) in the node's context menu; the node it adds.
        /// </summary>
        private static VTransportConfig New(VTransportConfigs configs, eProjectType type)
        {
            ToolStripMenuItem miNew = (ToolStripMenuItem)configs.TNode.ContextMenuStrip.Items[0];
            miNew.DropDownItems.OfType<ToolStripMenuItem>().Single(i => Equals(i.Tag, type)).PerformClick();
            return (VTransportConfig)configs.Nodes.Last();
        }

        /// <summary>
        /// The context menu item of the node with the text of this key.
        /// </summary>
        private static ToolStripItem Item(TreeElement node, string key)
        {
            string text = new RecursiveResourceManager(node.GetType()).GetString(key);
            return node.TNode.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
        }

        /// <summary>
        /// The rows the property grid shows for the object, by property name. Every row has its
        /// text in the resources (a missing key would show the key itself).
        /// </summary>
        private static Dictionary<string, PropertyDescriptor> Rows(object shown)
        {
            RecursiveResourceManager res = new RecursiveResourceManager(typeof(VTransportConfig));
            Dictionary<string, PropertyDescriptor> rows = new Dictionary<string, PropertyDescriptor>();
            foreach (PropertyDescriptor row in TypeDescriptor.GetConverter(shown).GetProperties(shown))
            {
                string key = (row.Attributes[typeof(DisplayNameAttribute)] as DisplayNameAttribute)?.DisplayName;
                Assert.True(res.GetString(string.IsNullOrEmpty(key) ? row.Name : key) != null, row.Name);
                rows.Add(row.Name, row);
            }
            return rows;
        }

        /// <summary>
        /// The caption of the transport configurations node for this count.
        /// </summary>
        private static string Caption(int count)
        {
            return string.Format(new RecursiveResourceManager(typeof(VTransportConfigs)).GetString("NodeText"), count);
        }

        #endregion

        [Fact]
        public void J11_NewMenuAddsTheFtpOrSslVariantForTheFirstLogger()
        {
            VTransportConfigs configs = ConfigsNode(out ProjectCtrl project);

            VTransportConfig fleet = New(configs, eProjectType.FleetNetwork);
            VTransportConfig local = New(configs, eProjectType.Local);

            Assert.Equal(Caption(2), configs.TNode.Text);
            Assert.Equal(fleet.Name, fleet.TNode.Text);
            Assert.Equal(eConnectionType.MODEM, fleet.ConnectionType);
            Assert.Equal(ServerType.ServerFtp, fleet.ServerType);
            Assert.Equal(eConnectionType.NONE, local.ConnectionType);

            // A first logger of the SSL family gets the SSL variant.
            project.DeleteLogger(project.GetLogger("100-CAN2L"));
            project.CreateLogger("100-CAN2L", eLoggerType.Art1351501);
            Assert.IsType<VTransportConfigSsl>(New(configs, eProjectType.FleetNetwork));
        }

        [Fact]
        public void J12_GridEditsReachTheControllerAndShowTheRowsOfTheChoice()
        {
            VTransportConfig node = New(ConfigsNode(out _), eProjectType.FleetNetwork);
            TransportConfigCtrl ctrl = node.Ctrl;

            // WLAN: the key for a pre-shared key, the EAP login for EAP.
            Rows(node)["ConnectionType"].SetValue(node, eConnectionType.WLAN);
            object wlan = Rows(node)["WlanIFSettings"].GetValue(node);
            Assert.Contains("Key", Rows(wlan).Keys);
            Assert.DoesNotContain("EapUser", Rows(wlan).Keys);
            Rows(wlan)["Security"].SetValue(wlan, eWlanSec.WPA2_EAP);
            Assert.DoesNotContain("Key", Rows(wlan).Keys);
            Rows(wlan)["EapUser"].SetValue(wlan, "driver");
            Assert.Equal("driver", ctrl.EapUser);

            // Interface: a static address.
            object nif = Rows(node)["NwIFSettings"].GetValue(node);
            Assert.DoesNotContain("Address", Rows(nif).Keys);
            Rows(nif)["Dhcp"].SetValue(nif, false);
            Rows(nif)["Address"].SetValue(nif, "10.0.0.5");
            Assert.Equal("10.0.0.5", ctrl.NetIFIPv4Settings.Address);

            // Servers: Medap with its auxiliary server, Azure with a base path as the controller
            // stores it.
            Rows(node)["ServerType"].SetValue(node, ServerType.ServerMedap);
            object medap = Rows(node)["MedapServer"].GetValue(node);
            Assert.DoesNotContain("SimpleServer", Rows(node).Keys);
            Rows(medap)["HasAuxServer"].SetValue(medap, true);
            Assert.Contains("AuxHost", Rows(medap).Keys);
            Rows(node)["ServerType"].SetValue(node, ServerType.ServerAzure);
            object azure = Rows(node)["AzureServer"].GetValue(node);
            Rows(azure)["BasePath"].SetValue(azure, " fleet/upload/ ");
            Assert.Equal("/fleet/upload", ctrl.AzureBasePath);

            // Timing is clamped by the controller.
            Rows(node)["DurationEnd"].SetValue(node, 100u);
            Assert.Equal(600u, node.DurationEnd);
        }

        [Fact]
        public void J12_SslIndirectModeDecidesTheDataServerScheme()
        {
            VTransportConfigs configs = ConfigsNode(out ProjectCtrl project);
            project.DeleteLogger(project.GetLogger("100-CAN2L"));
            project.CreateLogger("100-CAN2L", eLoggerType.Art1351501);
            VTransportConfig node = New(configs, eProjectType.FleetNetwork);
            TransportConfigSslCtrl ctrl = (TransportConfigSslCtrl)node.Ctrl;
            SslTransportConfiguration model = (SslTransportConfiguration)ctrl.Model;
            ctrl.HostIP = "10.0.0.9";

            // Without a negotiation server the data server itself uses HTTPS.
            Rows(node)["Indirect"].SetValue(node, false);
            Assert.Null(model.Negotiation);
            Assert.Equal("https", model.Target.Location.Scheme);
            Assert.Equal("10.0.0.9", ctrl.HostIP);
            Assert.Equal(0u, ctrl.SecurePort);
            ctrl.SecurePort = 444;
            ctrl.SecureHostIP = "10.0.0.1";
            Assert.Null(model.Negotiation);

            Rows(node)["Indirect"].SetValue(node, true);
            Assert.Equal("127.0.0.1", ctrl.SecureHost);
            Assert.Equal("http", model.Target.Location.Scheme);
        }

        [Fact]
        public void J13_SetAsDefaultDeleteOnlyWhenUnusedAndRename()
        {
            VTransportConfigs configs = ConfigsNode(out ProjectCtrl project);
            VTransportConfig first = New(configs, eProjectType.FleetNetwork);
            VTransportConfig second = New(configs, eProjectType.FleetNetwork);

            Item(second, "miDefTrc").PerformClick();
            Assert.Same(second.Ctrl, project.TConfigs.DefaultTransportConfig);
            Assert.True(second.TNode.NodeFont.Bold);

            // Delete, as the confirmation's OK does: refused while a logger uses it.
            project.GetLogger("100-CAN2L").CurrentTConfig = first.Ctrl;
            configs.DeleteSubNode(first);
            Assert.Contains(first, configs.Nodes);
            project.GetLogger("100-CAN2L").CurrentTConfig = null;
            configs.DeleteSubNode(first);
            Assert.DoesNotContain(first, configs.Nodes);
            Assert.Equal(Caption(1), configs.TNode.Text);

            Rows(second)["Name"].SetValue(second, "Depot");
            Assert.Equal("Depot", second.TNode.Text);
        }

        [Fact]
        public void J14_ExportedFileDropsBackAsANewConfiguration()
        {
            VTransportConfigs configs = ConfigsNode(out _);
            VTransportConfig node = New(configs, eProjectType.FleetNetwork);
            node.ServerType = ServerType.ServerMedap;
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ApplicationResources.DropImportTransportExt);
            try
            {
                // What Export… writes to the chosen file; compressed by the extension.
                Assert.True(node.Ctrl.ExportTConfigXml(file + "z", ApplicationResources.DropImportTransportExt, false));
                Assert.Equal(new byte[] { 0x1f, 0x8b }, File.ReadAllBytes(file + "z").Take(2));
                Assert.True(node.Ctrl.ExportTConfigXml(file, ApplicationResources.DropImportTransportExt, false));

                // A file from the file explorer, and the same file dragged from a node.
                configs.TreeElementDragDrop(new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                configs.TreeElementDragDrop(new DragEventArgs(new FileDropManager("Copy" + ApplicationResources.DragExportTransportExt, file, false), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

                Assert.Equal(Caption(3), configs.TNode.Text);
                Assert.All(configs.Nodes.Skip(1).Cast<VTransportConfig>(), copy =>
                {
                    Assert.Equal(ServerType.ServerMedap, copy.ServerType);
                    Assert.NotEqual(node.Ctrl.Uuid, copy.Ctrl.Uuid);
                });
            }
            finally
            {
                File.Delete(file);
                File.Delete(file + "z");
            }
        }
    }
}
