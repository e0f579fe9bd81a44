using System.Linq;

namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// The type of signal source.
    /// </summary>
    public enum eSignalSourceType
    {
        /// <summary>
        /// Unknown is 0, the value of a source that has not been set.
        /// </summary>
        Unknown,

        /// <summary>
        /// Tool specific signal source that can be provided by the 
        /// measurement tool itself (i.e. bypass, memory variables)
        /// </summary>
        System,

        /// <summary>
        /// Signals received from the device connected to standard CAN bus (0123H) without CANfree protocol
        /// </summary>
        CANfree,

        /// <summary>
        /// The members from CCP onward each name one protocol source; their values are implicit, so
        /// inserting a member renumbers the ones after it.
        /// </summary>
        CCP,

        XCP,

        J1939,

        OBD2,

        UDS,

        J1939Diagnose,

        KWP,

        Autosar

    }
}
