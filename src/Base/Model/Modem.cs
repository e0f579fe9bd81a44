using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A mobile phone modem as the network interface of a data logger.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Modem : AbstractNetworkInterface
    {
        public Modem()
        {
        }

        /// <summary>
        /// How the modem is attached: a <see cref="SerialPort"/>, an external <see cref="UsbPort"/>,
        /// <see cref="ExternalAccess"/>, or null for the internal USB modem.
        /// </summary>
        [DataMember]
        public AbstractModemPort Port { get; set; }

        [DataMember]
        public Ppp PppConnection { get; set; }

        [DataMember]
        public SimCard SimCardGprs { get; set; }

        /// <summary>
        /// The modem settings may be changed remotely.
        /// </summary>
        [DataMember]
        public bool ForceRemoteChange { get; set; }
    }
}
