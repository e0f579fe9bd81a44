/*
 * Manages a tree node that lists the transport configurations held by a TransportConfigsCtrl, with
 * one child view for each configuration. Its context menu creates a configuration for a chosen
 * project type or imports one from a file, and drag-and-drop of a real or virtual file also
 * imports one. Each add or delete goes through the controller first, and the tree changes only
 * when that succeeds. Update then refreshes the node label, which shows the number of
 * configurations.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.Gui.View.Attributes;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;
using DE.Velmerix.UniConf.GuiBase.Utils;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    public class VTransportConfigs : TreeElementFixedName
    {
        readonly TransportConfigsCtrl tconfigs;
        
        ToolStripMenuItem miNewTrc;
        ToolStripMenuItem miNewTrcLocal;
        ToolStripMenuItem miNewTrcFleetNet;
        ToolStripMenuItem miNewTrcFleetCard;
        ToolStripMenuItem miImpTrc;
        
        public VTransportConfigs(TreeElement parent, TransportConfigsCtrl tconfigs) : base(parent)
        {
            this.tconfigs = tconfigs;
            Name = "TCnv";

            nameHidden = true;
            // Init(true) must run before InitCMenu, because InitCMenu checks the child nodes to
            // decide whether the Local entry is enabled.
            Init(true);
            InitCMenu();
        }

        private void Init(bool first)
        {
            tNode.ImageIndex = tNode.SelectedImageIndex = 31;
            // Child nodes are created only on the first call. Later calls from Update only refresh
            // the icon, font and label, so no duplicate children are added.
            if (first)
            {
                // here add all nodes
                foreach (TransportConfigCtrl tc in tconfigs.TransportConfigs)
                {
                    AddTransportConfigNode(tc);
                }
            }
            
            int count = tconfigs.TransportConfigs.Count();
            if (count ==0)
            {
                // With no configurations, the node uses nodeFontSl and the empty text. Otherwise
                // the count fills the NodeText format, so 3 configurations give "{0}" replaced by
                // 3.
                tNode.NodeFont = nodeFontSl;
                tNode.Text = res.GetString("NodeTextEmpty");
            }
            else
            {
                tNode.NodeFont = null;
                tNode.Text = string.Format(res.GetString("NodeText"), count);
            }
        }
        
        /// <summary>
        /// update it when some of the properties have changed
        /// </summary>
        public override void Update()
        {
            base.Update();
            Init(false);
        }

        private void AddTransportConfigNode(TransportConfigCtrl tc)
        {
            // SSL controllers get the SSL view and every other controller gets the generic
            // VTransportConfig view.
            if (tc is TransportConfigSslCtrl )
            nodes.Add(new VTransportConfigSsl(this, (TransportConfigSslCtrl) tc));
            else
                nodes.Add(new VTransportConfig(this, tc));
        }

        /// <summary>
        /// here modify what is appearng in right click menu
        /// </summary>
        protected void InitCMenu()
        {
            // The converter supplies the menu text for each eProjectType value.
            EnumDescriptionConverter conv = new EnumDescriptionConverter(typeof(eProjectType));
            
            base.InitCMenu();
            
            miNewTrc = new ToolStripMenuItem(res.GetString("miNewTrc"));
            miNewTrcLocal = new ToolStripMenuItem(conv.GetEnumDescription(eProjectType.Local));
            miNewTrcFleetCard = new ToolStripMenuItem(conv.GetEnumDescription(eProjectType.FleetCard));
            miNewTrcFleetNet = new ToolStripMenuItem(conv.GetEnumDescription(eProjectType.FleetNetwork));
            // The three project types appear as a submenu under the "new" item.
            miNewTrc.DropDownItems.AddRange(new ToolStripItem[]{miNewTrcLocal, miNewTrcFleetCard, miNewTrcFleetNet});
            miImpTrc = new ToolStripMenuItem(res.GetString("miImpTrc"));

            //add to edit menu
            contextMenu.SuspendLayout();
            contextMenu.Items.AddRange(new ToolStripItem[] { miNewTrc, miImpTrc, miSeparator, miProperties });
            contextMenu.ResumeLayout(false);
            
            //setup properties
            miNewTrcLocal.Tag = eProjectType.Local;
            // The Tag holds the project type, and miNewTrc_Click casts it back. This lets all
            // three items share one handler.
            miNewTrcFleetCard.Tag = eProjectType.FleetCard;
            miNewTrcFleetNet.Tag = eProjectType.FleetNetwork;
            
            // setup click handler for each item
            miNewTrcLocal.Click += miNewTrc_Click;
            miNewTrcFleetCard.Click += miNewTrc_Click;
            miNewTrcFleetNet.Click += miNewTrc_Click;
            miImpTrc.Click += miImpTrc_Click;
            
            // disable some items which are not supported yet
            miNewTrcFleetCard.Enabled = false;
            // The loop breaks after its first pass, so only the first child is checked. If that
            // child is an SSL view, Local is disabled. With no children, nothing changes.
            foreach (TreeElement e in Nodes)
            {
                if (typeof(VTransportConfigSsl).IsInstanceOfType(e))
                {
                    miNewTrcLocal.Enabled = false;    
                }
                break;
            }

            
        }

        private void miNewTrc_Click(object sender, EventArgs e)
        {
            // The project type comes from the clicked item's Tag. A null result adds no node, but
            // Update still refreshes the label.
            TransportConfigCtrl tc = tconfigs.CreateTConfig(null,(eProjectType) ((ToolStripMenuItem) sender).Tag);
            if (tc != null)
            {
                AddTransportConfigNode(tc);
            }

            Update();
        }
        
        private void miImpTrc_Click(object sender, EventArgs e)
        {
            FileDialog dlg = new OpenFileDialog();
        
            dlg.Filter = ApplicationResources.ExportTransportFilter;
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            // The remembered directory is used as the start folder, and it is saved again only
            // when the dialog ends with OK.
            dlg.InitialDirectory = Settings.Default.ProjSummaryDir;
        
            if (dlg.ShowDialog(ownerWindow) == DialogResult.OK)
            {
                Settings.Default.ProjSummaryDir = System.IO.Path.GetDirectoryName(dlg.FileName);
                Settings.Default.Save();

            
                // A null result means the file could not be loaded. The user then gets an error
                // box and no node is added.
                TransportConfigCtrl tc = tconfigs.AddTConfig(dlg.FileName);
                
                if (tc==null)
                {
                    TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                        MainTextResources.ErrorOpenProj, "", eTaskDialogButtons.Ok, eSysIcons.Error);
                }
                else
                {
                    AddTransportConfigNode(tc);
                }

                Update();
            }        
            dlg.Dispose();
        }

        public override void DeleteSubNode(TreeElement node)
        {
            // Only VTransportConfig children owned by this list are handled, and any other node is
            // ignored.
            if (node is VTransportConfig && nodes.Contains(node))
            {
                // The controller must agree to the delete first. If it refuses, the tree and list
                // stay unchanged and only Update runs.
                if (tconfigs.DeleteTConfig(((VTransportConfig)node).Ctrl))
                {
                    tNode.Nodes.Remove(node.TNode);
                    nodes.Remove(node);
                    node.Dispose();
                }

                Update();
            }
            
        }


        public override void TreeElementDragOver(DragEventArgs e)
        {
            // KeyState bit 4 is Shift and bit 8 is Ctrl, so 0 (no key) and 8 (Ctrl) are handled
            // here. A value of 4 or 12 means Shift is held, and the drop is refused.
            switch (e.KeyState & 12)
            {
                case 0:
                case 8: // Ctrl
                    // Base handling runs only when the drag carries neither a real nor a virtual
                    // file with the import extension.
                    if (DragDropHelper.GetVirtualFileName(ApplicationResources.DropImportTransportExt, e) == null &&
                        DragDropHelper.GetFileDrop(ApplicationResources.DropImportTransportExt, e) == null)
                    {
                        base.TreeElementDragOver(e);
                    }
                    break;
            
                default:
                    //can't handle shifts.
                    e.Effect = DragDropEffects.None;
                    break;
            }
        }

        public override void TreeElementDragDrop(DragEventArgs e)
        {
            bool attached = false;
            string fileName;

            // A real file path is tried first, and a virtual file is the fallback.
            fileName = DragDropHelper.GetFileDrop(ApplicationResources.DropImportTransportExt, e);
            if (fileName == null)
            {
                //check if virtual filename exist
                fileName = DragDropHelper.GetVirtualFileName(ApplicationResources.DropImportTransportExt, e);
            
                if (!string.IsNullOrEmpty(fileName))
                {
                    // A virtual file is written to a temporary file, and attached marks that copy
                    // for deletion after the import.
                    fileName = DragDropHelper.GetVirtualFileTemp(0,e);
                
                    if (fileName != null)
                    {
                        attached = true;
                    }
                }
                else
                {
                    fileName = null;
                }
            }

            if (fileName != null)
            {
                TransportConfigCtrl tc = tconfigs.AddTConfig(fileName);
            
                if (tc==null)
                {
                    TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                        MainTextResources.ErrorOpenProj, "", eTaskDialogButtons.Ok, eSysIcons.Error);
                }
                else
                {
                    AddTransportConfigNode(tc);
                }

                Update();

                // Only the temporary copy of a virtual file is deleted, and failures to delete are
                // ignored. Real dropped files are never removed.
                if (attached)
                {
                    try
                    {
                        System.IO.File.Delete(fileName);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // The drop holds no importable transport file, so base tree handling takes over.
                base.TreeElementDragDrop(e);
            }
        }
    }
}
