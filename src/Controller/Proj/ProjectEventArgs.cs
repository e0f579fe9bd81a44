/*
 * Event data that carries the project controller an event is about, set once when it is built.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    public class ProjectEventArgs : EventArgs
    {
        public ProjectEventArgs(ProjectCtrl project)
        {
            Project = project;
        }

        public ProjectCtrl Project { get; }
    }
}
