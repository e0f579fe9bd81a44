namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Describes, how the ECU provides overload-indication to the tool 
    /// (i.e. EVENT_STAT vs. SERVICE_REQUEST)
    /// </summary>
    public enum eOverloadIndication
    {
        /// <summary>
        /// NONE is 0 and stands for no overload indication.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// Overload indication can possibly returned be at first identification byte or word.
        /// </summary>
        PID = 1,

        /// <summary>
        /// Overload indication can be send at first byte of event channel number.
        /// </summary>
        EVENT = 2
    }
}
