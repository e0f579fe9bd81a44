/*
 * Holds StdRaster, a value that also appears in StandardTimeValues.UC2pChannelRaster.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
	public static class CHANNEL
	{
		public static uint StdRaster = 100000;
	}
}
