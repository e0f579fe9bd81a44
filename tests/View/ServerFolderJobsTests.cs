using System;
using System.IO;
using System.Linq;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Transport;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.View
{
    /// <summary>
    /// A logger's files on a server and in a folder (J31 to J33): the calls the menu handlers
    /// make, with the server or folder their dialogs hand on.
    /// </summary>
    public class ServerFolderJobsTests
    {
        private static Guid GuidOf(string file) => new Guid(File.ReadAllBytes(file).Skip(16).Take(16).ToArray());

        private static string[] Sorted(params string[] names) => names.OrderBy(n => n, StringComparer.Ordinal).ToArray();

        private static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        [Fact]
        public void J31_NewTransportConfigurationLandsOnTheOldServer()
        {
            using (LocalFtpServer ftp = new LocalFtpServer())
            {
                DataLoggerCtrl logger = CardJobsTests.FirstLogger(new Project(), "1001-CAN2L", eLoggerType.Art1130101);
                TransportConfigsCtrl tconfigs = ((ProjectCtrl)logger.Parent).TConfigs;
                foreach (TransportConfigCtrl server in new[] { tconfigs.DefaultTransportConfig, tconfigs.CreateTConfig("New", eProjectType.FleetNetwork) })
                {
                    server.FtpPort = (uint)ftp.Port;
                    server.FtpUsername = "user";
                    server.FtpPassword = "pw";
                    server.FtpBasePath = "/" + server.Name.ToUpperInvariant();
                }
                TransportConfigCtrl old = tconfigs.DefaultTransportConfig;
                logger.CurrentTConfig = tconfigs.TransportConfigs.Single(t => t.Name == "New");

                // VDataLogger.miMoveFtp_Click with the old configuration DSelectOldNewFtp hands on.
                Assert.True(logger.UploadTransportConfiguration(true, true, old));

                string file = Path.Combine(ftp.Root, "UPLOAD", "1001-CAN2L", "immediate", "TRANSPORT.CFG");
                Assert.Equal(logger.EffectiveTConfig.Uuid, GuidOf(file));
                Assert.Contains("basePath>NEW<", File.ReadAllText(file));
                Assert.False(Directory.Exists(Path.Combine(ftp.Root, "NEW")));
            }
        }

        [Fact]
        public void J32_UpdatePackagesOfAnSslLoggerInAFolder()
        {
            string folder = NewFolder();
            try
            {
                DataLoggerCtrl logger = CardJobsTests.FirstLogger(new Project(), "100-CAN2L", eLoggerType.Art1351501);

                Assert.True(logger.SaveMeasureConfiguration(folder, true));
                Assert.True(logger.SaveTransportConfiguration(folder, true));

                Assert.Equal(Sorted("CFG_" + logger.EffectiveConfig.ConfGuid.ToUpperInvariant() + ".VELMERIX", "TRC_" + logger.EffectiveTConfig.Uuid.ToString().ToUpperInvariant() + ".VELMERIX"),
                    Sorted(Directory.GetFiles(folder).Select(Path.GetFileName).ToArray()));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void J33_ConfigurationFilesExportedToAFolder()
        {
            string folder = NewFolder();
            try
            {
                DataLoggerCtrl logger = CardJobsTests.FirstLogger(new Project(), "1001-CAN2L", eLoggerType.Art1130101);

                Assert.True(logger.ExportConfigurationDir(folder, true, true, true));

                string conf = "1001-CAN2L_" + logger.EffectiveConfig.ConfGuid.ToUpperInvariant();
                Assert.Equal(Sorted(conf + "_LOGGERCONFIG.VELMERIX", conf + "_METACONFIG.VELMERIX", "1001-CAN2L_" + logger.EffectiveTConfig.Uuid.ToString().ToUpperInvariant() + "_TRANSPORTCONFIG.VELMERIX"),
                    Sorted(Directory.GetFiles(folder).Select(Path.GetFileName).ToArray()));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
