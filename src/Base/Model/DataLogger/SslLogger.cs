using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.DataLogger
{
    /// <summary>
    /// Family base of the UniCAN 2 loggers that upload through the SSL server.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class SslLogger : LoggerBase
    {
    }
}
