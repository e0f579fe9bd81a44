namespace DE.Velmerix.UniConf.Gui.Controller.Conv
{
    /// <summary>
    /// This enumeration defines the possible zipping methods for MDF4
    /// </summary>
    public enum eMdf4Compression
    {
        /// <summary>
        /// Uncompressed output
        /// </summary>
	    None,
        /// <summary>
        /// DEFLATE
        /// </summary>
        Deflate,
        /// <summary>
        /// Transpose and DEFLATE
        /// </summary>
        TransposeDeflate
    }
}
