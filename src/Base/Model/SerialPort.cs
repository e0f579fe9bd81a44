using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// Handshake of a <see cref="SerialPort"/>.
    /// </summary>
    public enum SerialHandshaking
    {
        NONE,
    }

    /// <summary>
    /// Parity of a <see cref="SerialPort"/>.
    /// </summary>
    public enum Parity
    {
        NONE,
    }

    /// <summary>
    /// An external modem on a serial port of the data logger.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SerialPort : AbstractModemPort
    {
        public SerialPort()
        {
        }

        [DataMember]
        public uint Baudrate { get; set; }

        [DataMember]
        public uint DataBits { get; set; }

        [DataMember]
        public SerialHandshaking Handshake { get; set; }

        [DataMember]
        public Parity Parity { get; set; }

        /// <summary>
        /// Number of stop bits.
        /// </summary>
        [DataMember]
        public uint StopBits { get; set; }
    }
}
