/*
 * Converts CAN frame byte lengths to DLC codes and back, where codes 9–15 cover CAN FD lengths
 * 12–64.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
	public static class DLC
	{
#region Frame Length / DataLength (CAN-FD)

		//CAN-FD: The coding of the lengths 9 ... 15 differs!

		public static int FromLen(uint dl)
		{
			// Longer lengths round up to the next FD length; for example, 13 bytes gives code 10,
			// which ToLen turns back into 16.
			if (dl <= 8) return (int)dl;
			if (dl <= 12) return 9;
			if (dl <= 16) return 10;
			if (dl <= 20) return 11;
			if (dl <= 24) return 12;
			if (dl <= 32) return 13;
			if (dl <= 48) return 14;
			return 15;
		}

		public static uint ToLen(int dlc, bool remote, bool fd)
		{
			if (remote) return 0;
			if (dlc < 0) dlc = 0;
			// Without FD, lengths are capped at 8, so code 12 gives 8, but 24 with FD.
			if (!fd || dlc <= 8) return (uint)Math.Min(8, dlc);
			switch (dlc)
			{
			case 9: return 12;
			case 10: return 16;
			case 11: return 20;
			case 12: return 24;
			case 13: return 32;
			case 14: return 48;
			default: return 64;
			}
		}

		public static uint ValidLen(uint dl)
		{
			if (dl <= 8) return dl;
			if (dl <= 12) return 12;
			if (dl <= 16) return 16;
			if (dl <= 20) return 20;
			if (dl <= 24) return 24;
			if (dl <= 32) return 32;
			if (dl <= 48) return 48;
			return 64;
		}

#endregion
	}
}
