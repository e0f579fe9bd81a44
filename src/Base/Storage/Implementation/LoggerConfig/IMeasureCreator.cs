namespace DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig
{
    /// <summary>
    /// Writes the measurement configuration of the logger it was made for.
    /// </summary>
    public interface IMeasureCreator
    {
        /// <summary>
        /// The logger applies the configuration at once instead of at its next start.
        /// </summary>
        bool ImmediateUpdate { get; set; }

        /// <summary>
        /// The logger deletes its recorded data when it takes the configuration.
        /// </summary>
        bool DeleteData { get; set; }

        void WriteConfiguration(string uri);
    }
}
