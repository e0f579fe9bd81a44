using System.Linq;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.Gui.View.Wizards;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.View
{
    /// <summary>
    /// The new-project and new-logger wizards hand the controllers what they accept.
    /// </summary>
    public class NewProjectWzTests
    {
        private static ProjectsCtrl Summary(params Project[] projects)
        {
            ProjectSummary summary = new ProjectSummary();
            foreach (Project p in projects)
                summary.Projects.Add(p);
            return CompleteControl.GetInstance().OpenSummary(summary).Projects;
        }

        /// <summary>
        /// Clicks Next / Finish until the wizard is done; false when it cannot go on.
        /// </summary>
        private static bool Finish(Form wizard)
        {
            for (int i = 0; i < 5 && wizard.DialogResult != DialogResult.OK; i++)
            {
                if (wizard.AcceptButton == null)
                    return false;
                wizard.AcceptButton.PerformClick();
            }
            return wizard.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// The transfer values as VProjects.miNewPrj_Click copies them.
        /// </summary>
        private static void CopyTransfer(NewProjectWz w, TransportConfigCtrl tcfCtrl)
        {
            tcfCtrl.TrStartUp = w.LgTrStartUp;
            if (w.LgTrStartUp)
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
            // Target is obsolete (multi-projects only), as VProjects is.
#pragma warning disable CS0618
            tcfCtrl.Target = w.LgServerUri;
#pragma warning restore CS0618
            tcfCtrl.FileSize = w.LgFileSize;
        }

        /// <summary>
        /// A control of one of the wizard's pages, as the user reaches it.
        /// </summary>
        private static T Find<T>(NewProjectWz w, string name) where T : Control
        {
            return (T)w.Pages.SelectMany(p => p.Controls.Find(name, true)).Single();
        }

        [Fact]
        public void FleetNetworkValuesReachTheProjectAndItsTransportConfiguration()
        {
            ProjectsCtrl projectsCtrl = Summary();
            using (NewProjectWz w = new NewProjectWz(projectsCtrl))
            {
                w.Show();
                ComboBox prjType = Find<ComboBox>(w, "cbPrjType");
                for (int i = 0; w.ProjectType != eProjectType.FleetNetwork; i++)
                    prjType.SelectedIndex = i;
                Find<TextBox>(w, "tbStartSN").Text = "200";
                Find<NumericUpDown>(w, "numCount").Value = 2;
                Find<CheckBox>(w, "cbStartUp").Checked = true;
                Find<NumericUpDown>(w, "numStartDel").Value = 30;
                Find<TextBox>(w, "tbUri").Text = "ftp://logger:secret@127.0.0.1:2121/fleet/";
                Assert.True(Finish(w));

                // VProjects.miNewPrj_Click without the tree nodes
                ProjectCtrl prjCtrl = projectsCtrl.CreateProject(w.ProjectName, w.ProjectFile);
                prjCtrl.CreateLoggers(w.StartSN, w.Count, w.LoggerType);
                TransportConfigCtrl fleet = null;
                if (w.ProjectType == eProjectType.FleetNetwork)
                    CopyTransfer(w, fleet = prjCtrl.TConfigs.CreateTConfig(prjCtrl.TConfigs.GetNewTConfigName(), w.ProjectType));

                Assert.Equal("Project.PRJ", ((Project)prjCtrl.Model).FileName);
                Assert.Equal(new[] { "200", "201" }, prjCtrl.Loggers.Select(l => l.SerialNum.Split('-')[0]));
                Assert.All(prjCtrl.Loggers, l => Assert.Equal(w.LoggerType, l.LoggerType));
                Assert.True(fleet.TrStartUp);
                Assert.Equal(30u, fleet.StartUpTime);
                Assert.True(fleet.TrEnd);
                Assert.Equal("ftp://logger:secret@127.0.0.1:2121/fleet/", fleet.TargetCred.ToString());
                w.Close();
            }
        }

        [Fact]
        public void FileNameThatProjectsCtrlRefusesKeepsTheWizardFromFinishing()
        {
            // The new name "Project" is free, but its file name is taken (case ignored).
            ProjectsCtrl projectsCtrl = Summary(new Project { Name = "Other", FileName = "project.prj" });
            using (NewProjectWz w = new NewProjectWz(projectsCtrl))
            {
                w.Show();
                Assert.False(Finish(w));
                Assert.Null(projectsCtrl.CreateProject(w.ProjectName, w.ProjectFile));
                w.Close();
            }
        }

        [Fact]
        public void NewLoggerWzOffersTheFamilyAndGivesTheSerialItsSuffix()
        {
            ProjectCtrl project = Summary(new Project { Name = "Fleet", FileName = "Fleet.PRJ" }).Projects.Single();
            using (NewLoggerWz dlg = new NewLoggerWz(false) { Count = 3, LoggerType = eLoggerType.Art1270404, SerNo = "100-CAN2L" })
            {
                dlg.Show();
                Assert.True(Finish(dlg));
                var loggers = project.CreateLoggers(dlg.SerNo, dlg.Count, dlg.LoggerType);
                Assert.Equal(new[] { "100-UC3DL", "101-UC3DL", "102-UC3DL" }, loggers.Select(l => l.SerialNum));
                Assert.All(loggers, l => Assert.Equal(eLoggerType.Art1270404, l.LoggerType));
                dlg.Close();
            }

            // A type outside the SSL family is not offered for an SSL transport configuration.
            using (NewLoggerWz dlg = new NewLoggerWz(true) { LoggerType = eLoggerType.Art1270404 })
                Assert.True(LoggerFamiliyAttribute.IsIav(dlg.LoggerType));
        }
    }
}
