/*
 * Checks the configuration files written for a logger. One recording configuration gives different
 * GUIDs for the two logger types. A transport file is written only once the project has an active
 * transport configuration. Each test gets a fresh random temporary folder as its card, and Dispose
 * deletes it with its contents.
 */
using System;
using System.IO;
using System.Linq;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.DataLogger;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Base
{
    /// <summary>
    /// The configuration files a logger reads, written to a card folder.
    /// </summary>
    public class LoggerConfigTests : IDisposable
    {
        private readonly string card = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose() => Directory.Delete(card, true);

        [Fact]
        public void UniCan3GetsAnotherFormatOfTheSameConfiguration()
        {
            Project project = new Project { Configuration = new RecordingConfiguration { Name = "Standard" } };
            // GuidOf builds a Rec09 overview for each logger, so the same project and the same
            // configuration still give UC2P1130101 and UC3L1270404 different GUIDs.
            Assert.NotEqual(GuidOf(new UC2P1130101 { Project = project }), GuidOf(new UC3L1270404 { Project = project }));
            // For a bare UC2P1130101 with no project, the factory returns no IMeasureCreator.
            Assert.Null(LoggerConfigCreatorFactory<IMeasureCreator>.Get(new UC2P1130101()));
        }

        [Fact]
        public void TransportConfigurationFallsBackToTheProjects()
        {
            Project project = new Project();
            IDataLogger logger = new UC2P1130101 { Project = project };
            // The logger has no transport of its own and the project has no active one yet, so no
            // creator is returned.
            Assert.Null(LoggerConfigCreatorFactory<ITransportCreator>.Get(logger));

            project.ActiveTransportConfiguration = new TransportConfiguration { Uuid = Guid.NewGuid() };
            ITransportCreator creator = LoggerConfigCreatorFactory<ITransportCreator>.Get(logger);
            creator.ImmediateUpdate = true;
            creator.WriteConfiguration("velmerix.file:///" + card);
            byte[] file = File.ReadAllBytes(Path.Combine(card, "TRANSPORT.CFG"));
            // In TRANSPORT.CFG, byte 5 holds the configuration type Rec11 and byte 6 is expected
            // to be 1.
            Assert.Equal((byte)ConfigurationType.Rec11, file[5]);
            Assert.Equal(1, file[6]);
            // Bytes 16 to 31 hold the UUID of the active transport configuration, in the byte
            // order the Guid(byte[]) constructor reads.
            Assert.Equal(project.ActiveTransportConfiguration.Uuid, new Guid(file.Skip(16).Take(16).ToArray()));
        }

        private static Guid GuidOf(IDataLogger logger)
        {
            using (Rec09Creator creator = new Rec09Creator())
            {
                // CanHandle runs before GetRec09Overview so that the creator works on this logger;
                // creator and overview are both disposed.
                creator.CanHandle(logger);
                using (Rec09Overview overview = creator.GetRec09Overview())
                    return overview.Guid;
            }
        }
    }
}
