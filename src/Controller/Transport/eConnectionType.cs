namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
	/// <summary>
	/// type for LAN connection (use LAN? use MODEM?)
	/// </summary>
    public enum eConnectionType
    {
        /// <summary>
        /// NONE is 0 and stands for no connection.
        /// </summary>
        NONE = 0,
        MODEM = 1,
        WLAN = 2,
        LAN = 3,
        RNDIS = 4
    }
}
