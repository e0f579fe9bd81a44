/*
 * Tests DFtpGroupUpload on a project whose default conversion writes uploads into a temporary
 * folder. UploadingToFolder builds that project model, and CardJobsTests reuses it. Three loggers
 * are set up, the last one with a local transport configuration. RunUploads returns one result per
 * logger, in the loggers' order.
 */
using System.IO;
using System.Linq;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Tests.Controller;
using DE.Velmerix.UniConf.Gui.View.Components;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.View
{
    /// <summary>
    /// The group upload of a project's loggers to the upload path of its conversion (a folder).
    /// </summary>
    public class DFtpGroupUploadTests
    {
        /// <summary>
        /// A project whose default conversion, with a service and an upload path, takes the
        /// loggers' uploads into the folder.
        /// </summary>
        internal static Project UploadingToFolder(string folder)
        {
            Conversion conversion = new Conversion
            {
                Name = "Folder",
                Dnv = new DnvAddress { Host = "127.0.0.1", Port = 7000 },
                UploadPath = { DataStorage = StorageFactory<IDataStorage>.GetStorage("velmerix.file:///" + folder) }
            };
            Project model = new Project { DefaultConversion = conversion };
            model.Conversions.Add(conversion);
            return model;
        }

        [Fact]
        public void UploadsOncePerLoggerAndReportsTheLoggerWithoutNetworkAsFailed()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                ProjectCtrl project = ProjectCtrlTests.Open(UploadingToFolder(folder));
                project.CreateLogger("100-CAN2L", eLoggerType.Art1130101);
                project.CreateLogger("101-CAN2L", eLoggerType.Art1130101);
                DataLoggerCtrl local = project.CreateLogger("102-CAN2L", eLoggerType.Art1130101);
                project.CurrentConfig = CompleteControl.GetInstance().Summary.Configs.CreateConfig("Config", eLoggerType.Art1130101);
                project.TConfigs.CreateTConfig(null, eProjectType.FleetNetwork).SetAsDefault();
                // Only this logger gets a Local transport configuration instead of the
                // FleetNetwork default, and it is the one reported as false.
                local.CurrentTConfig = project.TConfigs.CreateTConfig(null, eProjectType.Local);

                using (DFtpGroupUpload dlg = new DFtpGroupUpload(project, 0, true, true, string.Empty))
                {
                    bool[] ok = dlg.RunUploads();

                    Assert.Equal(new[] { true, true, false }, ok);
                }
                // A repository folder may also appear and is left out; each network logger gets
                // its own folder.
                Assert.Equal(new[] { "100-CAN2L", "101-CAN2L" }, Directory.GetDirectories(folder).Select(Path.GetFileName).Where(n => n != "repository").OrderBy(n => n));
                // The configuration lands under immediate, while delayed stays empty.
                Assert.Single(Directory.GetFiles(Path.Combine(folder, "100-CAN2L", "immediate"), "MEASURE.CFG"));
                Assert.Empty(Directory.GetFiles(Path.Combine(folder, "100-CAN2L", "delayed")));
            }
            finally
            {
                // The folder exists only if an upload created it, so it is checked before
                // deletion.
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
