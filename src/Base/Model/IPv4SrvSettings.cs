using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// IPv4 settings of a <see cref="NetworkDataInterface"/> that is a DHCP server: its own
    /// address and the range it hands out. Addresses are in dotted notation.
    /// </summary>
    [DataContract(IsReference = true)]
    public class IPv4SrvSettings
    {
        public IPv4SrvSettings()
        {
            Address = string.Empty;
            Netmask = string.Empty;
            RangeStart = string.Empty;
            RangeEnd = string.Empty;
        }

        /// <summary>
        /// The interface's own address.
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Netmask { get; set; }

        /// <summary>
        /// The first address handed out.
        /// </summary>
        [DataMember]
        public string RangeStart { get; set; }

        /// <summary>
        /// The last address handed out.
        /// </summary>
        [DataMember]
        public string RangeEnd { get; set; }

        /// <summary>
        /// Copies the values of <paramref name="other"/>.
        /// </summary>
        public void Set(IPv4SrvSettings other)
        {
            Address = other.Address;
            Netmask = other.Netmask;
            RangeStart = other.RangeStart;
            RangeEnd = other.RangeEnd;
        }
    }
}
