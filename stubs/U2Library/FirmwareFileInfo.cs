// Stand-in for the logger maker's device library (U2Library): reads the header of a firmware file.
using System;
using System.IO;

namespace DE.Velmerix.Library.U2Library
{
    /// <summary>
    /// The device family a firmware is built for (the values of the device type a logger reports).
    /// </summary>
    public enum FwDeviceType
    {
        FW_DT_UNICAN2 = 0,
        FW_DT_UNICAN2_IAV = 1,
        FW_DT_UNICAN3 = 3
    }

    public enum U3FwDeviceVariant
    {
        FW_DV_UC3_STD = 0,
        FW_DV_UC3_AUTO = 1
    }

    public enum FwHdFormatVersion
    {
        FW_FHV_V1_0 = 1,
        FW_FHV_V2_0 = 2
    }

    public class U3VersionNumber
    {
        public byte Major { get; internal set; }
        public byte Minor { get; internal set; }
        public byte Patch { get; internal set; }
        public byte Build { get; internal set; }
    }

    /// <summary>
    /// Reads the 48-byte header of a firmware file:
    /// 0–3 "VXFW"; 4 header format (<see cref="FwHdFormatVersion"/>); 5 device type
    /// (<see cref="FwDeviceType"/>); 6–7 length n (UInt16); 8–9 CRC-16 (ARC) over bytes 12 to
    /// 12+n; 13 device variant; 14 feature level; 15 maintenance (years after 2024); 16–31 GUID;
    /// 32–35 version, 36–39 required version, 44–47 minimum version (major, minor, patch,
    /// build); 40 flags. The firmware image follows.
    /// </summary>
    public class FirmwareFileInfo
    {
        public const int HeaderLength = 48;

        public FwDeviceType DeviceType { get; private set; }
        public U3FwDeviceVariant DeviceVariant { get; private set; }
        public byte FeaturelevelLicense { get; private set; }
        public FwHdFormatVersion HeaderFormat { get; private set; }
        public byte MaintenanceLicense { get; private set; }
        public U3VersionNumber MinimumVersion { get; private set; }
        public U3VersionNumber RequiredVersion { get; private set; }
        public U3VersionNumber Version { get; private set; }

        /// <summary>
        /// Reads the header; a missing file gives RES_ERR_FILE_OPEN, a file that is no firmware
        /// (short, other start, wrong CRC) RES_ERR_FILE_FORMAT.
        /// </summary>
        public U2Result AnalyzeFirmwareFile(string fileName)
        {
            byte[] fw;
            try
            {
                fw = File.ReadAllBytes(fileName);
            }
            catch (Exception)
            {
                return U2Result.RES_ERR_FILE_OPEN;
            }
            if (fw.Length < HeaderLength || fw[0] != 'V' || fw[1] != 'X' || fw[2] != 'F' || fw[3] != 'W')
                return U2Result.RES_ERR_FILE_FORMAT;
            int length = BitConverter.ToUInt16(fw, 6);
            if (12 + length > fw.Length || BitConverter.ToUInt16(fw, 8) != Crc(fw, 12, length))
                return U2Result.RES_ERR_FILE_FORMAT;
            HeaderFormat = (FwHdFormatVersion)fw[4];
            DeviceType = (FwDeviceType)fw[5];
            DeviceVariant = (U3FwDeviceVariant)fw[13];
            FeaturelevelLicense = fw[14];
            MaintenanceLicense = fw[15];
            Version = VersionAt(fw, 32);
            RequiredVersion = VersionAt(fw, 36);
            MinimumVersion = VersionAt(fw, 44);
            return U2Result.RES_NO_ERROR;
        }

        private static U3VersionNumber VersionAt(byte[] fw, int offset)
        {
            return new U3VersionNumber { Major = fw[offset], Minor = fw[offset + 1], Patch = fw[offset + 2], Build = fw[offset + 3] };
        }

        /// <summary>
        /// CRC-16/ARC (polynomial 0xA001 reflected, start 0).
        /// </summary>
        internal static ushort Crc(byte[] data, int start, int length)
        {
            ushort crc = 0;
            for (int i = start; i < start + length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }
}
