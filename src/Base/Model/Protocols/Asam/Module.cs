using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols.Asam
{
    /// <summary>
    /// A module of an ASAM description file, which holds the measurable signals.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Module
    {
    }
}
