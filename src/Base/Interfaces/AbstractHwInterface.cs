using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Interfaces
{
    /// <summary>
    /// Hardware settings of a logger interface (<see cref="Model.LoggerInterface.HWInterface"/>).
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class AbstractHwInterface
    {
        [DataMember]
        public string Name { get; set; }
    }
}
