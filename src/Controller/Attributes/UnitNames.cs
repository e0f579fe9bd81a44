/*
 * Holds constant text for time-unit symbols from picoseconds to years. Each symbol has a matching
 * composite format string that puts a number, a space and the symbol. The symbols from picoseconds
 * to days are the same texts the duration converters write and accept.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Attributes
{
    public static class UnitNames
    {
        public const string PicoSecond = "ps";
        public const string NanoSecond = "ns";
        public const string MicroSecond = "µs";
        public const string MilliSecond = "ms";
        public const string Second = "s";
        public const string Minute = "min";
        public const string Hour = "h";
        public const string Day = "d";
        public const string Week = "w";
        public const string Month = "mon";
        public const string Year = "yr";

        /// <summary>
        /// Each pattern takes one argument at position {0}; for example, string.Format(SecondFrm,
        /// 5) yields "5 s".
        /// </summary>
        public const string PicoSecondFrm = "{0} ps";
        public const string NanoSecondFrm = "{0} ns";
        public const string MicroSecondFrm = "{0} µs";
        public const string MilliSecondFrm = "{0} ms";
        public const string SecondFrm = "{0} s";
        public const string MinuteFrm = "{0} min";
        public const string HourFrm = "{0} h";
        public const string DayFrm = "{0} d";
        public const string WeekFrm = "{0} w";
        public const string MonthFrm = "{0} mon";
        public const string YearFrm = "{0} yr";
    }
}
