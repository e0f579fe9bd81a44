using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// The wired Ethernet interface of a data logger.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Lan : NetworkDataInterface
    {
        public Lan()
        {
        }
    }
}
