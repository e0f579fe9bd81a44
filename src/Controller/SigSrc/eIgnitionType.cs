namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Defines the type of ignition behavior of an ECU
    /// </summary>
    public enum eIgnitionType
    {
        /// <summary>
        /// Unknown ignition behavior
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Ignites with a spark
        /// </summary>
        Spark = 1,

        /// <summary>
        /// Ignites by compression
        /// </summary>
        Compression = 2,

        /// <summary>
        /// Keeps burning all the time
        /// </summary>
        None = 3
    }
}
