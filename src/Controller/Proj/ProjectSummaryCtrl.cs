using System;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller.Conf;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    /// <summary>
    /// Controller of the project summary (the file the user opens and saves): its measurement
    /// configurations and its projects.
    /// </summary>
    [Serializable]
    public class ProjectSummaryCtrl : Ctrl
    {
        public ProjectSummaryCtrl(CompleteControl parent, ProjectSummary summary)
            : base(parent)
        {
            Model = summary;
            Configs = new ConfigurationsCtrl(this, summary);
            Projects = new ProjectsCtrl(this, summary);
        }

        public ConfigurationsCtrl Configs { get; }

        public ProjectsCtrl Projects { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Projects.Dispose();
                Configs.Dispose();
            }
        }
    }
}
