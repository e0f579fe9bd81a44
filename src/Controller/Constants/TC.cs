namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
    /// <summary>
    /// Each setting has a Min, Max and Def value; every Def lies inside its own range, and a value
    /// is only meaningful to the user when checked against these bounds.
    /// </summary>
    public static class TC
    {
        //Range and default setting for durations
        public const uint DurationEndMin = 600, DurationEndMax = 43200, DurationEndDef = 21600;
        /// <summary>
        /// DurationPeriodDef equals DurationPeriodMin (600), so the default is also the shortest
        /// allowed period.
        /// </summary>
        public const uint DurationPeriodMin = 600, DurationPeriodMax = 21600, DurationPeriodDef = 600;
        public const uint DurationStartUpMin = 600, DurationStartUpMax = 21600, DurationStartUpDef = 600;

        //Range and default setting for fast retries
        public const uint FastRetryCountMin = 0, FastRetryCountMax = 10, FastRetryCountDef = 3;
        /// <summary>
        /// FastRetryTime ranges from 1 to 300, which is well below the SlowRetryTime range that
        /// starts at 300.
        /// </summary>
        public const uint FastRetryTimeMin = 1, FastRetryTimeMax = 300, FastRetryTimeDef = 120;

        //Range and default setting for klemme15
        public const uint Klemme15EndMin = 10, Klemme15EndMax = 3600, Klemme15EndDef = 10;

        //Range and default setting for period
        public const uint PeriodMin = 120, PeriodMax = 21600, PeriodDef = 1200;

        //Range and default setting for slow retries
        public const uint SlowRetryCountMin = 0, SlowRetryCountMax = 5, SlowRetryCountDef = 3;
        /// <summary>
        /// SlowRetryTimeMin (300) equals FastRetryTimeMax, so the two ranges touch at 300 and never
        /// overlap.
        /// </summary>
        public const uint SlowRetryTimeMin = 300, SlowRetryTimeMax = 1200, SlowRetryTimeDef = 300;

        //Range and default setting for start up
        public const uint StartUpTimeMin = 10, StartUpTimeMax = 3600, StartUpTimeDef = 10;

        /// <summary>
        /// The order here is Def, Min, Max, which differs from the Min, Max, Def order used on the
        /// other lines.
        /// </summary>
        public const uint FileSizeDef = 256, FileSizeMin = 8, FileSizeMax = 4096;
    }
}
