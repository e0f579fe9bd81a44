namespace DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig
{
    /// <summary>
    /// Writes the transport configuration of the logger it was made for.
    /// </summary>
    public interface ITransportCreator
    {
        /// <summary>
        /// The logger applies the configuration at once instead of at its next start.
        /// </summary>
        bool ImmediateUpdate { get; set; }

        void WriteConfiguration(string uri);
    }
}
