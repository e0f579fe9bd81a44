/*
 * Holds CAN bitrate tables and the minimum, maximum and default values for sample point and jump
 * width. Each bitrate array is sorted fastest first, so index 0 holds its maximum.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
	public static class CANBUS
	{
#region Bus Constrains

		private static readonly uint[] bitratesHS1 = { 1000000, 800000, 666667, 500000, 250000, 125000, 100000,  83333,  62500, 50000 };
		private static readonly uint[] bitratesHS2 = { 2000000, 1000000, 800000, 666667, 500000, 250000, 125000, 100000,  83333,  62500, 50000 };

		private static readonly uint[] bitratesFD2 = { 8000000, 5000000, 4000000, 2000000, 1000000, 800000, 666667, 500000, 250000, 125000, 100000,  83333,  62500, 50000 };

		public static uint[] BitratesLS = { 125000, 100000, 83333, 62500, 50000 };

		/// <summary>
		/// Read once during static initialization; the value then stays fixed for the lifetime of
		/// the type.
		/// </summary>
		public static bool Superspeed { get; } = SpecialOptions.CanSuperspeed;

		public static uint[] BitratesHS { get; } = Superspeed ? bitratesHS2 : bitratesHS1;

		public static uint[] BitratesFD { get; } = bitratesFD2;

		public static uint BitrateDefHS = 500000;
		public static uint BitrateDefLS = 125000;

		/// <summary>
		/// Static initializers run in textual order, so Superspeed and BitratesHS must stay above
		/// this line. With Superspeed on, this is 2000000; otherwise it is 1000000.
		/// </summary>
		public static uint MaxBitrateHS { get; } = BitratesHS[0];
		public static uint MaxBitrateFD { get; } = BitratesFD[0];

		public static uint SamplePtMin = 50;
		public static uint SamplePtMax = 99;
		public static uint SamplePtDef = 66;

		public static uint SecSamplePtMin = 50;
		public static uint SecSamplePtMax = 500;
		public static uint SecSamplePtDef = 66;

		public static uint JumpWdMin = 1;
		public static uint JumpWdMax = 4;
		public static uint JumpWdDef = 2;

#endregion
	}
}
