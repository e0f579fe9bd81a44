namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// This enum describes the timestamp mode the ECU uses in XCP_ON_CANFD_IN measurement messages.
    /// </summary>
    public enum eSyncMode
    {
        /// <summary>
        /// Each CAN-ID owns its own clock. CAN-IDs can be measured absolute synchronized with each other.
        /// </summary>
        SINGLE = 0,

        /// <summary>
        /// Each CAN-ID may own its own clock OR share a common clock with another IDs.
        /// </summary>
        DUAL = 1
    }
}
