using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Trigger
{
    /// <summary>
    /// A trigger that never fires.
    /// </summary>
    [DataContract(IsReference = true)]
    public class AlwaysOffTrigger : ITrigger
    {
    }
}
