using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols.J1939
{
    /// <summary>
    /// A J1939 parameter (SPN) as a signal.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Parameter : ISignal
    {
    }
}
