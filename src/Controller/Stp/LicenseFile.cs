using System;
using System.Globalization;
using System.IO;

namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    /// <summary>
    /// A licence file as the user receives it: a text file of "Key=Value" lines, for example
    /// <code>
    /// SerialNo=12345-UC3DL
    /// Licensing=0F0008080404000000FF3F4F0F02EB07
    /// </code>
    /// "Licensing" holds the licence bytes (<see cref="LicenseInfo"/> layout, 16 bytes) as hex
    /// digits, two per byte, spaces allowed. Other keys (such as "SerialNo", the logger the
    /// licence is issued for), empty lines and lines starting with '#' are read over. The logger
    /// receives the licence in binary form: the bare licence bytes.
    /// </summary>
    public class LicenseFile
    {
        /// <summary>
        /// The licence bytes read by <see cref="Load"/>; null before.
        /// </summary>
        private byte[] licensing;

        /// <summary>
        /// The licence bytes read by <see cref="Load"/>; null before, or when the file was not valid.
        /// </summary>
        public byte[] Licensing
        {
            get { return licensing; }
        }

        /// <summary>
        /// Reads the licence file <paramref name="path"/>; false when the file is missing, or when a
        /// line is not "Key=Value" or the "Licensing" value is not 16 bytes of hex digits.
        /// </summary>
        public bool Load(string path)
        {
            licensing = null;
            if (!File.Exists(path))
                return false;

            byte[] bytes = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    continue;
                int eq = line.IndexOf('=');
                if (eq < 0)
                    return false;
                if (line.Substring(0, eq).Trim() == "Licensing")
                {
                    bytes = ParseHex(line.Substring(eq + 1).Replace(" ", string.Empty));
                    if (bytes == null)
                        return false;
                }
            }

            licensing = bytes;
            return licensing != null;
        }

        /// <summary>
        /// Writes the licence bytes to the binary file <paramref name="path"/>; false when no
        /// licence has been loaded.
        /// </summary>
        public bool WriteBinaryLicense(string path)
        {
            if (licensing == null)
                return false;
            File.WriteAllBytes(path, new LicenseInfo(licensing).Bindata);
            return true;
        }

        /// <summary>
        /// The bytes of a hex string of exactly <see cref="LicenseInfo.Size"/> bytes, or null.
        /// </summary>
        private static byte[] ParseHex(string hex)
        {
            if (hex.Length != 2 * LicenseInfo.Size)
                return null;
            byte[] result = new byte[LicenseInfo.Size];
            for (int i = 0; i < result.Length; i++)
            {
                if (!Uri.IsHexDigit(hex[2 * i]) || !Uri.IsHexDigit(hex[2 * i + 1]))
                    return null;
                result[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return result;
        }
    }
}
