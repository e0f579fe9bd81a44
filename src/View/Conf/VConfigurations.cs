using System;
using System.Data;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;
using DE.Velmerix.UniConf.GuiBase.Utils;

namespace DE.Velmerix.UniConf.Gui.View.Conf
{
    /// <summary>
    /// Tree node of the measurement configurations of the project summary: one child per
    /// configuration; new configurations from the preset of a logger type, import from a file
    /// (by dialog or drag and drop), delete.
    /// </summary>
    public class VConfigurations : TreeElementFixedName
    {
        #region Fields

        private readonly ConfigurationsCtrl configs;

        private ToolStripMenuItem miNewCfg;
        private ToolStripMenuItem miImpCfg;

        #endregion

        public VConfigurations(TreeElement parent, ConfigurationsCtrl configs) : base(parent)
        {
            this.configs = configs;
            Name = "MCfg";

            Init(true);
            InitCMenu();
        }

        #region Tree

        /// <summary>
        /// The children are built only when first is true; later calls refresh the caption.
        /// </summary>
        private void Init(bool first)
        {
            if (first)
            {
                foreach (ConfigurationCtrl cfg in configs.Configs)
                {
                    AddConfigNode(cfg);
                }
            }

            int count = configs.GetConfigCount();
            if (count == 0)
            {
                tNode.NodeFont = nodeFontSl;
                tNode.Text = res.GetString("NodeTextEmpty");
            }
            else
            {
                tNode.NodeFont = null;
                tNode.Text = string.Format(res.GetString("NodeText"), count);
            }
        }

        public override void Update()
        {
            base.Update();
            Init(false);
        }

        private void AddConfigNode(ConfigurationCtrl cfg)
        {
            nodes.Add(new VConfiguration(this, cfg));
        }

        public override void DeleteSubNode(TreeElement node)
        {
            // Only this node's own children are deleted, and only when the controller removed the
            // configuration.
            if (node is VConfiguration && nodes.Contains(node))
            {
                if (configs.DeleteConfig(((VConfiguration)node).Ctrl))
                {
                    tNode.Nodes.Remove(node.TNode);
                    nodes.Remove(node);
                    node.Dispose();
                }

                Update();
            }
        }

        #endregion

        #region Context menu

        /// <summary>
        /// New (one item per logger type, whose preset the configuration gets), Import.
        /// </summary>
        protected new void InitCMenu()
        {
            base.InitCMenu();

            miNewCfg = new ToolStripMenuItem(res.GetString("miNewCfg"));
            miImpCfg = new ToolStripMenuItem(res.GetString("miImpCfg"));
            // The captions are the descriptions of the logger types.
            foreach (DataRow row in EnumDescriptionConverter.GetEnumAsDataTable(typeof(eLoggerType)).Rows)
            {
                ToolStripMenuItem mi = new ToolStripMenuItem((string)row[1]) { Tag = row[0] };
                mi.Click += miNewCfg_Click;
                miNewCfg.DropDownItems.Add(mi);
            }

            contextMenu.SuspendLayout();
            contextMenu.Items.AddRange(new ToolStripItem[] { miNewCfg, miImpCfg, miSeparator, miProperties });
            contextMenu.ResumeLayout(false);

            miImpCfg.Click += miImpCfg_Click;
        }

        private void miNewCfg_Click(object sender, EventArgs e)
        {
            ConfigurationCtrl cfg = configs.CreateConfig(configs.GetNewConfigName(), (eLoggerType)((ToolStripMenuItem)sender).Tag);
            if (cfg != null)
            {
                AddConfigNode(cfg);
            }

            Update();
        }

        private void miImpCfg_Click(object sender, EventArgs e)
        {
            using (FileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = ApplicationResources.ImportConfigurationFilter;
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;
                dlg.InitialDirectory = Settings.Default.ProjSummaryDir;

                if (dlg.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    // The folder is remembered for the next import.
                    Settings.Default.ProjSummaryDir = System.IO.Path.GetDirectoryName(dlg.FileName);
                    Settings.Default.Save();

                    Import(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// Imports the file; a null result of the controller is a file that could not be opened.
        /// </summary>
        private void Import(string fileName)
        {
            ConfigurationCtrl cfg = configs.AddConfig(fileName);
            if (cfg == null)
            {
                TskDialog.MessageBox(ownerWindow.MainAppWindow, ApplicationResources.ApplicationName,
                    MainTextResources.ErrorOpenProj, "", eTaskDialogButtons.Ok, eSysIcons.Error);
            }
            else
            {
                AddConfigNode(cfg);
            }

            Update();
        }

        #endregion

        #region Drag and drop

        public override void TreeElementDragOver(DragEventArgs e)
        {
            // Shift (4) is refused; no modifier or Ctrl (8) alone copies a configuration file.
            switch (e.KeyState & 12)
            {
                case 0:
                case 8:
                    if (DragDropHelper.GetVirtualFileName(ApplicationResources.DropImportConfigurationExt, e) == null &&
                        DragDropHelper.GetFileDrop(ApplicationResources.DropImportConfigurationExt, e) == null)
                    {
                        base.TreeElementDragOver(e);
                    }
                    break;

                default:
                    e.Effect = DragDropEffects.None;
                    break;
            }
        }

        public override void TreeElementDragDrop(DragEventArgs e)
        {
            // A file on disk first; a virtual file is written to a temporary file, imported and
            // removed.
            string fileName = DragDropHelper.GetFileDrop(ApplicationResources.DropImportConfigurationExt, e);
            bool attached = false;
            if (fileName == null && DragDropHelper.GetVirtualFileName(ApplicationResources.DropImportConfigurationExt, e) != null)
            {
                fileName = DragDropHelper.GetVirtualFileTemp(0, e);
                attached = fileName != null;
            }

            if (fileName == null)
            {
                base.TreeElementDragDrop(e);
                return;
            }

            Import(fileName);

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

        #endregion
    }
}
