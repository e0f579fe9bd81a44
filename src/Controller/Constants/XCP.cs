/*
 * Converts an XCP raster's cycle and unit into microseconds or nanoseconds through a
 * picoseconds-per-unit table, and holds clock update cycle limits.
 */
using DE.Velmerix.UniConf.Base.Model.Protocols.Asam.Xcp;

namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
	public static class XCP
	{
		public const ushort ClockUpdateCycleMin = 500;
		public const ushort ClockUpdateCycleMax = 2000;
		public const ushort ClockUpdateCycleDef = 1000;

		/// <summary>
		/// Adding half the divisor before dividing rounds to the nearest value; for example, unit 6
		/// with cycle 5 gives (1000000000*5+500000)/1000000 = 5000. Units 13–15 map to 0 ps, so the
		/// result is 0.
		/// </summary>
		public static ulong GetRastermuSec(this XcpRaster raster)
		{
			if (raster.Cycle == 0)
				return 0;
			else
				return (RasterUnitPs[raster.Unit & 0xF] * raster.Cycle + 500_000) / 1_000_000;
		}

		public static ulong GetRasterNanoSec(this XcpRaster raster)
		{
			if (raster.Cycle == 0)
				return 0;
			else
				return (RasterUnitPs[raster.Unit & 0x0F] * raster.Cycle + 500) / 1_000;
		}

		/// <summary>
		/// Indexed by the unit's low four bits, so it needs exactly 16 entries.
		/// </summary>
		public static ulong[] RasterUnitPs = {
			1000,              // 1 ns
			10 * 1000,         //10 ns
			100 * 1000,        //100 ns
			1000 * 1000,       //1 us
			10 * 1000 * 1000,  //10 us
			100 * 1000 * 1000, //100 us
			1000 * 1000 * 1000,//1 ms
			10UL * 1000 * 1000 * 1000,//10 ms
			100UL * 1000 * 1000 * 1000,//100 ms
			1000UL * 1000 * 1000 * 1000,//1 s
			1,//1 PID
			10,//10 PID
			100,//100 PID
			0,//FreeRunning
			0,//none
			0,//none
		};
	}
}
