namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// CELL_CHANGING comes before the edit is applied and CELL_CHANGED after it.
    /// </summary>
    public enum eTableCellEventType
    {
        /// <summary>
        /// Value in a table will change (as it is user edited)
        /// </summary>
        CELL_CHANGING,
        /// <summary>
        /// Value in a table has changed
        /// </summary>
        CELL_CHANGED
    }
}
