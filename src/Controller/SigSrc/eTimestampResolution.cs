namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// This enum defines the timestamp resolution.
    /// </summary>
    public enum eTimestampResolution
    {
        /// <summary>
        /// Timestamp resolution is 1 nanosecond, (2^32)ns equal 4.2949673 seconds, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_1NS = 0,

        /// <summary>
        /// Timestamp resolution is 10 nanoseconds, (2^32)10ns equal 42.949673 seconds, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_10NS = 1,

        /// <summary>
        /// Timestamp resolution is 100 nanoseconds, (2^32)100ns equal 429.49673 seconds, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_100NS = 2,

        /// <summary>
        /// Timestamp resolution is 1 microsecond, (2^32)us equal 71 minutes, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_1US = 3,

        /// <summary>
        /// Timestamp resolution is 10 microseconds, (2^32)10us equal 12 hours, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_10US = 4,

        /// <summary>
        /// Timestamp resolution is 100 microseconds, (2^32)100us equal 5 days, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_100US = 5,

        /// <summary>
        /// Timestamp resolution is 1 millisecond, (2^32)ms equal 49.7 days, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_1MS = 6,

        /// <summary>
        /// Timestamp resolution is 10 milliseconds, (2^32)10ms equal 497 days, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_10MS = 7,

        /// <summary>
        /// Timestamp resolution is 100 milliseconds, (2^32)100ms equal 4971 days, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_100MS = 8,

        /// <summary>
        /// Timestamp resolution is 1 second, (2^32)s equal 136 years, 
        /// (using unsigned 32bit timestamps)
        /// </summary>
        TIME_1S = 9,

        /// <summary>
        /// Picosecond resolutions were appended as 10 to 12 instead of being placed before
        /// TIME_1NS, so the value is not ordered by resolution; at 1 ps a 32-bit timestamp wraps
        /// after about 4.29 ms.
        /// </summary>
        TIME_1PS = 10,

        /// <summary>
        /// At 10 ps a 32-bit timestamp wraps after about 42.9 ms.
        /// </summary>
        TIME_10PS = 11,

        /// <summary>
        /// At 100 ps a 32-bit timestamp wraps after about 429 ms.
        /// </summary>
        TIME_100PS = 12
    }
}
