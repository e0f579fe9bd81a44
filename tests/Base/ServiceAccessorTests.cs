/*
 * Runs a DnvService on a free local port and drives it through ServiceAccessor. Start, finalize
 * and stop must change the per-user state on the server, and a repeated start or stop must be
 * refused. A second test writes a ConverterConfig with two loggers to a temporary XML file and
 * reads the file back as XML.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using DE.Velmerix.UniConf.Base.Basics;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.Configuration;
using DE.Velmerix.UniConf.Base.Model.DataLogger;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataConversion;

using DnvServer;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Base
{
    /// <summary>
    /// The client of the remote conversion service against the stand-in server, and the
    /// converter configuration export.
    /// </summary>
    public class ServiceAccessorTests
    {
        [Fact]
        public void ClientSetsTheServerState()
        {
            var service = new DnvService();
            // Port 0 lets the system choose a free port, and Start returns the port in use.
            int port = service.Start(0);
            try
            {
                // The user part of the URI, tester, is the name the server keeps its state under.
                using (var acc = new ServiceAccessor(new Uri("velmerix.dnv://tester@127.0.0.1:" + port + "/")))
                {
                    Assert.True(acc.StartConversion());
                    Assert.True(service.IsRunning("tester"));
                    // A second start while a conversion runs returns false.
                    Assert.False(acc.StartConversion());
                    // Finalize sends the loggers' serial numbers, which the server records in the
                    // order given.
                    Assert.True(acc.Finalize(new Collection<IDataLogger>
                    {
                        new UC2P1130101 { SerNo = "1001-CAN2L" },
                        new UC2P1130101 { SerNo = "1003-CAN2L" },
                    }));
                    Assert.Equal(new[] { "1001-CAN2L", "1003-CAN2L" }, service.Finalized("tester"));
                    Assert.True(acc.StopConversion());
                    Assert.False(service.IsRunning("tester"));
                    // Stopping again once stopped returns false, like a repeated start.
                    Assert.False(acc.StopConversion());
                }
                // The constructor rejects a URI with a scheme other than the service's with
                // ArgumentException.
                Assert.Throws<ArgumentException>(() => new ServiceAccessor(new Uri("http://127.0.0.1:" + port + "/")));
            }
            finally
            {
                // The service is stopped in finally so that the port is released even when an
                // assertion fails.
                service.Stop();
            }
        }

        [Fact]
        public void ExportListsTheLoggers()
        {
            // The factory chooses the configuration type from the version, and for 1.0 it must be
            // a ConverterConfig.
            var conv = ConfigurationFactory.Get(new VelmerixVersion { VersionString = "1.0" }) as ConverterConfig;
            Assert.NotNull(conv);
            conv.Add(new UC2P1130101 { SerNo = "1001-CAN2L", Configuration = new RecordingConfiguration { Name = "Own" } });
            conv.Add(new UC2P1130101 { SerNo = "1003-CAN2L" });
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            try
            {
                // Write takes a file URI and returns true on success.
                Assert.True(conv.Write(new Uri(file)));
                XElement root = XDocument.Load(file).Root;
                Assert.Equal("1.0", (string)root.Attribute("Version"));
                // Each added logger becomes one Logger element, in order of adding.
                Assert.Equal(new[] { "1001-CAN2L", "1003-CAN2L" }, root.Elements("Logger").Select(l => (string)l.Attribute("SerNo")));
                // The Type attribute holds the class name, and Configuration holds the name of the
                // logger's recording configuration.
                Assert.Equal("UC2P1130101", (string)root.Element("Logger").Attribute("Type"));
                Assert.Equal("Own", (string)root.Element("Logger").Attribute("Configuration"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
