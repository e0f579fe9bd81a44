namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// The values 0 to 2 run from the most readable clock to the least readable one.
    /// </summary>
    public enum eXcpTcClockReadability
    {
        /// <summary>
        /// The Ecu clock source is XCP slave clock or XCP grandmaster clock;
        /// randomly readable with command GET_CLOCK_INFO.
        /// </summary>
        RandomlyReadable = 0,

        /// <summary>
        /// The ECU clock source is ECU clock or ECU grandmaster clock;
        /// readable only by reception of a first TIME_CORRELATION_PROPERTIES (EVENT_CODE = 17).
        /// </summary>
        LimitedReadable = 1,

        /// <summary>
        /// This is the ECU clock source. not readable
        /// No further information given by EcuInfo.
        /// </summary>
        NotReadable = 2 
    }
}
