using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A network interface with IP settings of its own (<see cref="Wlan"/>, <see cref="Lan"/>,
    /// <see cref="RndisUsb"/>). It is either a DHCP client or static (<see cref="Ipv4"/>) or a
    /// DHCP server for its peers (<see cref="Ipv4Srv"/>), as <see cref="DhcpSrv"/> says; both
    /// settings are kept and never null.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class NetworkDataInterface : AbstractNetworkInterface
    {
        [DataMember]
        private IPv4Settings ipv4;
        [DataMember]
        private IPv4SrvSettings ipv4Srv;

        protected NetworkDataInterface()
        {
            CreateSettings();
        }

        /// <summary>
        /// The interface is a DHCP server (<see cref="Ipv4Srv"/> applies) instead of a client
        /// (<see cref="Ipv4"/> applies).
        /// </summary>
        [DataMember]
        public bool DhcpSrv { get; set; }

        /// <summary>
        /// The address settings as a client.
        /// </summary>
        public IPv4Settings Ipv4 => ipv4;

        /// <summary>
        /// The address settings as a DHCP server.
        /// </summary>
        public IPv4SrvSettings Ipv4Srv => ipv4Srv;

        /// <summary>
        /// Both settings exist also when a stored file holds none.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            CreateSettings();
        }

        private void CreateSettings()
        {
            ipv4 = new IPv4Settings();
            ipv4Srv = new IPv4SrvSettings();
        }
    }
}
