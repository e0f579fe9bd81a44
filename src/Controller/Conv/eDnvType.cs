namespace DE.Velmerix.UniConf.Gui.Controller.Conv
{
    /// <summary>
    ///  Type of data conversion
    /// </summary>
    public enum eDnvType
    {
        /// <summary>
        ///  Full server
        /// </summary>
        FullServer,

        /// <summary>
        ///  Local server
        /// </summary>
        LocalServer,

        /// <summary>
        ///  Local
        /// </summary>
        Local
    }
}
