using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    /// <summary>
    /// The licences of a data logger and their binary form, as the logger reports them and as the
    /// logger model stores them. The binary block always has <see cref="Size"/> (16) bytes; counts
    /// are unsigned bytes, the two 16-bit values are little-endian, a flag is one bit (bit 0 is the
    /// lowest):
    /// <list type="table">
    /// <listheader><term>offset</term><description>meaning</description></listheader>
    /// <item><term>0</term><description>CAN interfaces 1 to 8 licensed: bit n = CAN n+1 (<see cref="CanIntfs"/>[0..7])</description></item>
    /// <item><term>1</term><description>CAN interfaces 9 to 16 licensed: bit n = CAN n+9 (<see cref="CanIntfs"/>[8..15])</description></item>
    /// <item><term>2</term><description><see cref="NumChannelGrps"/></description></item>
    /// <item><term>3</term><description><see cref="NumMessageGrps"/></description></item>
    /// <item><term>4</term><description><see cref="DigitalIn"/></description></item>
    /// <item><term>5</term><description><see cref="DigitalOut"/></description></item>
    /// <item><term>6, 7</term><description><see cref="HistogramSize"/> (UInt16)</description></item>
    /// <item><term>8</term><description><see cref="NumTriptables"/></description></item>
    /// <item><term>9</term><description>bit 0 <see cref="HasUSBBasic"/>, 1 <see cref="HasUSBDevice"/>, 2 <see cref="HasUSBNetwork"/>,
    /// 3 <see cref="HasVirtualSig"/>, 4 <see cref="HasInternalGPS"/>, 5 <see cref="HasSeedKey"/>, 6 <see cref="HasBlockRead"/>,
    /// 7 <see cref="HasCANSend"/></description></item>
    /// <item><term>10</term><description>bit 0 <see cref="HasProtCCP"/>, 1 <see cref="HasProtXCP"/>, 2 <see cref="HasProtXCPonETH"/>,
    /// 3 <see cref="HasProtAutosar"/>, 4 <see cref="HasProtOBD2"/>, 5 <see cref="HasProtJ1939"/>, 6 <see cref="HasProtJ1939_2"/>,
    /// 7 unused</description></item>
    /// <item><term>11</term><description>bit 0 <see cref="HasSensorStim"/>, 1 <see cref="HasWakeOnCan"/>, 2 <see cref="HasNoMessageLost"/>,
    /// 3 <see cref="HasCanFd"/>, 4 <see cref="EthIntf"/>, 5 <see cref="HasEthernet"/>, 6 <see cref="HasWiFi"/>,
    /// 7 <see cref="HasBluetooth"/></description></item>
    /// <item><term>12</term><description>bit 0 <see cref="HasDataUpload"/>, 1 <see cref="HasMedapProto"/>, 2 <see cref="HasUploadCompression"/>,
    /// 3 <see cref="HasMqttMonitor"/>, 4 to 7 unused</description></item>
    /// <item><term>13</term><description><see cref="FeatureLevel"/></description></item>
    /// <item><term>14, 15</term><description><see cref="SupportYear"/> (UInt16, the year itself, e.g. 2027)</description></item>
    /// </list>
    /// An instance works on the array it is built from: a property setter changes that array in
    /// place, so the owner of the array (the logger model) keeps the change. An array shorter than
    /// <see cref="Size"/>, or null, is taken as its bytes followed by zeros, in a new array.
    /// </summary>
    public class LicenseInfo : StpBlock
    {
        #region Fields

        /// <summary>
        /// The length of the binary block in bytes.
        /// </summary>
        internal const int Size = 16;


        /// <summary>
        /// The CAN licences as an array, so that callers can set single interfaces by index; they
        /// are written into bytes 0 and 1 whenever <see cref="Bindata"/> is read.
        /// </summary>
        private readonly bool[] canIntfs = new bool[16];

        #endregion

        #region Construction

        /// <summary>
        /// Creates a licence block without any licence (all bytes 0).
        /// </summary>
        public LicenseInfo()
            : this(null)
        {
        }

        /// <summary>
        /// Wraps the binary block <paramref name="bindata"/> (see the class comment).
        /// </summary>
        public LicenseInfo(byte[] bindata)
            : base(bindata, Size)
        {

            for (int i = 0; i < canIntfs.Length; i++)
                canIntfs[i] = (data[i / 8] & (1 << (i % 8))) != 0;
        }

        #endregion

        #region Binary form

        /// <summary>
        /// A copy of the binary block, with the current <see cref="CanIntfs"/> in it.
        /// </summary>
        public override byte[] Bindata
        {
            get
            {
                data[0] = 0;
                data[1] = 0;
                for (int i = 0; i < canIntfs.Length; i++)
                    if (canIntfs[i])
                        data[i / 8] |= (byte)(1 << (i % 8));
                return (byte[])data.Clone();
            }
        }


        #endregion

        #region Licences

        /// <summary>
        /// CAN interface i+1 is licensed (16 entries). Set an entry by index; it raises no
        /// <see cref="Modified"/> event.
        /// </summary>
        public bool[] CanIntfs
        {
            get { return canIntfs; }
        }

        public int NumChannelGrps
        {
            get { return data[2]; }
            set { SetByte(2, value); }
        }

        public int NumMessageGrps
        {
            get { return data[3]; }
            set { SetByte(3, value); }
        }

        /// <summary>
        /// Number of licensed digital inputs.
        /// </summary>
        public int DigitalIn
        {
            get { return data[4]; }
            set { SetByte(4, value); }
        }

        /// <summary>
        /// Number of licensed digital outputs.
        /// </summary>
        public int DigitalOut
        {
            get { return data[5]; }
            set { SetByte(5, value); }
        }

        public int HistogramSize
        {
            get { return data[6] | (data[7] << 8); }
            set
            {
                if (HistogramSize == (value & 0xFFFF))
                    return;
                data[6] = (byte)value;
                data[7] = (byte)(value >> 8);
                OnModified();
            }
        }

        public int NumTriptables
        {
            get { return data[8]; }
            set { SetByte(8, value); }
        }

        public bool HasUSBBasic
        {
            get { return GetBit(9, 0); }
            set { SetBit(9, 0, value); }
        }

        public bool HasUSBDevice
        {
            get { return GetBit(9, 1); }
            set { SetBit(9, 1, value); }
        }

        public bool HasUSBNetwork
        {
            get { return GetBit(9, 2); }
            set { SetBit(9, 2, value); }
        }

        public bool HasVirtualSig
        {
            get { return GetBit(9, 3); }
            set { SetBit(9, 3, value); }
        }

        public bool HasInternalGPS
        {
            get { return GetBit(9, 4); }
            set { SetBit(9, 4, value); }
        }

        public bool HasSeedKey
        {
            get { return GetBit(9, 5); }
            set { SetBit(9, 5, value); }
        }

        public bool HasBlockRead
        {
            get { return GetBit(9, 6); }
            set { SetBit(9, 6, value); }
        }

        public bool HasCANSend
        {
            get { return GetBit(9, 7); }
            set { SetBit(9, 7, value); }
        }

        public bool HasProtCCP
        {
            get { return GetBit(10, 0); }
            set { SetBit(10, 0, value); }
        }

        public bool HasProtXCP
        {
            get { return GetBit(10, 1); }
            set { SetBit(10, 1, value); }
        }

        public bool HasProtXCPonETH
        {
            get { return GetBit(10, 2); }
            set { SetBit(10, 2, value); }
        }

        public bool HasProtAutosar
        {
            get { return GetBit(10, 3); }
            set { SetBit(10, 3, value); }
        }

        public bool HasProtOBD2
        {
            get { return GetBit(10, 4); }
            set { SetBit(10, 4, value); }
        }

        public bool HasProtJ1939
        {
            get { return GetBit(10, 5); }
            set { SetBit(10, 5, value); }
        }

        public bool HasProtJ1939_2
        {
            get { return GetBit(10, 6); }
            set { SetBit(10, 6, value); }
        }

        public bool HasSensorStim
        {
            get { return GetBit(11, 0); }
            set { SetBit(11, 0, value); }
        }

        public bool HasWakeOnCan
        {
            get { return GetBit(11, 1); }
            set { SetBit(11, 1, value); }
        }

        public bool HasNoMessageLost
        {
            get { return GetBit(11, 2); }
            set { SetBit(11, 2, value); }
        }

        public bool HasCanFd
        {
            get { return GetBit(11, 3); }
            set { SetBit(11, 3, value); }
        }

        /// <summary>
        /// The on-board (multi-gigabit) Ethernet interface is licensed.
        /// </summary>
        public bool EthIntf
        {
            get { return GetBit(11, 4); }
            set { SetBit(11, 4, value); }
        }

        public bool HasEthernet
        {
            get { return GetBit(11, 5); }
            set { SetBit(11, 5, value); }
        }

        public bool HasWiFi
        {
            get { return GetBit(11, 6); }
            set { SetBit(11, 6, value); }
        }

        public bool HasBluetooth
        {
            get { return GetBit(11, 7); }
            set { SetBit(11, 7, value); }
        }

        public bool HasDataUpload
        {
            get { return GetBit(12, 0); }
            set { SetBit(12, 0, value); }
        }

        public bool HasMedapProto
        {
            get { return GetBit(12, 1); }
            set { SetBit(12, 1, value); }
        }

        public bool HasUploadCompression
        {
            get { return GetBit(12, 2); }
            set { SetBit(12, 2, value); }
        }

        public bool HasMqttMonitor
        {
            get { return GetBit(12, 3); }
            set { SetBit(12, 3, value); }
        }

        /// <summary>
        /// The licensed feature level (0 to 255), compared with a firmware file's feature level.
        /// </summary>
        public uint FeatureLevel
        {
            get { return data[13]; }
            set { SetByte(13, (int)value); }
        }

        /// <summary>
        /// The last year of the maintenance licence (e.g. 2027), compared with a firmware file's
        /// maintenance year.
        /// </summary>
        public uint SupportYear
        {
            get { return (uint)(data[14] | (data[15] << 8)); }
            set
            {
                if (SupportYear == (value & 0xFFFF))
                    return;
                data[14] = (byte)value;
                data[15] = (byte)(value >> 8);
                OnModified();
            }
        }

        #endregion
    }
}
