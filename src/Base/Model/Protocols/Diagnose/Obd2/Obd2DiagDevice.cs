using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols.Diagnose.Obd2
{
    /// <summary>
    /// A device that is read by OBD2 diagnostic requests.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Obd2DiagDevice : ProtocolDevice
    {
    }
}
