using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A data logger of a project: identity, assigned configurations and what the logger reported
    /// of its instrumentation and licences.
    /// </summary>
    public interface IDataLogger
    {
        string SerNo { get; set; }
        string Vin { get; set; }
        string PhoneNumber { get; set; }
        Project Project { get; set; }

        /// <summary>
        /// The logger's own measurement configuration; null means the project's.
        /// </summary>
        RecordingConfiguration Configuration { get; set; }

        /// <summary>
        /// Sets the configuration as <see cref="Configuration"/> does, for the GUI's own choice.
        /// </summary>
        RecordingConfiguration Configuration_NoCheck { set; }

        TransportConfiguration Transport { get; set; }
        Conversion Conversion { get; set; }

        /// <summary>
        /// The firmware file assigned to the logger.
        /// </summary>
        string Firmware { get; set; }

        bool DeleteData { get; set; }
        int ApiLevel { get; set; }

        /// <summary>
        /// Binary instrumentation block (layout of InstrumentationInfo); null while unknown.
        /// </summary>
        byte[] Instrumentation { get; set; }

        /// <summary>
        /// Binary licence block (layout of LicenseInfo); null while unknown.
        /// </summary>
        byte[] Licenses { get; set; }

        /// <summary>
        /// Number of channel groups the logger records.
        /// </summary>
        int F_NC { get; }
    }

    /// <summary>
    /// A logger that can encrypt its communication and its card.
    /// </summary>
    public interface ISecureDevice
    {
        bool IsProtected { get; set; }
        eEncryptionStrength Strength { get; set; }
        MappedString DevicePassword { get; set; }
    }
}
