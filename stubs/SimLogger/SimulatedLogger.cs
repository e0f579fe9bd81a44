// Stand-in for the data logger hardware: a simulated logger is a folder per port under $SIMLOGGER_DIR.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SimLogger
{
    /// <summary>
    /// A data logger on a serial port, simulated by a folder named after the port (COM3, COM4 …)
    /// under the folder in the environment variable SIMLOGGER_DIR. Its file device.txt holds the
    /// logger's state as "Key=Value" lines (see README); its folder card/ is the logger's memory
    /// card, where it keeps the files it receives.
    /// </summary>
    public class SimulatedLogger
    {
        public const string DeviceFileName = "device.txt";
        private const string Header = "# Simulated data logger: stands in for the logger hardware on this port.";

        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.Ordinal);

        private SimulatedLogger(string folder)
        {
            Folder = folder;
        }

        #region Ports

        /// <summary>
        /// The folder of the simulated loggers, or null when SIMLOGGER_DIR is not set.
        /// </summary>
        public static string RootFolder => Environment.GetEnvironmentVariable("SIMLOGGER_DIR");

        /// <summary>
        /// The ports with a simulated logger ("COM3" …), in order of their number.
        /// </summary>
        public static IList<string> Ports
        {
            get
            {
                string root = RootFolder;
                if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                    return new List<string>();
                return Directory.GetDirectories(root, "COM*")
                    .Where(d => File.Exists(Path.Combine(d, DeviceFileName)))
                    .Select(Path.GetFileName)
                    .OrderBy(p => int.TryParse(p.Substring(3), out int n) ? n : int.MaxValue)
                    .ToList();
            }
        }

        /// <summary>
        /// The logger on the port ("COM3", also "\\.\COM3"), or null when none is there.
        /// </summary>
        public static SimulatedLogger Open(string port)
        {
            string root = RootFolder;
            if (string.IsNullOrEmpty(root) || string.IsNullOrEmpty(port))
                return null;
            port = port.Replace(@"\\.\", string.Empty).ToUpperInvariant();
            string folder = Path.Combine(root, port);
            string file = Path.Combine(folder, DeviceFileName);
            if (!File.Exists(file))
                return null;
            SimulatedLogger logger = new SimulatedLogger(folder);
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (line.StartsWith("#", StringComparison.Ordinal) || eq < 0)
                    continue;
                logger.values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            Directory.CreateDirectory(logger.CardFolder);
            return logger;
        }

        /// <summary>
        /// Writes the logger's state back to its file.
        /// </summary>
        public void Save()
        {
            StringBuilder sb = new StringBuilder(Header).AppendLine();
            foreach (KeyValuePair<string, string> kv in values)
                sb.Append(kv.Key).Append('=').AppendLine(kv.Value);
            File.WriteAllText(Path.Combine(Folder, DeviceFileName), sb.ToString());
        }

        #endregion

        #region State

        public string Folder { get; }

        /// <summary>
        /// The memory card of the logger.
        /// </summary>
        public string CardFolder => Path.Combine(Folder, "card");

        public string SerialNo => Get("SerialNo");
        public string DeviceName => Get("DeviceName");

        /// <summary>
        /// 0 UniCAN 2, 1 SSL family, 3 UniCAN 3.
        /// </summary>
        public uint DeviceType => GetUInt("DeviceType");

        /// <summary>
        /// Firmware version as major &lt;&lt; 8 | minor.
        /// </summary>
        public uint FwVersion { get => GetUInt("FwVersion"); set => values["FwVersion"] = "0x" + value.ToString("X4", CultureInfo.InvariantCulture); }

        /// <summary>
        /// Firmware build (UniCAN 3: system version &lt;&lt; 16 | build).
        /// </summary>
        public uint FwBuild => GetUInt("FwBuild");

        public string HwRevision => Get("HwRevision");
        public byte[] Licensing => GetBytes("Licensing");

        /// <summary>
        /// The installed AES key and IV; null when none is set.
        /// </summary>
        public byte[] AesKey { get => GetBytes("AesKey"); set => SetBytes("AesKey", value); }
        public byte[] AesIV { get => GetBytes("AesIV"); set => SetBytes("AesIV", value); }

        public bool Measuring { get => GetUInt("Measuring") != 0; set => values["Measuring"] = value ? "1" : "0"; }
        public bool CommunicationActive { get => GetUInt("CommunicationActive") != 0; set => values["CommunicationActive"] = value ? "1" : "0"; }
        public bool Overload => GetUInt("Overload") != 0;
        public byte[] Instrumentation => GetBytes("Instrumentation");

        /// <summary>
        /// The capabilities as "number=version,version;number=version" ("88=1,2;35=3").
        /// </summary>
        public string Capabilities => Get("Capabilities");

        public bool LowBattery => GetUInt("LowBattery") != 0;

        /// <summary>
        /// Seconds the logger's clock is ahead of the computer's clock.
        /// </summary>
        public long ClockOffset
        {
            get => long.TryParse(Get("ClockOffset"), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : 0;
            set => values["ClockOffset"] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A status value the running logger reports (a device.txt key such as StartReason,
        /// NetworkStatus or Group1.DataSize); 0 when the file holds none.
        /// </summary>
        public uint GetStatus(string key) => GetUInt(key);

        /// <summary>
        /// A licence sent to the simulated logger is always refused: it keeps its licences.
        /// </summary>
        public bool AcceptLicensing(byte[] licensing) => false;

        /// <summary>
        /// The file of one slot of the logger's certificate store (folder cert/): the key type
        /// (root certificate, server certificate, private key) of a certificate class.
        /// </summary>
        public string CertificateFile(int certClass, int keyType) =>
            Path.Combine(Folder, "cert", certClass.ToString(CultureInfo.InvariantCulture) + "_" + keyType.ToString(CultureInfo.InvariantCulture) + ".der");

        #endregion

        #region Values

        private string Get(string key) => values.TryGetValue(key, out string v) ? v : string.Empty;

        private uint GetUInt(string key)
        {
            string v = Get(key);
            if (v.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return uint.Parse(v.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return v.Length == 0 ? 0 : (uint)long.Parse(v, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Bytes as hex digits ("0A1B…"); null for an empty value.
        /// </summary>
        private byte[] GetBytes(string key)
        {
            string v = Get(key).Replace(" ", string.Empty);
            if (v.Length == 0)
                return null;
            byte[] b = new byte[v.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = byte.Parse(v.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return b;
        }

        private void SetBytes(string key, byte[] b)
        {
            values[key] = b == null ? string.Empty : string.Concat(b.Select(x => x.ToString("X2", CultureInfo.InvariantCulture)));
        }

        #endregion
    }
}
