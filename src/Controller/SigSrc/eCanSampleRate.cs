namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Specifies the number of samples per bit.
    /// (How many times the ECU has to read the bus within a single bit transfer.)
    /// </summary>
    public enum eCanSampleRate
    {
        /// <summary>
        /// Each value equals the number of samples taken per bit.
        /// </summary>
        SINGLE = 1,
        TRIPLE = 3
    }
}
