using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols.Diagnose
{
    /// <summary>
    /// A channel whose value is requested by diagnostic requests.
    /// </summary>
    [DataContract(IsReference = true)]
    public class DiagnoseChannel : Channel
    {
        /// <summary>
        /// The diagnostic device the value is requested from (e.g. an OBD2 device).
        /// </summary>
        [DataMember]
        public ProtocolDevice MeasureDevice { get; set; }
    }
}
