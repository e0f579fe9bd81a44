using System;
using System.IO;
using System.Linq;

using DE.Velmerix.Library.U2Library;
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Stp;
using DE.Velmerix.UniConf.GuiBase.Utils;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Controller
{
    /// <summary>
    /// The logger on the USB port: identity and licences through the service protocol, the key,
    /// files sent to its card and firmware headers.
    /// </summary>
    public class StpTests
    {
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
                Assert.True(stp.IdentifyDevice(out uint type, out uint subtype, out uint fw, out string ser, out _, out _, out bool encrypted));
                Assert.Equal(0x0302u, type);
                Assert.Equal(3u, subtype);
                Assert.Equal("1002-UC3DL", ser);
                Assert.False(encrypted);
                var lic = new LicenseInfo(stp.GetLicensing());
                Assert.Equal(8, lic.NumChannelGrps);
                Assert.True(lic.CanIntfs.Take(8).All(c => c));
                Assert.False(lic.CanIntfs[8]);

                stp.Connect("COM9");
                Assert.False(stp.Connected);
                Assert.Equal(0, new LicenseInfo(stp.GetLicensing()).NumChannelGrps);
            }
        }

        [Fact]
        public void LicenceAndInstrumentationKeepTheirValuesInTheirBytes()
        {
            var lic = new LicenseInfo { NumChannelGrps = 6, HasProtJ1939_2 = true, SupportYear = 2027, HistogramSize = 300 };
            lic.CanIntfs[9] = true;
            var back = new LicenseInfo(lic.Bindata);
            Assert.Equal(lic, back);
            Assert.True(back.HasProtJ1939_2 && back.CanIntfs[9] && !back.CanIntfs[8]);
            Assert.Equal(2027u, back.SupportYear);
            Assert.Equal(300, back.HistogramSize);

            var ins = new InstrumentationInfo { LogType = (int)eInstrumentation.LLX, HasRtcAlarm = true, HasRtcBattery = false, Ethernet = 3 };
            var insBack = new InstrumentationInfo(ins.Bindata);
            Assert.Equal(3, insBack.RtcFeatures);
            Assert.True(insBack.HasMEthernet);
            Assert.Equal((int)eInstrumentation.LLX, insBack.LogType);
            bool modified = false;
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
            File.WriteAllLines(Path.Combine(dir, "a.lic"), new[] { "# licence", "SerialNo=1002-UC3DL", "Licensing=FF00 0808 0404 0000 001B 0000 0000 0000" });
            var file = new LicenseFile();
            Assert.True(file.Load(Path.Combine(dir, "a.lic")));
            Assert.True(file.WriteBinaryLicense(Path.Combine(dir, "a.bin")));
            Assert.Equal(8, new LicenseInfo(File.ReadAllBytes(Path.Combine(dir, "a.bin"))).NumMessageGrps);
            File.WriteAllText(Path.Combine(dir, "b.lic"), "Licensing=FF00");
            Assert.False(file.Load(Path.Combine(dir, "b.lic")));
            Assert.False(file.Load(Path.Combine(dir, "none.lic")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void KeyIsSetOnceAndFactoryResetRemovesIt()
        {
            using (new SimLoggers())
            {
                AesStream.DoHash(eEncryptionStrength.High, "secret1", null, out byte[] key, out byte[] iv);
                using (var u2d = new U2Device())
                {
                    Assert.Equal(U2Result.RES_NO_ERROR, u2d.Connect(@"\\.\COM4", 2000, 2000));
                    Assert.Equal(U2Result.RES_NO_ERROR, u2d.SetAesKey(key, iv));
                    Assert.Equal(U2Result.RES_ERR_SECURE_KEY_ALREADY_SET, u2d.SetAesKey(key, iv));
                }
                using (var u2d = new U2Device())
                using (var status = new U2DeviceStatus())
                {
                    u2d.Connect(@"\\.\COM4", 2000, 2000);
                    u2d.ReadStatus(status);
                    Assert.True(status.AccessProtected && status.AccessDenied);
                    Assert.Equal(U2Result.RES_ERR_ACCESS_DENIED, u2d.StopMeasurement());
                }
                var reset = new ExtendedSTP();
                reset.Connect("COM4");
                Assert.True(reset.FactoryReset());
                using (var stp = new UniCAN2Stp())
                {
                    stp.Connect("COM4");
                    stp.IdentifyDevice(out _, out _, out _, out _, out _, out _, out bool encrypted);
                    Assert.False(encrypted);
                }
            }
        }

        [Fact]
        public void MeasurementConfigurationLandsOnTheCard()
        {
            using (var sim = new SimLoggers())
            using (var u2d = new U2Device())
            {
                string cfg = Path.Combine(sim.Root, "rec.cfg");
                File.WriteAllText(cfg, "configuration");
                u2d.Connect(@"\\.\COM5", 2000, 2000);
                Assert.Equal(U2Result.RES_ERR_RECORDING_ALREADY_STOPPED, u2d.StopMeasurement());
                Assert.Equal(U2Result.RES_NO_ERROR, u2d.UpdateMeasurementConfig(cfg));
                Assert.Equal("configuration", File.ReadAllText(Path.Combine(sim.Card("COM5"), U2Device.MeasurementConfigFile)));
                string copy = Path.Combine(sim.Root, "read.cfg");
                u2d.ConfigFileNameEvent += (s, a) => a.OutputFileName = copy;
                Assert.Equal(U2Result.RES_NO_ERROR, u2d.ReadConfigurationFiles(true, false));
                Assert.Equal("configuration", File.ReadAllText(copy));
                Assert.Equal(U2Result.RES_NO_ERROR, u2d.PrepareMemoryCard(1024));
                Assert.Empty(Directory.GetFiles(sim.Card("COM5")));
            }
        }

        /// <summary>
        /// A firmware file with the header the logger reads (see FirmwareFileInfo).
        /// </summary>
        private static string MakeFirmware(string dir, FwDeviceType type, bool goodCrc)
        {
            byte[] fw = new byte[64];
            "VXFW".Select(c => (byte)c).ToArray().CopyTo(fw, 0);
            fw[4] = (byte)FwHdFormatVersion.FW_FHV_V2_0;
            fw[5] = (byte)type;
            BitConverter.GetBytes((ushort)52).CopyTo(fw, 6);
            fw[32] = 4;
            fw[33] = 30;
            BitConverter.GetBytes((ushort)(Crc16.ComputeChecksum(fw, 12, 52) ^ (goodCrc ? 0 : 1))).CopyTo(fw, 8);
            string file = Path.Combine(dir, Path.GetRandomFileName());
            File.WriteAllBytes(file, fw);
            return file;
        }

        [Fact]
        public void FirmwareIsFlashedOnlyOnItsDeviceFamily()
        {
            using (var sim = new SimLoggers())
            using (var u2d = new U2Device())
            {
                var info = new FirmwareFileInfo();
                Assert.Equal(U2Result.RES_NO_ERROR, info.AnalyzeFirmwareFile(MakeFirmware(sim.Root, FwDeviceType.FW_DT_UNICAN2, true)));
                Assert.Equal(FwDeviceType.FW_DT_UNICAN2, info.DeviceType);
                Assert.Equal(30, info.Version.Minor);
                Assert.Equal(U2Result.RES_ERR_FILE_FORMAT, info.AnalyzeFirmwareFile(MakeFirmware(sim.Root, FwDeviceType.FW_DT_UNICAN2, false)));

                u2d.Connect(@"\\.\COM3", 2000, 2000);
                Assert.Equal(U2Result.RES_ERR_WRONG_DEVICE, u2d.UpdateFirmware(MakeFirmware(sim.Root, FwDeviceType.FW_DT_UNICAN3, true)));
                bool flashing = false;
                u2d.ProgressEvent += (s, e) => flashing |= e.MaxProgress == 0;
                Assert.Equal(U2Result.RES_NO_ERROR, u2d.UpdateFirmware(MakeFirmware(sim.Root, FwDeviceType.FW_DT_UNICAN2, true)));
                Assert.True(flashing);
                Assert.True(File.Exists(Path.Combine(sim.Card("COM3"), U2Device.FirmwareFile)));
                var stp = new UniCAN2Stp();
                stp.Connect("COM3");
                stp.IdentifyDevice(out uint version, out _, out _, out _, out _, out _, out _);
                Assert.Equal(0x041Eu, version);
            }
        }
    }
}
