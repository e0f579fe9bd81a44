using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A message a signal is built from (an entry of <see cref="Protocols.SystemSignals.SystemSignal.Series"/>).
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class Message
    {
    }
}
