using System.IO;

using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Controller
{
    /// <summary>
    /// A project logger and the connected (simulated) loggers.
    /// </summary>
    public class DataLoggerCtrlTests
    {
        [Fact]
        public void DeviceListHoldsTheConnectedLoggersAndMarksNewOnes()
        {
            using (SimLoggers sim = new SimLoggers())
            {
                CompleteControl.InvalidateDeviceInfoList();
                var dev = CompleteControl.DeviceInfoList["1002-UC3DL"];
                Assert.Equal("COM4", dev.Port);
                Assert.Equal(3u, dev.DeviceType);
                Assert.Equal(2, dev.Capabilities[88].Count);
                Assert.False(dev.IsNew);
                Assert.Equal(3, CompleteControl.PortTable.Rows.Count);

                Assert.False(CompleteControl.RefreshDeviceInfoList());
                Directory.Move(Path.Combine(sim.Root, "COM5"), Path.Combine(sim.Root, "COM6"));
                File.WriteAllText(Path.Combine(sim.Root, "COM6", "device.txt"), File.ReadAllText(Path.Combine(sim.Root, "COM6", "device.txt")).Replace("1003-CAN2L", "1004-CAN2L"));
                Assert.True(CompleteControl.RefreshDeviceInfoList());
                Assert.True(CompleteControl.DeviceInfoList["1004-CAN2L"].IsNew);
                Assert.False(CompleteControl.DeviceInfoList.ContainsKey("1003-CAN2L"));
                CompleteControl.InvalidateDeviceInfoList();
            }
        }

        [Fact]
        public void ConfigurationIsWrittenToTheLoggerOverUsb()
        {
            using (SimLoggers sim = new SimLoggers())
            {
                ProjectCtrl project = ProjectCtrlTests.NewProject();
                DataLoggerCtrl logger = project.CreateLogger("1001-CAN2L", eLoggerType.Art1130101);
                logger.CurrentConfig = CompleteControl.GetInstance().Summary.Configs.CreateConfig("Config", eLoggerType.Art1130101);

                Assert.Null(logger.ExportConfigurationUsb("velmerix.uc2p:///3", true, false, false));
                Assert.True(File.Exists(Path.Combine(sim.Card("COM3"), "MEASURE.CFG")));

                // A logger the project protects is refused on a device without a key.
                DataLoggerCtrl uc3 = project.CreateLogger("1002-UC3DL", eLoggerType.Art1270404);
                uc3.CurrentConfig = logger.CurrentConfig;
                uc3.DeviceEncrypted = true;
                Assert.Equal(9371, uc3.ExportConfigurationUsb("velmerix.uc2p:///4", true, false, false).Code);
                Assert.False(File.Exists(Path.Combine(sim.Card("COM4"), "MEASURE.CFG")));
            }
        }
    }
}
