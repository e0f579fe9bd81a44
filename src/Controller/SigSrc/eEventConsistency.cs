namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Describes the consistency of seamless MEAS-reading for a specific ECU event.
    /// </summary>
    public enum eEventConsistency
    {
        /// <summary>
        /// Each ODT can be measured consistent.
        /// </summary>
        ODT = 0,

        /// <summary>
        /// All ODTs of one DAQ-list can be measured consistent
        /// </summary>
        DAQ = 1,

        /// <summary>
        /// All ODTs of all DAQ-lists of one event can be measured consistent
        /// </summary>
        EVENT = 2
    }
}
