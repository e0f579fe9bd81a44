using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
	/// <summary>
	/// IrdaType (use UMTS? use CDMA?)
	/// </summary>
	public enum eRasType
    {
        /// <summary>
        /// The values are set explicitly and must not be renumbered.
        /// </summary>
        UMTS = 0,
        CDMA = 1,
        [InvisibleField]
		MSRAS = 2
    }
}
