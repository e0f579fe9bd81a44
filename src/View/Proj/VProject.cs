using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.View.Attributes;
using DE.Velmerix.UniConf.Gui.View.Conv;
using DE.Velmerix.UniConf.Gui.View.Transport;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.Gui.View.Proj
{
    /// <summary>
    /// Baum-Element für ein Projekt<br />
    /// <br />
    /// Eine Projekt besteht aus Logger mit Konfigurationen und Service, der die Daten von den Loggern holt<br />
    /// und für die Configs benötigt werden, Konversionen, die auf die Daten innerhalb der Config angewendet<br />
    /// werden können und TConfigs, welche die Art und Weise die die Daten abholen
    /// </summary>
    public class VProject : TreeElement
    {
        /// <summary>
        /// Controller-Instanz
        /// </summary>
        private ProjectCtrl project;
        /// <summary>
        /// ToolStripMenuItem: Neuer Logger
        /// </summary>
        private ToolStripMenuItem miNewLog;
        /// <summary>
        /// ToolStripMenuItem: Neuer Server
        /// </summary>
        private ToolStripMenuItem miNewSrv;
        /// <summary>
        /// ToolStripMenuItem: Projekt löschen
        /// </summary>
        private ToolStripMenuItem miDelPrj;
        /// <summary>
        /// ToolStripSeparator: Separator
        /// </summary>
        private ToolStripSeparator miSep2;

        /// <summary>
        /// Erzeugt eine Instanz für ein Projekt-Element
        /// </summary>
        /// <param name="parent">Owner als TreeNodeElement</param>
        /// <param name="project">Controller-Instanz</param>
        public VProject(TreeElement parent, ProjectCtrl project) : base(parent)
        {
            this.project = project;
            Init(true);
            this.InitCMenu();

            // The subscription keeps this element reachable from the controller until Dispose
            // removes it.
            this.project.ProjectChanged += this.VProject_ProjectChanged;
        }

        /// <summary>
        /// Aktualisiert das Element<br />
        /// <br />
        /// Reinitialisiert das Element
        /// </summary>
        override public void Update()
        {
            base.Update();
            this.Init(false);
        }

        /// <summary>
        /// Initialisiert das Projekt-Element
        /// </summary>
        private void Init(bool first)
        {
            tNode.ImageIndex = tNode.SelectedImageIndex = 0;

            // Children are created only on the first call; Update passes false so refreshes do not
            // duplicate nodes, and later logger changes are not picked up here.
            if (first)
            {
                // Transport configs must stay the first child; VProjects casts Nodes[0] to
                // VTransportConfigs.
                nodes.Add(new VTransportConfigs(this, project.TConfigs));
                nodes.Add(new VConversions(this, project.Convs));
                
                foreach (DataLoggerCtrl l in project.Loggers)
                {
                    nodes.Add(new VDataLogger(this, l));
                }

                tNode.Expand();
            }

            // The node text follows the controller name on every update, so renames show after
            // ProjectChanged.
            tNode.Text = project.Name;
        }

        /// <summary>
        /// Projektdaten wurden geändert
        /// </summary>
        private void VProject_ProjectChanged(object sender, ProjectEventArgs e)
        {
            // Any project change reruns Init(false), refreshing only icon and text.
            this.Update();
        }

        /// <summary>
        /// Eigenschaft: Name
        /// </summary>
        [Category("Common")]
        [PropertyOrder(1)]
        [DisplayName("Name")]
        public override string Name
        {
            get
            {
                return project.Name;
            }
            set
            {
                // Writing the name goes to the controller, which is expected to raise
                // ProjectChanged and so update the node text.
                project.Name = value;
            }
        }

        /// <summary>
        /// Eigenschaft: Description
        /// </summary>
        [Category("Common")]
        [DisplayName("Description")]
        [PropertyOrder(2)]
        [Editor(typeof(MultiLineTextEditor), typeof(UITypeEditor))]
        public string Description
        {
            get
            {
                return project.Description;
            }
            set
            {
                project.Description = value;
            }
        }
        
        /// <summary>
        /// Eigenschaft: Project-Type
        /// </summary>
        [Category("Common")]
        [DisplayName("ProjectType")]
        [PropertyOrder(100)]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public eProjectType ProjectType
        {
            // Read-only, so the property grid shows the type but cannot change it.
            get
            {
                return project.ProjectType;
            }
        }

        /// <summary>
        /// Eigenschaft: Configuration
        /// </summary>
        [Category("Config")]
        [DisplayName("CurConfig")]
        [PropertyOrder(100)]
        [Editor(typeof(SelectConfigurationEditor), typeof(UITypeEditor))]
        public ConfigurationCtrl Configuration
        {
            get
            {
                return project.CurrentConfig;
            }
            set
            {
                project.CurrentConfig = value;
            }
        }

        /// <summary>
        /// Kontextmenü initialisieren
        /// </summary>
        protected void InitCMenu()
        {
            // The base call must come first so the shared items miCopy, miSeparator and
            // miProperties exist before they are placed in the menu.
            base.InitCMenu();

            miNewLog = new ToolStripMenuItem(res.GetString("miNewLog"));
            miNewSrv = new ToolStripMenuItem(res.GetString("miNewSrv"));
            miDelPrj = new ToolStripMenuItem(res.GetString("miDelPrj"));
            miSep2 = new ToolStripSeparator();

            this.contextMenu.SuspendLayout();
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
                                                this.miNewLog,
                                                this.miNewSrv,
                                                this.miSep2,
                                                this.miCopy,
                                                this.miDelPrj,
                                                this.miSeparator,
                                                this.miProperties});
            this.contextMenu.ResumeLayout(false);

            this.miNewLog.Click += new EventHandler(this.miNewLog_Click);
            this.miNewSrv.Click += new EventHandler(this.miNewSrv_Click);
            this.miDelPrj.Click += new EventHandler(this.miDelPrj_Click);
        }

        /// <summary>
        /// CMenu Opening-Event
        /// </summary>
        protected override void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.contextMenu_Opening(sender, e);

            // New server is always disabled, whatever the base class enabled.
            miNewSrv.Enabled = false;
        }

        /// <summary>
        /// MenuItem: Neuer Logger
        /// </summary>
        private void miNewLog_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// MenuItem: Neuer Server
        /// </summary>
        private void miNewSrv_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// MenuItem: Projekt löschen
        /// </summary>
        private void miDelPrj_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // unregister events
                project.ProjectChanged -= this.VProject_ProjectChanged;
                
                // Removing a new delegate instance works because delegate equality compares target
                // and method.
                this.miNewLog.Click -= new EventHandler(this.miNewLog_Click);
                this.miNewSrv.Click -= new EventHandler(this.miNewSrv_Click);
                this.miDelPrj.Click -= new EventHandler(this.miDelPrj_Click);
            }

            // Base disposal runs last so the fields used above are still valid.
            base.Dispose(disposing);
        }
    }
}
