namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Describes if the ECU configuration allows to add/remove signals dynamically
    /// (during a measurement is executed).
    /// </summary>
    public enum eDaqConfigType
    {
        /// <summary>
        /// STATIC is 0, so it is the value of an enum that has not been set.
        /// </summary>
        STATIC = 0,
        DYNAMIC = 1
    }
}
