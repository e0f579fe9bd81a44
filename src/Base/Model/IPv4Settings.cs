using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// IPv4 settings of a <see cref="NetworkDataInterface"/> as a client: an address from a DHCP
    /// server or a static one. Addresses are in dotted notation.
    /// </summary>
    [DataContract(IsReference = true)]
    public class IPv4Settings
    {
        public IPv4Settings()
        {
            Dhcp = true;
            Address = string.Empty;
            Netmask = string.Empty;
            Gateway = string.Empty;
            Dns = string.Empty;
        }

        /// <summary>
        /// The address comes from a DHCP server; the other values are not used then.
        /// </summary>
        [DataMember]
        public bool Dhcp { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Netmask { get; set; }

        [DataMember]
        public string Gateway { get; set; }

        /// <summary>
        /// The name server.
        /// </summary>
        [DataMember]
        public string Dns { get; set; }

        /// <summary>
        /// Copies the values of <paramref name="other"/>.
        /// </summary>
        public void Set(IPv4Settings other)
        {
            Dhcp = other.Dhcp;
            Address = other.Address;
            Netmask = other.Netmask;
            Gateway = other.Gateway;
            Dns = other.Dns;
        }
    }
}
