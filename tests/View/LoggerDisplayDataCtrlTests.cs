using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Display;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Tests.Controller;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.View
{
    /// <summary>
    /// The live values of the connected UniCAN 3 (COM4) as the measurement window reads them.
    /// </summary>
    public class LoggerDisplayDataCtrlTests
    {
        [Fact]
        public void ReadsTheUniCan3State()
        {
            using (new SimLoggers())
            {
                // The list is cleared first so that it is read from these simulated loggers and
                // not left over from an earlier test.
                CompleteControl.InvalidateDeviceInfoList();
                ProjectCtrl project = ProjectCtrlTests.NewProject();
                using (LoggerDisplayDataCtrl data = new LoggerDisplayDataCtrl(project.CreateLogger("1002-UC3DL", eLoggerType.Art1270404)))
                {
                    Assert.Equal(eConnectionStatus.Running, data.ConnectionStatus);
                    Assert.Equal(CLDeviceStartReason.Ignition, data.MeasureState[eMeasureStateId.StartReason]);
                    Assert.Equal(eCLNetworkStatusCode.EPC_CONNECTED, data.NetworkStatus);
                    // 524288 bytes is 512 × 1024, or 512 KiB, in the first recording group.
                    Assert.Equal(524288u, data.RecordingGroups[0].DataSize);
                }
                // No simulated logger has this serial, so it reads as disconnected with no measure
                // state.
                using (LoggerDisplayDataCtrl data = new LoggerDisplayDataCtrl(project.CreateLogger("900-UC3DL", eLoggerType.Art1270404)))
                {
                    Assert.Equal(eConnectionStatus.Disconnected, data.ConnectionStatus);
                    Assert.Empty(data.MeasureState);
                }
                CompleteControl.InvalidateDeviceInfoList();
            }
        }
    }
}
