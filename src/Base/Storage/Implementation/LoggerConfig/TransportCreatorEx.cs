namespace DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig
{
    /// <summary>
    /// The transport configuration in the extended format (format byte 2) that the current loggers
    /// read.
    /// </summary>
    public class TransportCreatorEx : TransportCreator
    {
        protected override byte Format => 2;
    }
}
