using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
	/// <summary>
	/// Process-wide mutable defaults; changing them affects every later reader.
	/// </summary>
	public static class BUFFER
	{
#region Buffer

		//Buffer min size -> Trigger position 1 Pre Trigger up to 100% are allowed
		public static uint BufferMinSize = 2048;
		//Relative min size currently not used
		public static bool RelativeMinSize = false;

		// Buffer max size -> Blue range on buffer usage
		public static uint BufferMaxSize = 90;
		//Relative max size defines the Live <-> OneShot buffer border
		public static bool RelativeMaxSize = true;

		// Pretrigger size -> Prehistory size
		public static uint PreTriggerSize = 0;
		//Relative destinguishes if PreTriggerSize is in % (TRUE) or KiB (FALSE)
		public static bool RelativePreTriggerSize = false;
		//Buffer type defines FIFO or RAM buffer, desition is made by channel group. Is stored in device config
		public static BufferType BufferType = BufferType.FIFO;

#endregion
	}
}
