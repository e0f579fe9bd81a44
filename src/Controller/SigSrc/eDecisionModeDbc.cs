namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Specifies how to handle DBC source files whose protocol could not 
    /// be unambiguously identified by its content.
    /// </summary>
    public enum eDecisionModeDbc
    {
        /// <summary>
        /// ConfirmJ1939 is 0, so it is the default when nothing is set.
        /// </summary>
        ConfirmJ1939 = 0,

        Auto = 1,

        AlwaysAsk = 2,

        /// <summary>
        /// NoJ1939 makes the file never be treated as J1939.
        /// </summary>
        NoJ1939 = 3
    }
}
