namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// This enum describes the size of the time value used in XCP_ON_CANFD_IN measurement messages.
    /// </summary>
    public enum eTimestampSize
    {
        /// <summary>
        /// There is no timestamp in measurement messages.
        /// </summary>
        NO_TIMESTAMP = 0,

        /// <summary>
        /// Time value has a size of 8 bit.
        /// </summary>
        BYTE = 1,

        /// <summary>
        /// Time value has a size of 16 bit.
        /// </summary>
        WORD = 2,

        /// <summary>
        /// Time value has a size of 32 bit.
        /// Drawback: massive amount of bus load on low speed (Transmitting above 500 kbit/sec is not allowed.) 
        /// and large amount of data on high speed (see SyncMode).
        /// </summary>
        DWORD = 4
    }
}
