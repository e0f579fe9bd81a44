/*
 * Each flag calls Program.ReadRegIntValue with its own name and 0 on every read, without caching.
 * An option is on when the returned value is non-zero.
 */
using Microsoft.Win32;

namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
	public static class SpecialOptions
	{
		public static bool IgnoreDbcExtended => Program.ReadRegIntValue("IgnoreDbcExtended", 0) != 0;
		public static bool ExtendedModemSelect => Program.ReadRegIntValue("ExtendedModemSelect", 0) != 0;
		public static bool ExternalModem => Program.ReadRegIntValue("ExternalModem", 0) != 0;
		public static bool CanSuperspeed => Program.ReadRegIntValue("CanSuperspeed", 0) != 0;
		public static bool AllowRawExport => Program.ReadRegIntValue("AllowRawExport", 0) != 0;
		public static bool ChangeUniCanComSpeed => Program.ReadRegIntValue("ChangeUniCanComSpeed", 0) != 0;
	}
}
