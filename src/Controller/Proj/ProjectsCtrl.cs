using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller.Stp;
using DE.Velmerix.UniConf.GuiBase.Utils;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    /// <summary>
    /// The projects of the project summary; the first one is the open project.
    /// </summary>
    [Serializable]
    public class ProjectsCtrl : Ctrl
    {
        private static readonly ResourceManager res = new ResourceManager(typeof(ProjectsCtrl));
        private readonly ProjectSummary summary;
        private readonly List<ProjectCtrl> projects;

        public ProjectsCtrl(ProjectSummaryCtrl parent, ProjectSummary summary)
            : base(parent)
        {
            Model = this.summary = summary;
            projects = summary.Projects.Select(p => new ProjectCtrl(this, p)).ToList();
        }

        public IEnumerable<ProjectCtrl> Projects => projects;

        /// <summary>
        /// Checks a project name: not empty, at most 32 characters, none of ".,;/&amp;?*", and no
        /// other project of prjs with that name.
        /// </summary>
        /// <returns>null or the error text</returns>
        public static string CheckProjectName(string name, ProjectsCtrl prjs, ProjectCtrl prj)
        {
            if (name.IsNullOrEmpty())
                return res.GetString("ErrNameEmpty");
            if (name.Length > 32)
                return res.GetString("ErrNameLong");
            if (name.HasIllegalChars(@".,;/&?*"))
                return res.GetString("ErrNameChar");
            if (prjs != null && prjs.projects.Any(p => !ReferenceEquals(p, prj) && string.Compare(p.Name, name, StringComparison.InvariantCulture) == 0))
                return res.GetString("ErrNameDup");
            return null;
        }

        /// <summary>
        /// Checks a project file name: not empty, at most 1024 characters, none of ",;&amp;?*", and
        /// no other project of prjs with that file name (case ignored).
        /// </summary>
        /// <returns>null or the error text</returns>
        public static string CheckProjectFilename(string name, ProjectsCtrl prjs, ProjectCtrl prj)
        {
            if (name.IsNullOrEmpty())
                return res.GetString("ErrNameEmpty");
            if (name.Length > 1024)
                return res.GetString("ErrNameLong");
            if (name.HasIllegalChars(@",;&?*"))
                return res.GetString("ErrNameChar");
            if (prjs != null && prjs.projects.Any(p => !ReferenceEquals(p, prj) && string.Compare(p.FileName, name, StringComparison.InvariantCultureIgnoreCase) == 0))
                return res.GetString("ErrNameDup");
            return null;
        }

        /// <summary>
        /// Creates a project with the name and file name; null when either is refused.
        /// </summary>
        public ProjectCtrl CreateProject(string name, string fileName)
        {
            string err = CheckProjectName(name, this, null) ?? CheckProjectFilename(fileName, this, null);
            if (err != null)
            {
                Control.Log(CtrlLogLevel.Error, "{0} ({1})", err, name);
                return null;
            }
            var project = new Project { Name = name, FileName = fileName };
            summary.Projects.Add(project);
            var ctrl = new ProjectCtrl(this, project);
            projects.Add(ctrl);
            SetModified();
            return ctrl;
        }

        public string GetNewProjectName()
        {
            return GetNewName(res.GetString("NewName"), projects);
        }

        /// <summary>
        /// Whether the logger on the port reports a low battery.
        /// </summary>
        public static bool UsbDevGetLowBatt(string port)
        {
            using (var stp = new UniCAN2Stp())
            {
                stp.Connect(port);
                return stp.Connected && stp.GetBatteryLow(out bool low) && low;
            }
        }

        /// <summary>
        /// Sets the clock of the logger on the port to the computer's time.
        /// </summary>
        public static bool UsbDevSetRtc(string port)
        {
            using (var stp = new UniCAN2Stp())
            {
                stp.Connect(port);
                return stp.Connected && stp.SetRtc(DateTime.Now);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (ProjectCtrl project in projects)
                    project.Dispose();
                projects.Clear();
            }
        }
    }
}
