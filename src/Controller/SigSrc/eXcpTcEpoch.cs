namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Specifies the time epoch of the ECU clock. 
    /// </summary>
    public enum eXcpTcEpoch
    {
        /// <summary>
        /// Atomic Time (TAI).
        /// </summary>
        AtomicTime = 0,

        /// <summary>
        /// UTC time.
        /// Including leap seconds and time zone.
        /// </summary>
        UTC = 1,

        /// <summary>
        /// arbitrary.
        /// Epoch is known by the ECU
        /// </summary>
        Arbitrary = 2
    }
}
