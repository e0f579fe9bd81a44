namespace DE.Velmerix.UniConf.Gui.Controller.Conv
{
    /// <summary>
    ///  Options for exporting events to MDF
    /// </summary>
    public enum eLogEventsExport
    {
        /// <summary>
        /// The export options in increasing detail, with None switching event export off.
        /// </summary>
        None,
        Standard,
        Extended
    }
}
