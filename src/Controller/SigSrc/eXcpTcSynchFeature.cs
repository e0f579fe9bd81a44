namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Specification of the required features for the clock.
    /// 
    /// Since version 1.6, profile MCD3_CML as described in 7.3.1.1.
    /// </summary>
    public enum eXcpTcSynchFeature
    {
        /// <summary>
        /// Time stamps but no synchronization requested <para/>
        ///</summary> 
        SynNon = 0,
        /// <summary>
        /// ECU clock has to be synchronized but not to be syntonized.<para/>
        /// 
        /// <para>Explanation:
        /// - In the case of synchronization the slave clock determines the time relatively to the grandmaster clock.
        /// - For syntonization the slave has to use a PLL which will follow the grandmaster clock frequency.</para>
        /// </summary>
        SynchronisationOnly = 1,
        /// <summary>
        /// ECU clock has to be syntonized but not to be synchronized.<para/>
        /// 
        /// <para>Explanation:
        /// - In the case of synchronization the slave clock determines the time relatively to the grandmaster clock.
        /// - For syntonization the slave has to use a PLL which will follow the grandmaster clock frequency.</para>
        /// </summary>
        SyntonizationOnly = 2,
        /// <summary>
        /// ECU clock has to be syntonized and synchronized.<para/>
        /// 
        /// <para>Explanation:
        /// - In the case of synchronization the slave clock determines the time relatively to the grandmaster clock.
        /// - For syntonization the slave has to use a PLL which will follow the grandmaster clock frequency.</para>
        /// </summary>
        SynAll = 3
    }
}
