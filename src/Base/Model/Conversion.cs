using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// Conversion of recorded data into engineering values by the remote conversion service.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Conversion
    {
    }
}
