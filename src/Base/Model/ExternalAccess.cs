using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A modem that is reached through an external access device.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ExternalAccess : AbstractModemPort
    {
        public ExternalAccess()
        {
        }
    }
}
