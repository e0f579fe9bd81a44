using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols.Asam.Xcp
{
    /// <summary>
    /// The cycle of an XCP event channel: Cycle times the time unit; Cycle 0 means no cycle.
    /// </summary>
    [DataContract(IsReference = true)]
    public class XcpRaster
    {
        /// <summary>
        /// Number of time units per cycle.
        /// </summary>
        [DataMember]
        public byte Cycle { get; set; }

        /// <summary>
        /// Time unit code; the low four bits select the unit (0 = 1 ns, 1 = 10 ns … 9 = 1 s,
        /// 10 = 1 PID, 11 = 10 PID, 12 = 100 PID, 13 = free running).
        /// </summary>
        [DataMember]
        public byte Unit { get; set; }
    }
}
