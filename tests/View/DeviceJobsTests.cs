/*
 * Runs device jobs through DataLoggerCtrl, ProjectsCtrl and UniCAN2Stp against temporary simulated
 * loggers: the 1001-CAN2L logger on COM3 and the 1002-UC3DL logger on COM4. PortOf rereads the
 * device list after each change of device state. MakeFirmware builds a minimal firmware file, and
 * CancelledWrite cancels a USB configuration write through the static CardProgress event. Most
 * tests invalidate the device list at the end so that the next test reads its own loggers.
 */
using System;
using System.IO;
using System.Linq;

using DE.Velmerix.Library.U2Library;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Components;
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Stp;
using DE.Velmerix.UniConf.GuiBase.Utils;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.View
{
    /// <summary>
    /// The jobs on a connected (simulated) logger (J22 to J28): the calls the menu handlers and
    /// wizards make, on the port the device list gives for the logger.
    /// </summary>
    public class DeviceJobsTests
    {
        /// <summary>
        /// The port of the connected logger, read anew from the simulated loggers.
        /// </summary>
        private static string PortOf(string serial)
        {
            CompleteControl.InvalidateDeviceInfoList();
            return CompleteControl.DeviceInfoList[serial].Port;
        }

        /// <summary>
        /// A firmware file of the device family with the header the logger reads (see
        /// FirmwareFileInfo), version 4.30.
        /// </summary>
        private static string MakeFirmware(string dir, FwDeviceType type)
        {
            // Layout: VXFW at 0 to 3, the format version at 4, the device type at 5, the value 52
            // at 6 to 7, the checksum at 8 to 9, and the version 4 and 30 at 32 and 33; the rest
            // stays zero.
            byte[] fw = new byte[64];
            "VXFW".Select(c => (byte)c).ToArray().CopyTo(fw, 0);
            fw[4] = (byte)FwHdFormatVersion.FW_FHV_V2_0;
            fw[5] = (byte)type;
            BitConverter.GetBytes((ushort)52).CopyTo(fw, 6);
            fw[32] = 4;
            fw[33] = 30;
            // Computed last, over 52 bytes from offset 12, which reaches the end of the 64-byte
            // buffer and covers the version bytes, so it must follow them.
            BitConverter.GetBytes(Crc16.ComputeChecksum(fw, 12, 52)).CopyTo(fw, 8);
            string file = Path.Combine(dir, Path.GetRandomFileName());
            File.WriteAllBytes(file, fw);
            return file;
        }

        /// <summary>
        /// A configuration write that the user cancels in the progress dialog.
        /// </summary>
        private static void CancelledWrite(DataLoggerCtrl logger, string port)
        {
            // Cancels at the first progress report; the handler is removed again because
            // CardProgress is static and would cancel later writes too.
            EventHandler<TimedProgressEventArgs> cancel = (sender, e) => e.Cancel = true;
            DataLoggerCtrl.CardProgress += cancel;
            // A cancelled write returns an error object, not null.
            Assert.NotNull(logger.ExportConfigurationUsb(port, true, true, false));
            DataLoggerCtrl.CardProgress -= cancel;
        }

        [Fact]
        public void J22_FirmwareUpdateThenConfigurationWriteOverUsb()
        {
            using (SimLoggers sim = new SimLoggers())
            {
                DataLoggerCtrl logger = CardJobsTests.FirstLogger(new Project(), "1001-CAN2L", eLoggerType.Art1130101);
                // The port comes from the device list by serial rather than being fixed, so the
                // test follows where the simulation puts the logger.
                string port = PortOf(logger.SerialNum);

                // A write the user cancels holds back neither the update nor the next write.
                CancelledWrite(logger, port);
                // A UNICAN3 file is refused for this logger, and the UNICAN2 one is taken.
                Assert.False(logger.FlashFirmwareUsb(port, MakeFirmware(sim.Root, FwDeviceType.FW_DT_UNICAN3)));
                Assert.True(logger.FlashFirmwareUsb(port, MakeFirmware(sim.Root, FwDeviceType.FW_DT_UNICAN2)));
                CancelledWrite(logger, port);
                // Succeeds after an update and a cancelled write, and puts MEASURE.CFG on the COM3
                // card.
                Assert.Null(logger.ExportConfigurationUsb(port, true, true, false));

                Assert.True(File.Exists(Path.Combine(sim.Card("COM3"), "MEASURE.CFG")));
                using (UniCAN2Stp stp = new UniCAN2Stp())
                {
                    stp.Connect(port);
                    stp.IdentifyDevice(out uint version, out _, out _, out _, out _, out _, out _);
                    // 0x041E holds 4 in the high byte and 30 (0x1E) in the low byte, the version
                    // bytes of the flashed file.
                    Assert.Equal(0x041Eu, version);
                }
                CompleteControl.InvalidateDeviceInfoList();
            }
        }

        [Fact]
        public void J23_DeviceEncryptionSwitchedOnThenRemoved()
        {
            using (SimLoggers sim = new SimLoggers())
            {
                DataLoggerCtrl logger = CardJobsTests.FirstLogger(new Project(), "1002-UC3DL", eLoggerType.Art1270404);
                string port = PortOf(logger.SerialNum);
                string device = Path.Combine(sim.Root, "COM4", "device.txt");

                // Before the encryption settings are set, the call fails with code 9373.
                Assert.Equal(9373, logger.SetDeviceEncryption(port).Code);
                logger.DeviceEncrypted = true;
                logger.DeviceEncrStrength = eEncryptionStrength.High;
                logger.DevicePassword = "secret1";
                Assert.Null(logger.SetDeviceEncryption(port));
                AesStream.DoHash(eEncryptionStrength.High, "secret1", null, out byte[] key, out _);
                // BitConverter.ToString joins bytes as 0A-1B; removing the dashes gives 0A1B, the
                // form device.txt holds.
                string line = "AesKey=" + BitConverter.ToString(key).Replace("-", string.Empty);
                Assert.Contains(line, File.ReadAllText(device));
                // Called only to reread the device list, so that IsEncrypted reflects the new
                // state.
                PortOf(logger.SerialNum);
                Assert.True(CompleteControl.DeviceInfoList[logger.SerialNum].IsEncrypted);

                Assert.True(logger.RemoveDeviceEncryption(port));
                Assert.DoesNotContain(line, File.ReadAllText(device));
                PortOf(logger.SerialNum);
                Assert.False(CompleteControl.DeviceInfoList[logger.SerialNum].IsEncrypted);
                Assert.False(logger.RemoveDeviceEncryption("COM9"));
                CompleteControl.InvalidateDeviceInfoList();
            }
        }

        [Fact]
        public void J24_UploadAndMqttCertificatesWrittenAndReadBack()
        {
            using (new SimLoggers())
            {
                DataLoggerCtrl logger = CardJobsTests.FirstLogger(new Project(), "1002-UC3DL", eLoggerType.Art1270404);
                string port = PortOf(logger.SerialNum);
                Assert.True(logger.HasCertificateStore);
                // Three short byte arrays that differ only in their last byte.
                byte[] root = { 0x30, 0x82, 1 }, key = { 0x30, 0x82, 2 }, broker = { 0x30, 0x82, 3 };

                // SetKeysPg1.WriteKeys, then CheckTlsKeysPg1.OnDeviceChanged, each on its page's device.
                using (UniCAN2Stp stp = new UniCAN2Stp())
                {
                    stp.Connect(port);
                    Assert.True(stp.WriteKey(eCertificateClass.DataUpload, KeyType.RootCertificate, root));
                    Assert.True(stp.WriteKey(eCertificateClass.DataUpload, KeyType.PrivateKey, key));
                    Assert.True(stp.WriteKey(eCertificateClass.MqttBroker, KeyType.RootCertificate, broker));
                }
                // Read back over a fresh connection; slots that were never written read back as
                // null.
                using (UniCAN2Stp stp = new UniCAN2Stp())
                {
                    stp.Connect(port);
                    Assert.Equal(root, stp.ReadKey(eCertificateClass.DataUpload, KeyType.RootCertificate));
                    Assert.Null(stp.ReadKey(eCertificateClass.DataUpload, KeyType.ServerCertificate));
                    Assert.Equal(key, stp.ReadKey(eCertificateClass.DataUpload, KeyType.PrivateKey));
                    Assert.Equal(broker, stp.ReadKey(eCertificateClass.MqttBroker, KeyType.RootCertificate));
                    Assert.Null(stp.ReadKey(eCertificateClass.MqttBroker, KeyType.PrivateKey));
                }
                CompleteControl.InvalidateDeviceInfoList();
            }
        }

        [Fact]
        public void J27_DeviceClockSet()
        {
            using (new SimLoggers())
            using (UniCAN2Stp stp = new UniCAN2Stp())
            {
                // Sets the clock of the COM3 logger through ProjectsCtrl, then reads it back over
                // a direct connection.
                Assert.True(ProjectsCtrl.UsbDevSetRtc("COM3"));
                stp.Connect("COM3");
                Assert.True(stp.GetRtc(out DateTime time));
                // The clock must lie within 60 seconds of the local time in either direction.
                Assert.InRange((time - DateTime.Now).TotalSeconds, -60, 60);
                Assert.False(ProjectsCtrl.UsbDevSetRtc("COM9"));
            }
        }

        [Fact]
        public void J28_LicenceSentIsRefusedAndTheLicencesStay()
        {
            using (SimLoggers sim = new SimLoggers())
            using (UniCAN2Stp stp = new UniCAN2Stp())
            {
                string path = Path.Combine(sim.Root, "1002-UC3DL.lic");
                // The license file names this logger's serial; Load must accept it before its
                // Licensing is sent.
                File.WriteAllLines(path, new[] { "SerialNo=1002-UC3DL", "Licensing=FF00 0A0A 0404 0000 001B 0000 0000 0000" });
                LicenseFile file = new LicenseFile();
                Assert.True(file.Load(path));
                stp.Connect("COM4");
                // Read before sending, so the refused send can be shown to change nothing.
                byte[] before = stp.GetLicensing();

                Assert.False(stp.SendLicensing(file.Licensing));
                Assert.Equal(before, stp.GetLicensing());
                // The licensing still yields 8 channel groups after the refused send.
                Assert.Equal(8, new LicenseInfo(stp.GetLicensing()).NumChannelGrps);
            }
        }
    }
}
