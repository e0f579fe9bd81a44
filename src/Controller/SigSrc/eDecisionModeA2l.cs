namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Specifies how to handle A2L source files whose transport layer 
    /// could not be unambiguously identified by its content.
    /// </summary>
    public enum eDecisionModeA2l
    {
        /// <summary>
        /// AlwaysAsk is 0, so it is the default when nothing is set.
        /// </summary>
        AlwaysAsk = 0,

        /// <summary>
        /// The Prefer members select a transport layer without asking.
        /// </summary>
        PreferCcp = 1,

        PreferXcp = 2
    }
}
