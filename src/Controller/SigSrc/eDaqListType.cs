namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Identifies the type of a DAQ-list. 
    /// </summary>
    public enum eDaqListType
    {
        /// <summary>
        /// UNKNOWN is 0, the value of a list type that has not been set.
        /// </summary>
        UNKNOWN = 0,
        /// <summary>
        /// A DAQ_STIM-list contains measurement signals only.
        /// </summary>
        DAQ = 1,
        /// <summary>
        /// A STIM-list contains signals that will be written into memory addresses only.
        /// </summary>
        STIM = 2,
        /// <summary>
        /// A DAQ_STIM-list contains both measurement and stimulation signals 
        /// (could not be observed within ME7-XCP).
        /// </summary>
        DAQ_STIM = 3
    }
}
