namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Size of smallest addressable unit on the ECU (in bytes).
    /// </summary>
    public enum eAddressGranularity
    {
        /// <summary>
        /// Each value equals its size in bytes.
        /// </summary>
        BYTE = 1,
        WORD = 2,
        DWORD = 4
    }
}
