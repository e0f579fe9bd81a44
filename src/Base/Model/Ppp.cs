using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// Kind of dial-up connection of a <see cref="Ppp"/>.
    /// </summary>
    public enum PppType
    {
        NORMAL,
        AUTO_DETECTION,
        UMTS,
        UNSUPPORTED,
    }

    /// <summary>
    /// Authentication of a <see cref="Ppp"/> connection.
    /// </summary>
    public enum PppAuthentication
    {
        CHAP,
    }

    /// <summary>
    /// The PPP (dial-up) connection of a <see cref="Modem"/>.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Ppp
    {
        public Ppp()
        {
        }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public PppType ConnectionType { get; set; }

        [DataMember]
        public PppAuthentication Authentication { get; set; }

        /// <summary>
        /// Time-out of the connection in seconds; 0 for none.
        /// </summary>
        [DataMember]
        public uint ConnectionTimeout { get; set; }
    }
}
