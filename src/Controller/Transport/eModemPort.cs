namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
	/// <summary>
	/// Modem port specification
	/// </summary>
    public enum eModemPort
    {
		/// <summary>
		/// The values are set explicitly and must not be renumbered.
		/// </summary>
		ExternalAccess = 0,
		UsbIntern = 1,
		UsbExtern = 2,
		Serial = 3
	}
}
