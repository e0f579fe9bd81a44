namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Defines the communication scope for a command sent from master to slave 
    /// (like XCP_SET_MTA and GET_DAQ_PROCESSOR_INFO)
    /// </summary>
    public enum eDaqScope
    {
        /// <summary>
        /// Command applies to the DAQ-list only.
        /// </summary>
        DAQ = 0,

        /// <summary>
        /// Command applies to a single ODT within a ODT list only.
        /// </summary>
        ODT = 1
    }
}
