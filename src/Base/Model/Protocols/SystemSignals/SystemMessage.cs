using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols.SystemSignals
{
    /// <summary>
    /// A message that the logger produces itself, named by its system id (the GPS messages are
    /// 0x60000003 to 0x60000009).
    /// </summary>
    [DataContract(IsReference = true)]
    public class SystemMessage : Message
    {
        [DataMember]
        public uint SystemId { get; set; }
    }
}
