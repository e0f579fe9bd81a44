namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
    /// <summary>
    /// Defines the setting of Connection Test
    /// </summary>
    public enum eConnTestSett
    {
        /// <summary>
        /// NotSet is 0 and stands for no choice made.
        /// </summary>
        NotSet,
        Enabled,
        Disabled
    }
}
