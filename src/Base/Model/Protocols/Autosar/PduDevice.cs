using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols.Autosar
{
    /// <summary>
    /// An AUTOSAR device whose signals come in PDUs (described by an ARXML file).
    /// </summary>
    [DataContract(IsReference = true)]
    public class PduDevice : ProtocolDevice
    {
    }
}
