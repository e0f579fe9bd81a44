/*
 * Builds the root tree node that holds all projects. The constructor copies fonts and the owner
 * from the explorer pane, then adds one VProject child per project once and sets up the context
 * menu. Later calls to Update only refresh the icon and the count label. Creating a project, from
 * the menu or the main window's file menu, either runs the wizard or makes a default project, adds
 * its node by hand and then calls Update so the count matches. Dispose unhooks the menu handlers.
 */
using System;
using System.Data;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.ServiceModel;
using System.Resources;
using DE.Velmerix.UniConf.Gui.View;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.Gui.View.Wizards;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.View.Transport;

namespace DE.Velmerix.UniConf.Gui.View.Proj
{
    /// <summary>
    /// Baum-Element für Projekte<br />
    /// <br />
    /// Enthält alle vorhandenen Projekte<br />
    /// Pro Projekt: Logger mit Konfiguration, Server, Konversionen und TransportKonfigurationen
    /// </summary>
    [Obsolete("Multi-Projekte werden nicht unterstützt.")]
    public class VProjects : TreeElementFixedName
    {
        /// <summary>
        /// Controller-Instanz
        /// </summary>
        private ProjectsCtrl projectsCtrl;
        /// <summary>
        /// ToolStripMenuItem: Neues Projekt erstellen
        /// </summary>
        private ToolStripMenuItem miNewPrj;
        /// <summary>
        /// ToolStripMenuItem: Projekt importieren
        /// </summary>
        private ToolStripMenuItem miImpPrj;

        /// <summary>
        /// Erzeugt eine Instanz für ein Projekt-Element
        /// </summary>
        /// <param name="projectsCtrl">Controller-Instanz</param>
        /// <param name="control">Komplette Steuerungs-Instanz</param>
        /// <param name="owner">Eigentümer-Fenster</param>
        public VProjects(ProjectsCtrl projectsCtrl, CompleteControl control, ExplorerPane owner) : base(null)
        {
            // Init reads Projects from this controller, so it must be set before Init(true) runs.
            this.projectsCtrl = projectsCtrl;

            // The slanted font is used by Init for the empty label, so these fields must be filled
            // before the first Init.
            this.ownerWindow = owner;
            this.Control = control;
            this.nodeFontBold = owner.NodeFontBold;
            this.nodeFontSl = owner.NodeFontSl;

            Name = "Prjs";
            this.nameHidden = true;
            // Only this first call passes true, so child nodes are built once; later Update calls
            // pass false to avoid duplicates.
            Init(true);

            this.InitCMenu();
        }

        /// <summary>
        /// Aktualisiert das Element<br />
        /// <br />
        /// Reinitialisiert das Element
        /// </summary>
        override public void Update()
        {
            base.Update();
            // Passing false keeps the existing child nodes and refreshes only icon, font and
            // label.
            this.Init(false);
        }

        /// <summary>
        /// Initialisiert das Projekte-Element
        /// </summary>
        private void Init(bool first)
        {
            tNode.ImageIndex = tNode.SelectedImageIndex = 2;

            if (first)
            {
                foreach (ProjectCtrl p in projectsCtrl.Projects)
                {
                    nodes.Add(new VProject(this, p));
                }
                tNode.Expand();
            }

            // For 3 projects the label is the NodeText format filled with 3. For 0 it shows
            // NodeTextEmpty in the slanted font.
            int total = projectsCtrl.Projects.Count();
            if (total == 0)
            {
                tNode.NodeFont = nodeFontSl;
                tNode.Text = res.GetString("NodeTextEmpty");
            }
            else
            {
                // A null NodeFont makes the node use the TreeView's font, which undoes the slanted
                // font from the empty state.
                tNode.NodeFont = null;
                tNode.Text = String.Format(res.GetString("NodeText"), total);
            }
        }

        /// <summary>
        /// Kontextmenü initialisieren
        /// </summary>
        protected void InitCMenu()
        {
            // The base call must come first because miSeparator and miProperties, added below, are
            // created there.
            base.InitCMenu();

            miNewPrj = new ToolStripMenuItem(res.GetString("miNewPrj"));
            miImpPrj = new ToolStripMenuItem(res.GetString("miImpPrj"));

            // Layout is suspended so the four items are added in one batch.
            this.contextMenu.SuspendLayout();
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
                                                this.miNewPrj,
                                                this.miImpPrj,
                                                this.miSeparator,
                                                this.miProperties});
            this.contextMenu.ResumeLayout(false);

            miNewPrj.Click += new EventHandler(this.miNewPrj_Click);
            miImpPrj.Click += new EventHandler(this.miImpPrj_Click);
        }

        /// <summary>
        /// MenuItem: Neues Projekt erstellen
        /// </summary>
        private void miNewPrj_Click(object sender, EventArgs e)
        {
            // The settings decide between the wizard and a default project with a generated name.
            if(Program.Settings.Wizards.Show)
            {
                NewProjectWz w = new NewProjectWz(this.projectsCtrl);
                if(w.ShowDialog() == DialogResult.OK)
                {
                    ProjectCtrl prjCtrl = projectsCtrl.CreateProject(w.ProjectName, w.ProjectFile);
                    // Loggers are created before the VProject is built, since VProject builds its
                    // logger child nodes only in its first Init.
                    if(prjCtrl != null)
                    {
                        // create DataLoggers
                        prjCtrl.CreateLoggers(
                            w.StartSN,
                            w.Count,
                            w.LoggerType);

                        // create project tree element
                        VProject vp = new VProject(this, prjCtrl);
                        this.nodes.Add(vp);

                        // create TConfig, if FleetNetwork selected
                        if (w.ProjectType == eProjectType.FleetNetwork)
                        {
                            // This TConfig is created after the VProject exists, so its tree node
                            // is added by hand below.
                            TransportConfigCtrl tcfCtrl = prjCtrl.TConfigs.CreateTConfig(prjCtrl.TConfigs.GetNewTConfigName(), w.ProjectType);
                            tcfCtrl.TrStartUp = w.LgTrStartUp;
                            // Timing values are copied only when their trigger is enabled, so a
                            // disabled trigger leaves the controller's own values alone.
                            if(w.LgTrStartUp)
                            {
                                tcfCtrl.StartUpTime = w.LgStartDel;
                                tcfCtrl.DurationStartUp = w.LgStartDur;
                            }
                            tcfCtrl.TrPeriod = w.LgTrPeriod;
                            if (w.LgTrPeriod)
                            {
                                tcfCtrl.Period = w.LgPeriodRst;
                                tcfCtrl.DurationPeriod = w.LgPeriodDur;
                            }
                            tcfCtrl.TrEnd = w.LgTrEnd;
                            if (w.LgTrEnd)
                            {
                                tcfCtrl.K15End = w.LgEndDel;
                                tcfCtrl.DurationEnd = w.LgEndDur;
                                tcfCtrl.ContinueEnd = w.LgTrEndCont;
                            }
                            tcfCtrl.Target = w.LgServerUri;
                            tcfCtrl.FileSize = w.LgFileSize;

                            // Index 0 is the VTransportConfigs node because VProject.Init adds it
                            // first. The cast depends on that order.
                            VTransportConfigs vtcfs = (VTransportConfigs)vp.Nodes[0];
                            vtcfs.Nodes.Add(new VTransportConfig(vtcfs, tcfCtrl));
                        }
                    }
                }
            }
            else
            {
                string projectName = this.projectsCtrl.GetNewProjectName();
                // The file name is the generated name plus ".PRJ", so a name N gives the file
                // N.PRJ.
                ProjectCtrl proj = this.projectsCtrl.CreateProject(projectName, projectName + ".PRJ");
                if (proj != null)
                {
                    VProject vp = new VProject(this, proj);
                    this.nodes.Add(vp);
                }
            }

            // This runs on every path, including a cancelled wizard or a null project, so the
            // count label stays current.
            Update();
        }

        /// <summary>
        /// Neues Projekt erstellen (Datei-Menü des Hauptfensters)
        /// </summary>
        internal void NewProject()
        {
            // The handler ignores sender and e, so the main window can call it directly.
            miNewPrj_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// MenuItem: Projekt importieren
        /// </summary>
        private void miImpPrj_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // unregister events

                miNewPrj.Click -= new EventHandler(this.miNewPrj_Click);
                // Removing with a new delegate works because delegates are equal when they have
                // the same target and method.
                miImpPrj.Click -= new EventHandler(this.miImpPrj_Click);
            }

            base.Dispose(disposing);
        }
    }
}
