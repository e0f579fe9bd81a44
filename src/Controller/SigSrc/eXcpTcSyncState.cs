namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Only the states 0 to 2 exist; the Synchronous member describes a combination the comment
    /// calls not possible.
    /// </summary>
    public enum eXcpTcSyncState
    {
        /// <summary>
        /// Nothing specific known on ECU clock synchronization state.
        /// This feature is not used by the XCP slave which owns the clock (i.e. SyncFeature = SYN_NON (0)).
        /// However other features are supported.
        /// </summary>
        DontCare = 0,

        /// <summary>
        /// ECU clock is syntonized and may be synchronized (i.e. SyncFeature = SYN_ALL (3)).
        /// </summary>
        Syntonous = 1,

        /// <summary>
        /// ECU clock is synchronized but NOT syntonized.
        /// This is NOT possible because using synchronization implies using syntonization
        /// (i.e. SyncFeature = SYNCHRONISATION_ONLY (1)).
        /// 
        /// <para>Explanation:
        /// In the case of synchronization the slave clock determines the time relatively to the grandmaster clock.
        /// For syntonization the slave has to use a PLL which will follow the grandmaster clock frequency.</para>
        /// </summary>
        Synchronous = 2
    }
}
