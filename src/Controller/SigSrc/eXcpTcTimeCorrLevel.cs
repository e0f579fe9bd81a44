using System.Linq;

namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// The values rise with capability, from None (0) to Advanced (2).
    /// </summary>
    public enum eXcpTcTimeCorrLevel
    {
        /// <summary>
        /// ECU clock synchronization and alignment are not supported. There is no XCP_EVENT_STAT message (TL = ETH);
        /// no XCP_EVENT_STAT or XCP_SERV_TIME_SYNCH command (TL = CAN).
        /// There may be synchronization and alignment indications given from a GPTP time source.
        /// </summary>
        None = 0,

        /// <summary>
        /// ECU supports oversampling only and not hardware clock synchronization and alignment.
        /// Only for XCP v1.2 BCP features for compatibility reasons. That means the ECU clock is bypassed;
        /// sampling events are triggered by a free running gpTP clock only (no hardware synchronization).
        /// </summary>
        Legacy = 1,

        /// <summary>
        /// ECU supports ECU clock synchronization and alignment (version >= 1.4).
        /// Even if slave clock drives the ECU clock (XCP_TIME_SYNC), 
        /// ECU is able to timestamp measurement with its own fast clock (XCP_TIME_REL). 
        /// Such a system supports specific features such as computation of IO time, 
        /// latency along the complete signal path (sensor to ECU and vice-versa), 
        /// and with a fine GPTP4 configuration, engine dynamic OT (timestamping is a part of the 
        /// standard XCP protocol, hardware requirement concerns the ECU only). 
        /// This level may be interesting for future but requires a GPTP-time-master in XCP network.
        /// </summary>
        Advanced = 2
    }
}
