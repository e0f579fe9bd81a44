namespace DE.Velmerix.UniConf.Base.Model.Transport
{
    /// <summary>
    /// Compression of the files a data logger uploads (<see cref="TransportConfiguration.CompressionType"/>).
    /// </summary>
    public enum CompressionType
    {
        /// <summary>
        /// Files are uploaded as they are.
        /// </summary>
        None = 0,
    }
}
