using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// How a <see cref="Modem"/> is attached to the data logger (<see cref="Modem.Port"/>).
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class AbstractModemPort
    {
    }
}
