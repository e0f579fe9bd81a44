namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
	/// <summary>
	/// Modem port specification
	/// </summary>
    public enum eINetAccessIntf
    {
        /// <summary>
        /// The values are set explicitly and must not be renumbered.
        /// </summary>
        MdmInt = 0,
        MdmExt = 1,
        Serial = 2
    }
}
