using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Base.Model.Protocols;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A signal carried in CAN messages.
    /// </summary>
    [DataContract(IsReference = true)]
    public class CanSignal : ISignal
    {
        /// <summary>
        /// The protocol device the signal is measured from (e.g. an AUTOSAR PDU device); null for
        /// a plain CAN signal.
        /// </summary>
        [DataMember]
        public ProtocolDevice MeasureDevice { get; set; }
    }
}
