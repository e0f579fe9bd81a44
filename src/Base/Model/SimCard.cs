using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// How a <see cref="SimCard"/> chooses its mobile network.
    /// </summary>
    public enum NetworkSelection
    {
        /// <summary>
        /// The modem chooses the network itself.
        /// </summary>
        Auto,
    }

    /// <summary>
    /// The SIM card in a <see cref="Modem"/>.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SimCard
    {
        public SimCard()
        {
        }

        [DataMember]
        public string AccessPointName { get; set; }

        [DataMember]
        public string Pin { get; set; }

        [DataMember]
        public string SmsCenter { get; set; }

        [DataMember]
        public string TargetNumber { get; set; }

        [DataMember]
        public NetworkSelection NetworkSelectionStrategy { get; set; }

        /// <summary>
        /// Minimum signal quality for a connection; 0 for any.
        /// </summary>
        [DataMember]
        public uint RequiredQuality { get; set; }
    }
}
