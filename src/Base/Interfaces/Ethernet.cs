using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Interfaces
{
    /// <summary>
    /// An Ethernet interface (a physical port or one of its virtual interfaces).
    /// </summary>
    [DataContract(IsReference = true)]
    public class Ethernet : AbstractHwInterface
    {
    }
}
