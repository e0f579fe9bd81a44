namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// List of possible values for the ASAM2 scaling unit of a timestamp,
    /// set in object DAQ_EVENT, when bit CLUSTER_XCP (0x0100) in attribute CLUSTER
    /// of object IF_DATA_XCPPLUS is set.
    /// </summary>
    public enum eAsap2ScalingUnits : uint
    {
        /// <summary>
        /// Time resolution is 1 microsecond.
        /// </summary>
        T001musec = 0,

        /// <summary>
        /// Time resolution is 10 microsecond.
        /// </summary>
        T010musec = 1,

        /// <summary>
        /// Time resolution is 100 microsecond.
        /// </summary>
        T100musec = 2,

        /// <summary>
        /// Time resolution is 1 millisecond.
        /// </summary>
        T001msec = 3,

        /// <summary>
        /// Time resolution is 10 milliseconds.
        /// </summary>
        T010msec = 4,

        /// <summary>
        /// Time resolution is 100 milliseconds.
        /// </summary>
        T100msec = 5,

        /// <summary>
        /// Time resolution is 1 second.
        /// </summary>
        T01sec = 6,

        /// <summary>
        /// Time resolution is 10 seconds.
        /// </summary>
        T10sec = 7,

        /// <summary>
        /// Time resolution is 1 minute.
        /// </summary>
        T01min = 8,

        /// <summary>
        /// Time resolution is 1 hour.
        /// </summary>
        T01hr = 9,

        /// <summary>
        /// Time resolution is 1 day.
        /// </summary>
        T01day = 10,

        /// <summary>
        /// Angle based time, single revolution, in degree.
        /// </summary>
        AngDeg = 100,

        /// <summary>
        /// Angle based time, single revolution, in revolutions.
        /// </summary>
        AngRevl = 101,

        /// <summary>
        /// Angle based time, double revolution.
        /// </summary>
        Ang2Revl = 102,

        /// <summary>
        /// Angle based time, combined revolution (revolution type is RevlType_Combined field in IF_DATA_BYPASS/OSEK_TTSCHEDULER_BYTYPE).
        /// </summary>
        AngComb = 103,

        /// <summary>
        /// Real-time based sample cycles in microseconds.
        /// </summary>
        EFrameAvl = 998,

        /// <summary>
        /// Event-based sample cycles in microseconds.
        /// </summary>
        ENewVal = 999,

        /// <summary>
        /// Not deterministic events (CPU cycles, number of packets) e.g. FETKxxx.
        /// </summary>
        ENonDet = 1000
    }
}
