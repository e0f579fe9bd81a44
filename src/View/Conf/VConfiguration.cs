using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;

namespace DE.Velmerix.UniConf.Gui.View.Conf
{
    /// <summary>
    /// Tree node of one measurement configuration: its name and what it holds in the property
    /// grid; Delete while no project uses it.
    /// </summary>
    public class VConfiguration : TreeElement
    {
        #region Fields

        /// <summary>
        /// The controller holds the data; this node only shows it, and every property below reads
        /// and writes straight through to it.
        /// </summary>
        private readonly ConfigurationCtrl cfg;

        private ToolStripMenuItem miDelCfg;

        #endregion

        public VConfiguration(VConfigurations parent, ConfigurationCtrl cfg) : base(parent)
        {
            this.cfg = cfg;

            Init();
            InitCMenu();
        }

        /// <summary>
        /// The controller of the configuration.
        /// </summary>
        [Browsable(false)]
        public ConfigurationCtrl Ctrl => cfg;

        #region Tree

        private void Init()
        {
            // The node text follows the controller's name, and Update calls this again so a rename
            // shows in the tree.
            tNode.Text = cfg.Name;
        }

        public override void Update()
        {
            base.Update();
            // Runs after the base update, so the node text comes from the controller's name.
            Init();
        }

        /// <summary>
        /// A configuration that a project or a logger uses is not deleted.
        /// </summary>
        private bool IsUsed => Control.Summary.Projects.Projects.Any(p => p.IsUsedConfiguration(cfg));

        #endregion

        #region Context menu

        /// <summary>
        /// This hides the base InitCMenu instead of overriding it, so only a call through a
        /// VConfiguration reference, such as the one in the constructor, runs it.
        /// </summary>
        protected new void InitCMenu()
        {
            base.InitCMenu();

            miDelCfg = new ToolStripMenuItem(res.GetString("miDelCfg"));

            contextMenu.SuspendLayout();
            // The array order is the menu order; miCopy, miSeparator and miProperties come from
            // the base.
            contextMenu.Items.AddRange(new ToolStripItem[] { miCopy, miDelCfg, miSeparator, miProperties });
            contextMenu.ResumeLayout(false);

            miDelCfg.Click += miDelCfg_Click;
        }

        protected override void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            base.contextMenu_Opening(sender, e);
            // Enabled is worked out again on every opening, since a project can start or stop
            // using the configuration between openings.
            miDelCfg.Enabled = !IsUsed;
        }

        private void miDelCfg_Click(object sender, EventArgs e)
        {
            DeleteNode();
        }

        public override void DeleteKey(object sender, KeyEventArgs e)
        {
            // Plain Del only.
            if (!e.Shift && !e.Control && !e.Alt)
            {
                DeleteNode();
            }
        }

        /// <summary>
        /// Asks, then lets the parent delete the configuration; Cancel is the default button.
        /// </summary>
        private void DeleteNode()
        {
            // Checked again here because the Del key reaches this without the menu's Enabled
            // state.
            if (IsUsed)
                return;
            if (TskDialog.MessageBox(
                ownerWindow.MainAppWindow,
                ApplicationResources.ApplicationName,
                res.GetString("DeletePromptCaption"),
                res.GetString("DeletePrompt"),
                eTaskDialogButtons.OKCancel, eTaskDialogDefButton.Cancel, eSysIcons.Question)
                != DialogResult.OK)
                return;

            parent.DeleteSubNode(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The controller refuses a name that ConfigurationsCtrl.CheckConfigName rejects.
        /// </summary>
        [PropertyOrder(1), Category("Common"), DisplayName("Name")]
        public override string Name
        {
            get { return cfg.Name; }
            set
            {
                cfg.Name = value;
                // Update reads the name back from the controller, so the node shows the name the
                // controller kept, also when it refused the new one.
                Update();
            }
        }

        [PropertyOrder(2), Category("Common"), DisplayName("FileName")]
        public string FileName
        {
            get { return cfg.FileName; }
            set { cfg.FileName = value; }
        }

        [PropertyOrder(10), Category("Ident"), DisplayName("ConfGuid")]
        public string ConfGuid => cfg.ConfGuid;

        [PropertyOrder(11), Category("Ident"), DisplayName("ConfGuid3")]
        public string ConfGuid3 => cfg.ConfGuid3;

        [PropertyOrder(20), Category("Content"), DisplayName("CanInterfaces")]
        public int CanInterfaces => cfg.Interfaces.CanInterfacesList.Count();

        [PropertyOrder(21), Category("Content"), DisplayName("EthInterfaces")]
        public int EthInterfaces => cfg.Interfaces.EthInterfacesList.Count();

        [PropertyOrder(22), Category("Content"), DisplayName("Outputs")]
        public int Outputs => cfg.SignalOutputs.OutputsC.Count();

        #endregion
    }
}
