using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols.Asam
{
    /// <summary>
    /// A DAQ list of an ASAM (CCP / XCP) device.
    /// </summary>
    [DataContract(IsReference = true)]
    public class DaqList
    {
    }
}
