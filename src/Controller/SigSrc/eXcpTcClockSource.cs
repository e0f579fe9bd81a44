namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Clock source which defines which clock the ECU applies on timestamps. 
    /// </summary>
    public enum eXcpTcClockSource
    {
        /// <summary>
        /// XCP slave clock:
        /// ECU applies its own (possibly synchronized or syntonised) slave clock on a timestamp.
        /// </summary>
        XcpSlaveClock = 0,

        /// <summary>
        /// ECU clock:
        /// ECU applies its resource reserved to stamp a DAQ list.
        /// </summary>
        EcuClock = 1,

        /// <summary>
        /// XCP slave grandmaster clock:
        /// ECU applies its own (possibly synchronized or syntonised) slave-grandmaster clock on a timestamp.
        /// </summary>
        XcpSlaveGrandmasterClock = 2,

        /// <summary>
        /// ECU grandmaster clock:
        /// ECU applies its resource reserved to stamp a DAQ list used as grandmaster.
        /// </summary>  
        EcuGrandmasterClock = 3
    }
}
