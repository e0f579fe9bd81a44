using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Base.Storage;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// Transport configuration of an SSL data logger: besides the data server
    /// (<see cref="TransportConfiguration.Target"/>) it has a negotiation server.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SslTransportConfiguration : TransportConfiguration
    {
        public SslTransportConfiguration()
        {
        }

        /// <summary>
        /// The HTTPS server the data logger negotiates the upload with; null for none.
        /// </summary>
        [DataMember]
        public IStorageServer Negotiation { get; set; }
    }
}
