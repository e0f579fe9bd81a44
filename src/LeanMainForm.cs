/*
 * Connects the project summary of the CompleteControl instance to the explorer tree, the property
 * grid and the incident list, with the grid showing the element selected in the tree. The File
 * menu handlers run SaveRequest before replacing the summary or closing, and Save checks every
 * project and publishes its incidents before writing. A two-second timer polls connected devices
 * unless a modal dialog is flagged through DialogPresent.
 */
using System;
using System.IO;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Stp;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.Gui.View;
using DE.Velmerix.UniConf.Gui.View.Proj;
using DE.Velmerix.UniConf.GuiBase;

namespace DE.Velmerix.UniConf.Gui
{
    /// <summary>
    /// Main window: explorer tree on the left, property grid on the right, incident list below.
    /// </summary>
    public partial class LeanMainForm : Form
    {
        private readonly CompleteControl control;

        public LeanMainForm()
        {
            InitializeComponent();
            Text = ApplicationResources.ApplicationName;
            control = CompleteControl.GetInstance();
            // The shared control may already hold a summary; only when it has none does the window
            // start with an empty one.
            if (control.Summary == null)
                control.OpenSummary(new ProjectSummary());
            explorer.SelectedElementChanged += (s, e) => propertyGrid.SelectedObject = explorer.SelectedElement;
            // an edited value may show or hide other rows
            propertyGrid.PropertyValueChanged += (s, e) => propertyGrid.Refresh();
            explorer.ShowSummary(control);
            hotPlugTimer.Start();
        }

        #region used by the views

        /// <summary>
        /// A modal dialog is open; the hot-plug check waits until it is closed.
        /// </summary>
        public bool DialogPresent { get; set; }

        public SimpleProjectExplorer SimpleProjectExplorer => explorer;

        /// <summary>
        /// Shows the incidents in the incident list, in place of the ones shown before.
        /// </summary>
        public void PublishIncidents(INotificationCollection incidents)
        {
            // BeginUpdate and EndUpdate redraw the list once instead of per item; each row holds
            // severity, code and text as strings.
            lvIncidents.BeginUpdate();
            lvIncidents.Items.Clear();
            foreach (Notification n in incidents)
                lvIncidents.Items.Add(new ListViewItem(new[] { n.Severity.ToString(), n.Code.ToString(), n.ErrText }));
            lvIncidents.EndUpdate();
        }

        /// <summary>
        /// Creates a project that holds the connected device as its logger.
        /// </summary>
        public void NewProjectFromDevice(eLoggerType loggerType, ConnDeviceInfo dev)
        {
            ProjectsCtrl projects = control.Summary.Projects;
            string name = projects.GetNewProjectName();
            // The project file is named after the project, e.g. "Project 1" gives "Project 1.PRJ";
            // a null from CreateProject or CreateLogger skips the rest of the chain, and the tree
            // is rebuilt either way.
            ProjectCtrl project = projects.CreateProject(name, name + ".PRJ");
            project?.CreateLogger(dev.SerialNo, loggerType)?.UpdateLogger(dev, loggerType);
            explorer.ShowSummary(control);
        }

        #endregion

        #region File menu

        private void miNewProject_Click(object sender, EventArgs e)
        {
            if (!SaveRequest())
                return;
            control.OpenSummary(new ProjectSummary());
            // ShowSummary runs before NewProject so the tree holds the fresh empty summary, and
            // again after so the project NewProject added appears.
            explorer.ShowSummary(control);
            explorer.NewProject();
            explorer.ShowSummary(control);
        }

        private void miOpen_Click(object sender, EventArgs e)
        {
            if (!SaveRequest())
                return;
            using (var dlg = new OpenFileDialog { Filter = ApplicationResources.ProjectSummaryFilter, InitialDirectory = Settings.Default.ProjSummaryDir })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // The chosen folder becomes the start folder of the next Open or Save as dialog.
                Settings.Default.ProjSummaryDir = Path.GetDirectoryName(dlg.FileName);
                // A failed load shows an error and falls back to an empty summary, so the tree
                // still has a summary to show.
                if (control.LoadSummary(dlg.FileName) == null)
                {
                    MsgBox.Show(MainTextResources.ErrorOpenProj, ApplicationResources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    control.OpenSummary(new ProjectSummary());
                }
                explorer.ShowSummary(control);
            }
        }

        private void miSave_Click(object sender, EventArgs e)
        {
            // With no SummaryFile yet, Save behaves as Save as.
            if (control.SummaryFile == null)
                miSaveAs_Click(sender, e);
            else
                Save(control.SummaryFile);
        }

        private void miSaveAs_Click(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog { Filter = ApplicationResources.ProjectSummarySaveFilter, InitialDirectory = Settings.Default.ProjSummaryDir })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                Settings.Default.ProjSummaryDir = Path.GetDirectoryName(dlg.FileName);
                Save(dlg.FileName);
            }
        }

        private void Save(string file)
        {
            // Incidents of all projects are published before the write, whether or not it
            // succeeds; the list keeps its own string copies after the collection is disposed.
            using (var incidents = new NotificationCollection())
            {
                foreach (ProjectCtrl project in control.Summary.Projects.Projects)
                    project.CheckErrors(incidents);
                PublishIncidents(incidents);
            }
            if (!control.SaveSummary(file))
                MsgBox.Show(MainTextResources.ErrorSaveProj, ApplicationResources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // SummaryFile is preferred for the node text; the chosen name is used while it is
            // null.
            explorer.SummaryNode.TNode.Text = Path.GetFileName(control.SummaryFile ?? file);
        }

        /// <summary>
        /// Asks to save a modified summary before it is closed.
        /// </summary>
        /// <returns>false when the user cancelled</returns>
        private bool SaveRequest()
        {
            if (!control.Modified)
                return true;
            switch (MsgBox.Show(MainTextResources.SaveRequest, ApplicationResources.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    miSave_Click(this, EventArgs.Empty);
                    // Yes counts as done only if Modified is now clear: cancelling the Save as
                    // dialog writes nothing, so this returns false and the caller aborts.
                    return !control.Modified;
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Every way of closing the window, Exit included, passes here, so Cancel in
            // SaveRequest keeps it open.
            e.Cancel = !SaveRequest();
            base.OnFormClosing(e);
        }

        #endregion

        #region hot plug

        /// <summary>
        /// Reads the connected devices; when loggers came or went, the tree shows it and the data
        /// loggers node handles the new ones.
        /// </summary>
        private void hotPlugTimer_Tick(object sender, EventArgs e)
        {
            if (DialogPresent)
                return;
            // The timer stays stopped while a tick works so the next tick cannot re-enter it;
            // finally restarts it even when the work throws.
            hotPlugTimer.Stop();
            try
            {
                // Tree refresh and device handling run only when RefreshDeviceInfoList returns
                // true; SyncSummary runs on every tick that gets past DialogPresent.
                if (CompleteControl.RefreshDeviceInfoList())
                {
                    explorer.Refresh();
                    var args = new ConnectedDevicesChangedEventArgs(CompleteControl.DeviceInfoList, this);
                    WDataLoggers.ProcessConnectedDevices(explorer.SummaryNode?.DataLoggersNode, args);
                }
                explorer.SyncSummary(control);
            }
            finally
            {
                hotPlugTimer.Start();
            }
        }

        #endregion
    }
}
