using System;
using System.IO;
using System.Linq;

using DE.Velmerix.UniConf.Gui.Controller.Stp;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Controller
{
    /// <summary>
    /// The logger on the USB port: identity and licences through the service protocol, and the
    /// licence and instrumentation blocks.
    /// </summary>
    public class StpTests
    {
        /// <summary>
        /// The simulated loggers exist only inside the outer using block, and the inner one
        /// disposes the protocol object before they go.
        /// </summary>
        [Fact]
        public void IdentifyAndReadLicensing()
        {
            using (new SimLoggers())
            using (var stp = new UniCAN2Stp())
            {
                stp.Connect("COM4");
                Assert.True(stp.Connected);
                Assert.True(stp.ReadDeviceName(out string name));
                Assert.Equal("UniCAN 3", name);
                // The two discarded values are not checked here; only version, type, serial and
                // the encryption flag are.
                Assert.True(stp.IdentifyDevice(out uint fwVersion, out uint deviceType, out uint fwBuild, out string ser, out _, out _, out bool encrypted));
                Assert.Equal(0x0302u, fwVersion);
                Assert.Equal(3u, deviceType);
                Assert.Equal("1002-UC3DL", ser);
                Assert.False(encrypted);
                var lic = new LicenseInfo(stp.GetLicensing());
                Assert.Equal(8, lic.NumChannelGrps);
                // The interface flags reach past eight: the first eight are licensed and the ninth
                // is not.
                Assert.True(lic.CanIntfs.Take(8).All(c => c));
                Assert.False(lic.CanIntfs[8]);

                // A port with no logger leaves Connected false, and the licensing read then parses
                // to zero channel groups instead of throwing.
                stp.Connect("COM9");
                Assert.False(stp.Connected);
                Assert.Equal(0, new LicenseInfo(stp.GetLicensing()).NumChannelGrps);
            }
        }

        [Fact]
        public void LicenceAndInstrumentationKeepTheirValuesInTheirBytes()
        {
            // A round trip through Bindata must keep every field, including a single interface
            // flag beyond the eighth.
            var lic = new LicenseInfo { NumChannelGrps = 6, HasProtJ1939_2 = true, SupportYear = 2027, HistogramSize = 300 };
            lic.CanIntfs[9] = true;
            var back = new LicenseInfo(lic.Bindata);
            // back is a separate instance, so this compares by LicenseInfo's own equality.
            Assert.Equal(lic, back);
            Assert.True(back.HasProtJ1939_2 && back.CanIntfs[9] && !back.CanIntfs[8]);
            Assert.Equal(2027u, back.SupportYear);
            Assert.Equal(300, back.HistogramSize);

            // With the alarm set and the battery clear, RtcFeatures reads back as 3; Ethernet 3
            // turns on HasMEthernet.
            var ins = new InstrumentationInfo { LogType = (int)eInstrumentation.LLX, HasRtcAlarm = true, HasRtcBattery = false, Ethernet = 3 };
            var insBack = new InstrumentationInfo(ins.Bindata);
            Assert.Equal(3, insBack.RtcFeatures);
            Assert.True(insBack.HasMEthernet);
            Assert.Equal((int)eInstrumentation.LLX, insBack.LogType);
            bool modified = false;
            // Subscribing after construction means only the IsDch change below can raise the
            // event.
            insBack.Modified += (s, e) => modified = true;
            insBack.IsDch = true;
            Assert.True(modified);
            Assert.NotEqual(ins, insBack);
        }

        [Fact]
        public void LicenceFileBecomesItsBinaryForm()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // Lines starting with '#' are skipped; the rest are key=value pairs.
            File.WriteAllLines(Path.Combine(dir, "a.lic"), new[] { "# licence", "SerialNo=1002-UC3DL", "Licensing=FF00 0808 0404 0000 001B 0000 0000 0000" });
            var file = new LicenseFile();
            Assert.True(file.Load(Path.Combine(dir, "a.lic")));
            Assert.True(file.WriteBinaryLicense(Path.Combine(dir, "a.bin")));
            Assert.Equal(8, new LicenseInfo(File.ReadAllBytes(Path.Combine(dir, "a.bin"))).NumMessageGrps);
            // A Licensing value this short makes Load fail.
            File.WriteAllText(Path.Combine(dir, "b.lic"), "Licensing=FF00");
            Assert.False(file.Load(Path.Combine(dir, "b.lic")));
            // A missing file gives false, not an exception.
            Assert.False(file.Load(Path.Combine(dir, "none.lic")));
            Directory.Delete(dir, true);
        }
    }
}
