using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// An external modem on a USB port of the data logger.
    /// </summary>
    [DataContract(IsReference = true)]
    public class UsbPort : AbstractModemPort
    {
        public UsbPort()
        {
        }
    }
}
