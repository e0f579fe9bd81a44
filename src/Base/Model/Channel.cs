using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A channel of a channel group: the signal it records.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Channel
    {
        [DataMember]
        public ISignal Signal { get; set; }
    }
}
