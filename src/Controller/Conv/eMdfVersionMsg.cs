namespace DE.Velmerix.UniConf.Gui.Controller.Conv
{
    /// <summary>
    /// This enumeration defines the possible version of MDF for the messages
    /// </summary>
    public enum eMdfVersionMsg
    {
        /// <summary>
        /// V4.1.0
        /// </summary>
        V410 = 410,
        /// <summary>
        /// V4.1.1
        /// </summary>
        V411 = 411,
        /// <summary>
        /// V4.2.0
        /// </summary>
        V420 = 420
    }
}
