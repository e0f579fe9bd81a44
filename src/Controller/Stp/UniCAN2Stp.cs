using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SimLogger;

namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    /// <summary>
    /// The service protocol of a data logger on a serial port: name, identity and licences. It
    /// reaches the simulated logger of the port (stubs/SimLogger), where the device would be
    /// opened on the serial port.
    /// </summary>
    public class UniCAN2Stp : IDisposable
    {
        protected SimulatedLogger device;

        /// <summary>
        /// The ports with a logger, where the device would be looked for on the serial ports.
        /// </summary>
        public static IList<string> GetPorts()
        {
            return SimulatedLogger.Ports;
        }

        /// <summary>
        /// Connects to the logger on the port ("COM3"); <see cref="Connected"/> tells whether one
        /// answered.
        /// </summary>
        public void Connect(string port)
        {
            device = SimulatedLogger.Open(port);
        }

        public bool Connected => device != null;

        public bool ReadDeviceName(out string name)
        {
            name = device?.DeviceName;
            return device != null;
        }

        /// <summary>
        /// The logger's identity: firmware version (major &lt;&lt; 8 | minor), family (0 UniCAN 2,
        /// 1 SSL family, 3 UniCAN 3), build (UniCAN 3: system version &lt;&lt; 16 | build),
        /// serial number, hardware revision, overload and whether it holds an AES key.
        /// </summary>
        public bool IdentifyDevice(out uint fwVersion, out uint deviceType, out uint fwBuild, out string serialNo,
            out string hwRevision, out bool hasOverload, out bool isEncrypted)
        {
            fwVersion = device?.FwVersion ?? 0;
            deviceType = device?.DeviceType ?? 0;
            fwBuild = device?.FwBuild ?? 0;
            serialNo = device?.SerialNo;
            hwRevision = device?.HwRevision;
            hasOverload = device?.Overload ?? false;
            isEncrypted = device?.AesKey != null;
            return device != null;
        }

        /// <summary>
        /// The licence bytes (layout of <see cref="LicenseInfo"/>); no licences without a logger.
        /// </summary>
        public byte[] GetLicensing()
        {
            return device?.Licensing ?? new LicenseInfo().Bindata;
        }

        /// <summary>
        /// The instrumentation bytes (layout of <see cref="InstrumentationInfo"/>).
        /// </summary>
        public byte[] GetInstrumentation()
        {
            return device?.Instrumentation ?? new InstrumentationInfo().Bindata;
        }

        /// <summary>
        /// The capabilities the logger reports, each with the versions of its entries.
        /// </summary>
        public IDictionary<int, IList<CapabilityEntry>> GetCapabilities()
        {
            var caps = new Dictionary<int, IList<CapabilityEntry>>();
            foreach (string cap in (device?.Capabilities ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = cap.Split('=');
                caps[int.Parse(kv[0], CultureInfo.InvariantCulture)] = kv[1].Split(',')
                    .Select(v => new CapabilityEntry { Version = int.Parse(v, CultureInfo.InvariantCulture) }).ToList();
            }
            return caps;
        }

        public bool GetBatteryLow(out bool low)
        {
            low = device?.LowBattery ?? false;
            return device != null;
        }

        /// <summary>
        /// Sets the logger's clock to the given time.
        /// </summary>
        public bool SetRtc(DateTime time)
        {
            if (device == null)
                return false;
            device.ClockOffset = (long)(time - DateTime.Now).TotalSeconds;
            device.Save();
            return true;
        }

        /// <summary>
        /// The logger's clock.
        /// </summary>
        public bool GetRtc(out DateTime time)
        {
            time = DateTime.Now.AddSeconds(device?.ClockOffset ?? 0);
            return device != null;
        }

        /// <summary>
        /// A value of the running logger's status by its name (StartReason, StartCounter,
        /// NetworkStatus, AppliStatus, DeviceVariant, Groups, Group1.DataSize …).
        /// </summary>
        public uint ReadStatus(string item)
        {
            return device?.GetStatus(item) ?? 0;
        }

        /// <summary>
        /// Sends the licence bytes (layout of <see cref="LicenseInfo"/>); false when the logger
        /// refuses them.
        /// </summary>
        public bool SendLicensing(byte[] licensing)
        {
            return device != null && device.AcceptLicensing(licensing);
        }

        /// <summary>
        /// Writes a certificate or key (DER or PEM bytes) into the logger's certificate store.
        /// </summary>
        internal bool WriteKey(Proj.eCertificateClass certClass, KeyType type, byte[] data)
        {
            if (device == null)
                return false;
            string file = device.CertificateFile((int)certClass, (int)type);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data);
            return true;
        }

        /// <summary>
        /// A certificate or key of the logger's certificate store; null when the slot is empty.
        /// </summary>
        internal byte[] ReadKey(Proj.eCertificateClass certClass, KeyType type)
        {
            string file = device?.CertificateFile((int)certClass, (int)type);
            return file != null && File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public void Dispose()
        {
            device = null;
        }
    }
}
