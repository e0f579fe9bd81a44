using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A network over the USB port of a data logger (RNDIS).
    /// </summary>
    [DataContract(IsReference = true)]
    public class RndisUsb : NetworkDataInterface
    {
        public RndisUsb()
        {
        }
    }
}
