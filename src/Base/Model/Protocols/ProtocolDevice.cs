using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols
{
    /// <summary>
    /// A device that signals and channels are measured from by a protocol (AUTOSAR PDU, OBD2 …).
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class ProtocolDevice
    {
    }
}
