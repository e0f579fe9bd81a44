using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Interfaces
{
    /// <summary>
    /// A digital input or output of the logger.
    /// </summary>
    [DataContract(IsReference = true)]
    public class DigitalIO : AbstractHwInterface
    {
    }
}
