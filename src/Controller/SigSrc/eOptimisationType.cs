namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Defines the strategy used to sort signals within an ODT
    /// (as described in Bosch Road Vehicles - Protocol extension of ASAM MCD-1 CongigDAQ 
    /// Refer to chapter "Algorithm to optimize DAQ lists")
    /// </summary>
    public enum eOptimisationType
    {
        /// <summary>
        /// DEFAULT is 0; the other members choose a sort strategy.
        /// </summary>
        DEFAULT = 0,
        TYPE_16 = 1,
        TYPE_32 = 2,
        TYPE_64 = 3,
        ALIGNMENT = 4,
        /// <summary>
        /// The values are set explicitly and must not be renumbered.
        /// </summary>
        MAX_ENTRY_SIZE = 5
    }
}
