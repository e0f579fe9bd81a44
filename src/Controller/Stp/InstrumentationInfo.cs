using System;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    /// <summary>
    /// The hardware equipment (instrumentation) of a data logger and its binary form, as the logger
    /// reports it and as the logger model stores it. The binary block always has
    /// <see cref="Size"/> (26) bytes of unsigned values, a flag is one bit (bit 0 is the lowest):
    /// <list type="table">
    /// <listheader><term>offset</term><description>meaning</description></listheader>
    /// <item><term>0</term><description><see cref="LogType"/> (an <see cref="eInstrumentation"/> value)</description></item>
    /// <item><term>1</term><description><see cref="DigitalIn"/></description></item>
    /// <item><term>2</term><description><see cref="DigitalOut"/></description></item>
    /// <item><term>3</term><description><see cref="DigitalOutIdleValue"/></description></item>
    /// <item><term>4</term><description><see cref="GpsType"/></description></item>
    /// <item><term>5</term><description><see cref="ModemType"/> (an <see cref="eModemType"/> value)</description></item>
    /// <item><term>6</term><description><see cref="SpecialUsbConf"/></description></item>
    /// <item><term>7</term><description><see cref="RtcFeatures"/>: bit 0 RTC alarm, bit 1 no RTC battery</description></item>
    /// <item><term>8</term><description><see cref="Ethernet"/></description></item>
    /// <item><term>9</term><description>bit 0 <see cref="IsDch"/>, bit 1 <see cref="ReqUplLic"/>, 2 to 7 unused</description></item>
    /// <item><term>10 to 25</term><description><see cref="CanInterfaces"/>: the type byte of CAN 1 to CAN 16</description></item>
    /// </list>
    /// An instance works on the array it is built from: a property setter changes that array in
    /// place, so the owner of the array (the logger model) keeps the change. An array shorter than
    /// <see cref="Size"/>, or null, is taken as its bytes followed by zeros, in a new array.
    /// </summary>
    public class InstrumentationInfo : StpBlock
    {
        #region Fields

        /// <summary>
        /// The length of the binary block in bytes.
        /// </summary>
        internal const int Size = 26;

        /// <summary>
        /// Offset of the type byte of CAN 1.
        /// </summary>
        private const int CanOffset = 10;


        #endregion

        #region Construction

        /// <summary>
        /// Creates an instrumentation block without any equipment (all bytes 0).
        /// </summary>
        public InstrumentationInfo()
            : this(null)
        {
        }

        /// <summary>
        /// Wraps the binary block <paramref name="bindata"/> (see the class comment).
        /// </summary>
        public InstrumentationInfo(byte[] bindata)
            : base(bindata, Size)
        {
        }

        #endregion


        #region Instrumentation

        /// <summary>
        /// The log type, an <see cref="eInstrumentation"/> value (the LT column of
        /// DataLoggerCapabilities).
        /// </summary>
        public int LogType
        {
            get { return data[0]; }
            set { SetByte(0, value); }
        }

        /// <summary>
        /// Number of digital inputs.
        /// </summary>
        public int DigitalIn
        {
            get { return data[1]; }
            set { SetByte(1, value); }
        }

        /// <summary>
        /// Number of digital outputs.
        /// </summary>
        public int DigitalOut
        {
            get { return data[2]; }
            set { SetByte(2, value); }
        }

        /// <summary>
        /// The level of the digital outputs while idle.
        /// </summary>
        public int DigitalOutIdleValue
        {
            get { return data[3]; }
            set { SetByte(3, value); }
        }

        /// <summary>
        /// The GPS receiver: 0 none, otherwise its type (the GP column of DataLoggerCapabilities).
        /// </summary>
        public int GpsType
        {
            get { return data[4]; }
            set { SetByte(4, value); }
        }

        public eModemType ModemType
        {
            get { return (eModemType)data[5]; }
            set { SetByte(5, (int)value); }
        }

        /// <summary>
        /// USB bits: bit 0 no USB host controller, bit 1 no USB host, bit 2 no USB device.
        /// </summary>
        public int SpecialUsbConf
        {
            get { return data[6]; }
            set { SetByte(6, value); }
        }

        /// <summary>
        /// The RTC bits as the RTC column of DataLoggerCapabilities has them: bit 0 RTC alarm,
        /// bit 1 no RTC battery.
        /// </summary>
        public int RtcFeatures
        {
            get { return data[7]; }
        }

        /// <summary>
        /// Bit 0 of <see cref="RtcFeatures"/>.
        /// </summary>
        public bool HasRtcAlarm
        {
            get { return (data[7] & 0x01) != 0; }
            set { SetByte(7, value ? (data[7] | 0x01) : (data[7] & ~0x01)); }
        }

        /// <summary>
        /// Bit 1 of <see cref="RtcFeatures"/> cleared (the bit tells that the battery is missing).
        /// </summary>
        public bool HasRtcBattery
        {
            get { return (data[7] & 0x02) == 0; }
            set { SetByte(7, value ? (data[7] & ~0x02) : (data[7] | 0x02)); }
        }

        /// <summary>
        /// The Ethernet equipment: 0 none; UniCAN 3: 2 Ethernet, 3 Ethernet and multi-gigabit
        /// automotive Ethernet (needs the automotive firmware variant).
        /// </summary>
        public int Ethernet
        {
            get { return data[8]; }
            set { SetByte(8, value); }
        }

        /// <summary>
        /// The logger has the on-board multi-gigabit Ethernet: <see cref="Ethernet"/> is 3.
        /// </summary>
        public bool HasMEthernet
        {
            get { return Ethernet == 3; }
        }

        /// <summary>
        /// The logger sits in a housing for high currents (DCH).
        /// </summary>
        public bool IsDch
        {
            get { return (data[9] & 0x01) != 0; }
            set { SetByte(9, value ? (data[9] | 0x01) : (data[9] & ~0x01)); }
        }

        /// <summary>
        /// The logger needs an upload licence (activation).
        /// </summary>
        public bool ReqUplLic
        {
            get { return (data[9] & 0x02) != 0; }
            set { SetByte(9, value ? (data[9] | 0x02) : (data[9] & ~0x02)); }
        }

        /// <summary>
        /// The type bytes of CAN 1 to CAN 16 (0 none; low six bits 1 high speed, 2 low speed,
        /// 3 high speed with wake-on-CAN and FD, 4 low speed with wake-on-CAN; bit 7 isolated).
        /// The getter gives a copy; assign a whole array (its first 16 bytes are taken) to change
        /// them.
        /// </summary>
        public byte[] CanInterfaces
        {
            get
            {
                byte[] result = new byte[16];
                Array.Copy(data, CanOffset, result, 0, 16);
                return result;
            }
            set
            {
                bool changed = false;
                for (int i = 0; i < 16 && i < value.Length; i++)
                {
                    if (data[CanOffset + i] != value[i])
                    {
                        data[CanOffset + i] = value[i];
                        changed = true;
                    }
                }
                if (changed)
                    OnModified();
            }
        }

        #endregion
    }
}
