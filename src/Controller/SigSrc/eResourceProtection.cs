namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
	/// <summary>
	/// This enum describes what modes of the ECU are protected by the XCP-seed&key procedure.
    /// 
    /// Note: Remark that seed&key takes place before ECU is running. 
    /// If seed&key is required, any signal access (even at startup: flash erase OR 
    /// check of memory blocks) is denied until unlock is completed. To allow a ECU flash script 
    /// or a data acquisition XCP tool contents first, its provider has to provide the 
    /// correrct seed&key implementation.
	/// </summary>
    public enum eResourceProtection
    {
		/// <summary>
		/// No XCP-protection.
		/// </summary>
		NONE = 0,

        /// <summary>
        /// Calibration protected by XCP-seed&key.
        /// </summary>
        CAL = 1,

        /// <summary>
        /// Measurement protected by XCP-seed&key.
        /// </summary>
        DAQ = 2,

        /// <summary>
        /// Flash programming protected by XCP-seed&key.
        /// </summary>
        PGM = 64
    }
}
