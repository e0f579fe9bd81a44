namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
	/// <summary>
	/// IrdaType (use UMTS? use CDMA?)
	/// </summary>
    public enum eINetAccessType
    {
        /// <summary>
        /// The values are set explicitly and must not be renumbered.
        /// </summary>
        GsmUmts = 0,
        MsRas = 1,
        LinuxRas = 2
    }
}
