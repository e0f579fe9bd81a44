/*
 * Drives the card jobs of a logger against temporary simulated loggers. FirstLogger opens a
 * project with one logger, a measurement configuration and a default transport configuration. The
 * tests export these to a card folder or to the card of the connected logger, then read back the
 * GUIDs stored at bytes 16 to 31 of the written files. The all-cards test also checks the start
 * button of the card page and archives and uploads each logger's configuration. The encryption
 * test formats cards in the reader and in the logger.
 */
using System;
using System.IO;
using System.Linq;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation;
using DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Tests.Controller;
using DE.Velmerix.UniConf.Gui.View.Wizards;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.View
{
    /// <summary>
    /// The card jobs of a logger and of all loggers (J16, J17, J19): the calls the menu handlers and
    /// wizards make, with the card a card drive dialog hands on (a <c>velmerix.file</c> folder).
    /// </summary>
    public class CardJobsTests
    {
        /// <summary>
        /// The first logger of a project with a measurement configuration and a default transport
        /// configuration.
        /// </summary>
        internal static DataLoggerCtrl FirstLogger(Project model, string serial, eLoggerType type)
        {
            ProjectCtrl project = ProjectCtrlTests.Open(model);
            DataLoggerCtrl logger = project.CreateLogger(serial, type);
            // Set on the project, not on the logger; the tests take the GUIDs they expect from the
            // logger's EffectiveConfig and EffectiveTConfig.
            project.CurrentConfig = CompleteControl.GetInstance().Summary.Configs.CreateConfig("Config", type);
            project.TConfigs.CreateTConfig("Upload", eProjectType.FleetNetwork).SetAsDefault();
            return logger;
        }

        /// <summary>
        /// Skips the first 16 bytes and takes the next 16; a file shorter than 32 bytes gives fewer
        /// bytes, and the Guid constructor throws.
        /// </summary>
        private static Guid GuidOf(string file) => new Guid(File.ReadAllBytes(file).Skip(16).Take(16).ToArray());

        /// <summary>
        /// Whether the card page of the all-cards wizard lets the batch start with the card its
        /// drive picker selects first.
        /// </summary>
        private static bool StartEnabled()
        {
            // A new page with an empty collection on each call, disposed right after the button is
            // read, so each call builds the page anew.
            using (AllCardsCreatePg2 page = new AllCardsCreatePg2(new AllCardsCreateWz.CardsCreateCollection()))
                return page.Contents.Controls["btStart"].Enabled;
        }

        [Fact]
        public void J16_CardHoldsMeasureConfigurationWithItsGuidAndTransportConfiguration()
        {
            using (SimLoggers sim = new SimLoggers())
            {
                DataLoggerCtrl logger = FirstLogger(new Project(), "1001-CAN2L", eLoggerType.Art1130101);
                string card = Directory.CreateDirectory(Path.Combine(sim.Root, "card")).FullName;

                // The card of another logger's key is refused and stays without a configuration.
                string info = Path.Combine(card, DataStorage.MemoryCard.InfoFileName);
                // An info file with another serial and key check marks the card as another
                // logger's, so the export fails with code 600 and writes nothing.
                File.WriteAllLines(info, new[] { "SerialNo=9-UC3DL", "KeyCheck=0011223344556677" });
                Assert.Equal(600, logger.ExportMeasureConfiguration("velmerix.file:///" + card)?.Code);
                Assert.False(File.Exists(Path.Combine(card, "MEASURE.CFG")));
                // Without the info file the folder is a card the exports accept.
                File.Delete(info);

                Assert.Null(logger.ExportMeasureConfiguration("velmerix.file:///" + card));
                Assert.Null(logger.ExportTransportConfiguration("velmerix.file:///" + card));

                // ConfGuid is a string and is parsed first, while the Uuid of the transport
                // configuration is compared as it is.
                Assert.Equal(Guid.Parse(logger.EffectiveConfig.ConfGuid), GuidOf(Path.Combine(card, "MEASURE.CFG")));
                Assert.True(File.Exists(Path.Combine(card, "MEASURE.CFG_meta")));
                Assert.Equal(logger.EffectiveTConfig.Uuid, GuidOf(Path.Combine(card, "TRANSPORT.CFG")));

                // The card in the connected logger: the files reach it through the device library,
                // and the logger records again, so a USB write still works.
                string loggerCard = Directory.CreateDirectory(sim.Card("COM3")).FullName;
                // Stale content that the export must overwrite.
                File.WriteAllText(Path.Combine(loggerCard, "MEASURE.CFG"), "old");
                // Port 3 of velmerix.uc2p reaches the logger whose card is the COM3 folder.
                Assert.Null(logger.ExportMeasureConfiguration("velmerix.uc2p:///3"));
                Assert.Null(logger.ExportTransportConfiguration("velmerix.uc2p:///3"));
                // Ordinal sorting fixes the order of the listing; unlike the card folder, the card
                // in the logger gets no MEASURE.CFG_meta.
                Assert.Equal(new[] { "MEASURE.CFG", "TRANSPORT.CFG" }, Directory.GetFiles(loggerCard).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(Guid.Parse(logger.EffectiveConfig.ConfGuid), GuidOf(Path.Combine(loggerCard, "MEASURE.CFG")));
                Assert.Equal(logger.EffectiveTConfig.Uuid, GuidOf(Path.Combine(loggerCard, "TRANSPORT.CFG")));
                // A USB configuration write right after the card writes must still succeed.
                Assert.Null(logger.ExportConfigurationUsb("COM3", true, true, false));
            }
        }

        [Fact]
        public void J17_CardsOfTwoLoggersWithLocalArchiveAndUpload()
        {
            using (SimLoggers sim = new SimLoggers())
            {
                // Not created here; the uploads create it.
                string upload = Path.Combine(sim.Root, "upload");
                string archive = Directory.CreateDirectory(Path.Combine(sim.Root, "archive")).FullName;
                DataLoggerCtrl first = FirstLogger(DFtpGroupUploadTests.UploadingToFolder(upload), "1001-CAN2L", eLoggerType.Art1130101);
                // The parent is the project FirstLogger opened, and the loop uses it to add the
                // second logger.
                ProjectCtrl project = (ProjectCtrl)first.Parent;
                string card = Path.Combine(sim.Root, "card");

                // The batch starts only with a card that can be read.
                Environment.SetEnvironmentVariable("SIMLOGGER_CARDS", Path.Combine(sim.Root, "cards"));
                Assert.False(StartEnabled());
                Directory.CreateDirectory(Path.Combine(sim.Root, "cards", "CARD1"));
                Assert.True(StartEnabled());
                Environment.SetEnvironmentVariable("SIMLOGGER_CARDS", null);

                // AllCardsCreatePg2.ButtonStart_Click for each logger: a new card, then the
                // archive and the upload of the configuration.
                foreach (string serial in new[] { "1001-CAN2L", "1003-CAN2L" })
                {
                    DataLoggerCtrl logger = serial == first.SerialNum ? first : project.CreateLogger(serial, eLoggerType.Art1130101);
                    // Each logger gets an empty card, which is deleted at the end of the pass, so
                    // exactly three files are expected each time.
                    Directory.CreateDirectory(card);
                    Assert.Null(logger.ExportMeasureConfiguration("velmerix.file:///" + card));
                    Assert.Null(logger.ExportTransportConfiguration("velmerix.file:///" + card));
                    Assert.Equal(new[] { "MEASURE.CFG", "MEASURE.CFG_meta", "TRANSPORT.CFG" }, Directory.GetFiles(card).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));

                    string temp = Path.Combine(sim.Root, serial + ".tmp");
                    using (Rec09Creator creator = new Rec09Creator())
                    {
                        // CanHandle is the only call that hands the logger to the creator, so it
                        // stays before WriteConfiguration.
                        Assert.True(creator.CanHandle(logger.Model as IDataLogger));
                        // Writes the configuration to the temporary file and its _meta companion,
                        // which the archive copies take next.
                        creator.WriteConfiguration("velmerix.file:///" + temp);
                    }
                    // A ConfGuid of "abc-1" gives "ABC-1.VELMERIX", archived as CFG_ABC-1.VELMERIX
                    // and DNV_ABC-1.VELMERIX.
                    string name = logger.EffectiveConfig.ConfGuid.ToUpperInvariant() + ".VELMERIX";
                    File.Copy(temp, Path.Combine(archive, "CFG_" + name), true);
                    File.Copy(temp + "_meta", Path.Combine(archive, "DNV_" + name), true);
                    Assert.Equal(File.ReadAllBytes(Path.Combine(card, "MEASURE.CFG")), File.ReadAllBytes(Path.Combine(archive, "CFG_" + name)));

                    // Null means the path was found; uriRemote is where the storage accessor then
                    // writes the repository copy.
                    Assert.Null(project.FindUploadPath(logger, true, out Uri uriRemote));
                    using (IStorageAccessor acc = StorageAccessor.CreateStorageAccessor(uriRemote))
                    using (Stream content = File.OpenRead(temp))
                    {
                        Assert.True(acc.Prepare(logger.Model as IDataLogger));
                        acc.WriteRepository(content, ConfigurationType.Configuration, logger.EffectiveConfig.ConfGuid);
                    }
                    Directory.Delete(card, true);
                }

                // Two files rather than four: the copies overwrite, and the assertion holds when
                // both loggers carry the same configuration GUID; the single repository file rests
                // on the same.
                Assert.Equal(2, Directory.GetFiles(archive).Length);
                Assert.Equal(new[] { "1001-CAN2L", "1003-CAN2L", "repository" }, Directory.GetDirectories(upload).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Single(Directory.GetFiles(Path.Combine(upload, "repository"), "*", SearchOption.AllDirectories));
            }
        }

        [Fact]
        public void J19_EncryptedFormatInTheCardReaderAndInTheLogger()
        {
            using (SimLoggers sim = new SimLoggers())
            {
                DataLoggerCtrl logger = FirstLogger(new Project(), "1002-UC3DL", eLoggerType.Art1270404);
                logger.DeviceEncrypted = true;
                logger.DeviceEncrStrength = eEncryptionStrength.High;
                logger.DevicePassword = "secret1";
                string card = Directory.CreateDirectory(Path.Combine(sim.Root, "card")).FullName;
                // A recording that formatting must remove.
                File.WriteAllText(Path.Combine(card, "RECORD00.VELMERIX"), "recorded");

                // CfcFormatWz in the card reader: the card is the logger's, with the check of its key.
                Assert.Equal(Program.RC_FRM_OK, DataLoggerCtrl.FormatCard("velmerix.file:///" + card, 0, logger.PInfo()));
                Assert.Equal(new[] { "CARD.INF" }, Directory.GetFiles(card).Select(Path.GetFileName));
                Assert.Equal("1002-UC3DL", DataStorage.MemoryCard.ReadInfo(card)[DataStorage.MemoryCard.SerialNoKey]);
                // Derives key and IV from the same strength and password the logger carries, and
                // InitCard must accept the card with them.
                AesStream.DoHash(eEncryptionStrength.High, "secret1", null, out byte[] key, out byte[] iv);
                Assert.True(DataStorage.MemoryCard.InitCard("velmerix.file:///" + card, s => Tuple.Create(0, key, iv)));

                // CfcFormatWz in the logger: the card on the port of the connected logger.
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(sim.Card("COM4")).FullName, "RECORD00.VELMERIX"), "recorded");
                // The device list is read anew so that the logger is found with its port.
                CompleteControl.InvalidateDeviceInfoList();
                string port = CompleteControl.DeviceInfoList[logger.SerialNum].Port;
                Assert.Equal(Program.RC_FRM_OK, DataLoggerCtrl.FormatCard("velmerix.uc2p:///" + port.Substring(3), 0, logger.PInfo()));
                Assert.Empty(Directory.GetFiles(sim.Card("COM4")));
                Assert.Equal(Program.RC_FRM_ERROR, DataLoggerCtrl.FormatCard("velmerix.uc2p:///9", 0, logger.PInfo()));
                // Cleared again so a later test does not reuse the device list read from this
                // test's temporary loggers.
                CompleteControl.InvalidateDeviceInfoList();
            }
        }
    }
}
