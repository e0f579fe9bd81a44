using System.Collections.Generic;

namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    /// <summary>
    /// What a data logger connected by USB reported when it was found: where it is, who it is,
    /// its instrumentation, licences and capabilities.
    /// </summary>
    public class ConnDeviceInfo
    {
        /// <summary>
        /// The serial port of the logger ("COM3").
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// The serial number with the family suffix ("12345-CAN2L", "12345-UC3DL").
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// The device family: 0 UniCAN 2, 1 SSL family, 3 UniCAN 3.
        /// </summary>
        public uint DeviceType { get; set; }

        /// <summary>
        /// The firmware version as major &lt;&lt; 8 | minor (3.2 is 0x302).
        /// </summary>
        public uint FwVersion { get; set; }

        /// <summary>
        /// The hardware revision ("C100"); its first three characters identify the model.
        /// </summary>
        public string HwRevision { get; set; }

        public InstrumentationInfo Instrumentation { get; set; }

        public LicenseInfo Licensing { get; set; }

        /// <summary>
        /// The capabilities by number, each with its entries (88 certificate store, 35 flash
        /// routine); empty when the logger reports none.
        /// </summary>
        public IDictionary<int, IList<CapabilityEntry>> Capabilities { get; set; } = new Dictionary<int, IList<CapabilityEntry>>();

        /// <summary>
        /// The logger reports an overload.
        /// </summary>
        public bool HasOverload { get; set; }

        /// <summary>
        /// The logger holds an AES key (its data are encrypted).
        /// </summary>
        public bool IsEncrypted { get; set; }

        /// <summary>
        /// The logger was found since the device list was last handled; cleared once it is.
        /// </summary>
        public bool IsNew { get; set; }
    }
}
