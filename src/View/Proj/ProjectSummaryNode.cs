using System.ComponentModel;
using System.IO;
using System.Linq;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.View.Conf;
using DE.Velmerix.UniConf.Gui.View.Conv;
using DE.Velmerix.UniConf.Gui.View.Transport;

namespace DE.Velmerix.UniConf.Gui.View.Proj
{
    /// <summary>
    /// Root of the open project summary: the data loggers of the open project, the measurement
    /// configurations, the project's transport configurations and conversions.
    /// </summary>
    public class ProjectSummaryNode : VProjectSummary
    {
        public ProjectSummaryNode(CompleteControl control, ExplorerPane owner)
            : base((ProjectSummary)control.Summary.Model)
        {
            ownerWindow = owner;
            Control = control;
            nodeFontBold = owner.NodeFontBold;
            nodeFontSl = owner.NodeFontSl;
            nameHidden = true;
            Project = control.Summary.Projects.Projects.FirstOrDefault();
            if (Project != null)
                nodes.Add(DataLoggersNode = new WDataLoggers(this, Project));
            nodes.Add(new VConfigurations(this, control.Summary.Configs));
            if (Project != null)
            {
                nodes.Add(new VTransportConfigs(this, Project.TConfigs));
                nodes.Add(new VConversions(this, Project.Convs));
            }
            tNode.Text = control.SummaryFile == null ? res.GetString("NodeTextNew") : Path.GetFileName(control.SummaryFile);
            Update();
            tNode.Expand();
        }

        /// <summary>
        /// The open project; null when the summary holds none.
        /// </summary>
        [Browsable(false)]
        public ProjectCtrl Project { get; }

        /// <summary>
        /// The data loggers of the open project; null when no project is open.
        /// </summary>
        [Browsable(false)]
        public WDataLoggers DataLoggersNode { get; }
    }
}
