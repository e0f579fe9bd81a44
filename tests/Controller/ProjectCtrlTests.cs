using System;
using System.Linq;
using System.Resources;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.DataLogger;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Transport;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Controller
{
    /// <summary>
    /// A project's loggers, upload paths and checks, in the controller tree the program opens.
    /// </summary>
    public class ProjectCtrlTests
    {
        private static readonly ResourceManager Res = new ResourceManager(typeof(ProjectsCtrl));

        internal static ProjectCtrl Open(Project project)
        {
            ProjectSummary summary = new ProjectSummary();
            summary.Projects.Add(project);
            return CompleteControl.GetInstance().OpenSummary(summary).Projects.Projects.Single();
        }

        internal static ProjectCtrl NewProject()
        {
            return CompleteControl.GetInstance().OpenSummary(new ProjectSummary()).Projects.CreateProject("Fleet", "Fleet.PRJ");
        }

        private static string Check(string serial, ProjectCtrl project, object logger, out string result)
        {
            result = serial;
            return ProjectCtrl.CheckLoggerSerNr(ref result, project, logger);
        }

        [Fact]
        public void CheckLoggerSerNrRules()
        {
            ProjectCtrl project = Open(new Project { Name = "Fleet" });
            DataLoggerCtrl taken = project.CreateLogger("500-can2l", eLoggerType.Art1130101);
            // The serial is kept as the duplicate check reads it, and the new logger is to be saved.
            Assert.Equal("500-CAN2L", taken.SerialNum);
            Assert.True(CompleteControl.GetInstance().Modified);

            Assert.Equal(Res.GetString("ErrLogEmpty"), Check("", project, null, out _));
            foreach (string bad in new[] { "abc", "0", "65531", "1-CAN2L-x" })
                Assert.Equal(Res.GetString("ErrLogFormat"), Check(bad, project, null, out _));

            // The suffix is made canonical, and a missing or unknown one follows the logger's family.
            Assert.Null(Check("0042-can2l", project, null, out string sn));
            Assert.Equal("42-CAN2L", sn);
            Assert.Null(Check("42", project, eLoggerType.Art1270404, out sn));
            Assert.Equal("42-UC3DL", sn);
            Assert.Null(Check("42-XYZ", project, new UC3L1270404(), out sn));
            Assert.Equal("42-UC3DL", sn);

            Assert.Equal(Res.GetString("ErrLogDup"), Check("500-can2l", project, eLoggerType.Art1130101, out _));
            Assert.Null(Check("500-CAN2L", project, taken.Model, out _));
        }

        [Fact]
        public void CreateLoggersNumbersUpAndSkipsTakenSerials()
        {
            ProjectCtrl project = NewProject();
            project.CreateLogger("101-CAN2L", eLoggerType.Art1130101);

            var created = project.CreateLoggers("100-CAN2L", 3, eLoggerType.Art1130101);
            Assert.Equal(new[] { "100-CAN2L", "102-CAN2L" }, created.Select(l => l.SerialNum));
            Assert.Equal("VIN_100-CAN2L", created[0].Vin);
            Assert.Equal(3, ((Project)project.Model).DataLogger.Count);
            Assert.Null(project.CreateLoggers("99-CAN2L", 1, eLoggerType.Art1130101));
            Assert.Null(project.CreateLoggers("100", 1, eLoggerType.Art1130101));
        }

        [Fact]
        public void FindUploadPathBranches()
        {
            var folder = StorageFactory<IDataStorage>.GetStorage("velmerix.file:////tmp/upload");
            var server = StorageFactory<IStorageServer>.GetStorage("ftp://127.0.0.1/DATA/");
            server.UserName = "user";
            server.Password = "p@ss";
            Conversion toFolder = new Conversion { Name = "Folder", UploadPath = { DataStorage = folder } };
            Conversion toServer = new Conversion { Name = "Server", UploadPath = { DataStorage = server } };
            Conversion fromSource = new Conversion { Name = "Source", Source = { DataStorage = folder } };
            Conversion none = new Conversion { Name = "None" };
            Project model = new Project { DefaultConversion = toFolder };
            foreach (Conversion c in new[] { toFolder, toServer, fromSource, none })
                model.Conversions.Add(c);
            ProjectCtrl project = Open(model);
            DataLoggerCtrl logger = project.CreateLogger("100-CAN2L", eLoggerType.Art1130101);

            Assert.Equal(Res.GetString("FupNoValidID"), project.FindUploadPath("", true, out Uri path));
            Assert.Equal(string.Format(Res.GetString("FupNotInProject"), "9-CAN2L"), project.FindUploadPath("9-CAN2L", true, out path));

            Assert.Null(project.FindUploadPath("100-can2l", false, out path));
            Assert.Equal(folder.Location, path);

            logger.CurrentConversion = project.Convs.Convs.Single(c => c.Name == "Server");
            Assert.Null(project.FindUploadPath(logger, false, out path));
            Assert.Equal("ftp://user:p%40ss@127.0.0.1/DATA/", path.AbsoluteUri);

            logger.CurrentConversion = project.Convs.Convs.Single(c => c.Name == "None");
            Assert.Equal(Res.GetString("FupNoUploadPath"), project.FindUploadPath(logger, false, out path));
            Assert.Equal(Res.GetString("FupNoRemoteTransp"), project.FindUploadPath(logger, true, out path));

            logger.CurrentConversion = project.Convs.Convs.Single(c => c.Name == "Source");
            Assert.Null(project.FindUploadPath(logger, true, out path));
            Assert.Equal(folder.Location, path);

            // With a network transport the loggers' own server is the upload path.
            logger.CurrentConversion = project.Convs.Convs.Single(c => c.Name == "None");
            logger.CurrentTConfig = project.TConfigs.CreateTConfig(null, eProjectType.FleetNetwork);
            Assert.Null(project.FindUploadPath(logger, true, out path));
            Assert.Equal("ftp://User:Pass@127.0.0.1/LOGGER/", path.AbsoluteUri);

            model.DefaultConversion = null;
            logger.CurrentConversion = null;
            Assert.Equal(Res.GetString("FupNoConversion"), project.FindUploadPath(logger, true, out path));
        }

        [Fact]
        public void LoggerTypeChangeSwapsTheModel()
        {
            ProjectCtrl project = NewProject();
            DataLoggerCtrl logger = project.CreateLogger("100-CAN2L", eLoggerType.Art1130101);
            logger.Vin = "WVW123";

            logger.LoggerType = eLoggerType.Art1270404;

            UC3L1270404 swapped = Assert.IsType<UC3L1270404>(logger.Model);
            Assert.Equal("100-UC3DL", swapped.SerNo);
            Assert.Equal("WVW123", swapped.Vin);
            Assert.Same(swapped, ((Project)project.Model).DataLogger.Single());
            Assert.True(logger.IsUniCan3);

            Assert.True(project.DeleteLogger(logger));
            Assert.Empty(((Project)project.Model).DataLogger);

            // A serial typed before the type was read takes the suffix of the logger's family.
            DataLoggerCtrl uc3 = project.CreateLogger("200-UC3DL", eLoggerType.Art1270404);
            uc3.SerialNum = "201";
            Assert.Equal("201-UC3DL", uc3.SerialNum);
        }

        [Fact]
        public void LoggerCheckReportsMissingConfigurations()
        {
            ProjectCtrl project = NewProject();
            DataLoggerCtrl logger = project.CreateLogger("100-CAN2L", eLoggerType.Art1130101);
            var incidents = new NotificationCollection();

            logger.CheckErrors(incidents);

            Assert.Equal(new[] { 9300, 9301, 9302 }, incidents.Select(n => n.Code).Take(3));
            Assert.Equal(Notification.eSeverity.Error, incidents.GetMaxSeverity(Notification.eSeverity.Error));
            Assert.Contains("100-CAN2L", incidents.First().ErrText);

            // With a configuration of its own the logger no longer reports one missing.
            logger.CurrentConfig = CompleteControl.GetInstance().Summary.Configs.CreateConfig("Config", eLoggerType.Art1130101);
            incidents = new NotificationCollection();
            logger.CheckErrors(incidents);
            Assert.DoesNotContain(incidents, n => n.Code == 9300);

            // A logger without licence and instrumentation data is checked against an upload too.
            ((IDataLogger)logger.Model).Licenses = null;
            ((IDataLogger)logger.Model).Instrumentation = null;
            logger.CurrentTConfig = project.TConfigs.CreateTConfig(null, eProjectType.FleetNetwork);
            incidents = new NotificationCollection();
            logger.CheckErrors(incidents);
            Assert.DoesNotContain(incidents, n => n.Code == 9358);
        }

        [Fact]
        public void ProjectCheckReportsTransportConfigurationsBeforeLoggers()
        {
            ProjectCtrl project = NewProject();
            project.CreateLogger("100-CAN2L", eLoggerType.Art1130101);
            project.TConfigs.CreateTConfig(null, eProjectType.FleetNetwork).TrEnd = false;
            var incidents = new NotificationCollection();

            project.CheckErrors(incidents);

            var codes = incidents.Select(n => n.Code).ToList();
            Assert.True(codes.IndexOf(9510) >= 0 && codes.IndexOf(9510) < codes.IndexOf(9300));
            incidents.SetMinSeverity(Notification.eSeverity.Error);
            Assert.All(incidents, n => Assert.Equal(Notification.eSeverity.Error, n.Severity));
        }
    }
}
