/*
 * Wraps one data-logger model for the project tree. It resolves the logger's own measurement,
 * transport and conversion controllers, falling back to project defaults, and edits its type,
 * serial number, VIN and encryption settings, raising DataLoggerChanged after each edit. It drives
 * the device over a serial port through U2DeviceTimedProgress sessions to format or initialise
 * cards, write configurations, flash firmware and start or stop recording. It also writes
 * configuration, firmware and license files to folders, cards or upload storage. CheckErrors
 * validates the effective configurations against capabilities, licenses and API levels. Card
 * operations share static progress fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using DE.Velmerix.Library.U2Library;
using DE.Velmerix.UniConf.Base.Basics;
using DE.Velmerix.UniConf.Base.Messages;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.DataLogger;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage;
using DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig;
using DE.Velmerix.UniConf.Gui.Controller.Components;
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Controller.Conv;
using DE.Velmerix.UniConf.Gui.Controller.Intf;
using DE.Velmerix.UniConf.Gui.Controller.SigOut;
using DE.Velmerix.UniConf.Gui.Controller.Stp;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.GuiBase.Properties;
using DE.Velmerix.UniConf.GuiBase.Utils;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    /// <summary>
    /// Model and dataLogger refer to the same IDataLogger at all times; the LoggerType setter is
    /// the only place that swaps that object and then drops every cache derived from it.
    /// </summary>
    [Serializable]
    public class DataLoggerCtrl : Ctrl, IComparable, Components.ITimedProgress
    {
        /// <summary>
        /// Result record filled by CheckFirmwareCompatibility: each string is a display value for
        /// one check, and the bool beside it marks that check as failed.
        /// </summary>
        public struct FirmwareProperties
        {
            public string Version;
            public bool VersionProblem;
            public string ReqVersion;
            public bool ReqVersionProblem;
            public string TargetDevice;
            public bool TargetDeviceProblem;
            public string TargetVariant;
            public bool TargetVariantProblem;
            public string FeatLev;
            public bool FeatLevProblem;
            public string Mtc;
            public bool MtcProblem;
            /// <summary>
            /// Holds the single ranked problem. A device-type or variant mismatch is set first, and
            /// the licence and version checks only overwrite NO_PROBLEM.
            /// </summary>
            public eUpdateProblem Problem;
        }

        /// <summary>
        /// Byte offsets into a firmware image, used only by SaveFirmware. A 16-bit block length is
        /// read at offset 6, a checksum computed from offset 12 is written at offset 8, and byte 40
        /// carries the update flags.
        /// </summary>
        private const int CrcPosition = 8;
        private const int CrcStart = 12;
        /// <summary>
        /// 253 is 0xFD, the bitwise complement of ImmediateUpdate (2). ANDing with it clears only
        /// that bit, while ORing with ImmediateUpdate sets it.
        /// </summary>
        private const byte DelayedUpdate = 253;
        private const int FwHeaderLength = 6;
        private const int HeaderFlagsPosition = 40;
        private const byte ImmediateUpdate = 2;
        /// <summary>
        /// Passed as the first timeout argument to Connect by most USB sessions; the second
        /// argument is the user's ComTimeout setting.
        /// </summary>
        private const uint U2LibWriteTimeout = 2000u;

        /// <summary>
        /// Set by setLoggertypeFlags from the model's runtime type. isUniCan2 is just the negation
        /// of isUniCan3, so an SSL logger also has isUniCan2 true.
        /// </summary>
        private bool isUniCan2, isUniCan3, isSsl;
        /// <summary>
        /// Lazily resolved controller caches for the model's configuration, conversion and
        /// transport. Null means not resolved yet, and the getters search again on the next access.
        /// </summary>
        private DE.Velmerix.UniConf.Gui.Controller.Conf.ConfigurationCtrl currentConfig;
        private DE.Velmerix.UniConf.Gui.Controller.Conv.ConversionCtrl currentConversion;
        private DE.Velmerix.UniConf.Gui.Controller.Transport.TransportConfigCtrl currentTConfig;
        private IDataLogger dataLogger;
        /// <summary>
        /// Null until the LoggerType getter maps the model's runtime type; reset to null whenever
        /// the model object is replaced.
        /// </summary>
        private eLoggerType? loggerType;
        /// <summary>
        /// Non-null only while UploadTransportConfiguration runs with an alternate transport
        /// config; UploadFile prefers it as the target server.
        /// </summary>
        private Uri oldServer;
        private Project project;
        private ProjectCtrl projectCtrl;
        /// <summary>
        /// Built on first use by Capabilities. Reset when the logger type changes, because the
        /// capabilities depend on the concrete model type.
        /// </summary>
        private DataLoggerCapabilities capabilities;
        private InstrumentationInfo instrumentation;
        private LicenseInfo licenses;

        /// <summary>
        /// Static and therefore shared by every controller and by the static card methods.
        /// Overlapping card or USB operations would read and overwrite the same cancel flag, start
        /// time and caption.
        /// </summary>
        private static bool cardProgressCancelled;
        private static DateTime CardProgressStart;
        private static string CardProgressCaption;

        /// <summary>
        /// Stores the model and its owning project. The logger type is left unresolved so the first
        /// LoggerType read derives it from the model's runtime type.
        /// </summary>
        public DataLoggerCtrl(ProjectCtrl parent, IDataLogger dataLogger)
            : base(parent)
        {
            // Both the base Model and the typed field point at the same logger object from here
            // on.
            this.Model = this.dataLogger = dataLogger;
            project = (Project)parent.Model;
            projectCtrl = parent;
            loggerType = null;
            oldServer = null;
            setLoggertypeFlags();
        }

        /// <summary>
        /// Raised by OnDataLoggerChanged after every setter, even when the setter rejected the new
        /// value.
        /// </summary>
        public event EventHandler<DataLoggerEventArgs> DataLoggerChanged;

        /// <summary>
        /// Display and sort text. A trailing " *" marks a logger that has its own configuration,
        /// transport or conversion rather than only project defaults.
        /// </summary>
        public override string Name
        {
            get
            {
                bool hasConfig = false;
                hasConfig |= CurrentConfig != null;
                hasConfig |= CurrentTConfig != null;
                hasConfig |= CurrentConversion != null;
                string format;
                // Example: SerialNum "123-CAN2L", Vin "ABC" and a config assigned give "123-CAN2L
                // (ABC) *" with SortSerial set, or "ABC (123-CAN2L) *" otherwise.
                if (Program.Settings.Projects.SortSerial)
                {
                    format = "{0} ({1}){2}";
                }
                else
                {
                    format = "{1} ({0}){2}";
                }
                return String.Format(format, SerialNum, Vin, hasConfig ? " *" : String.Empty);
            }
        }

        /// <summary>
        /// The getter reads the model directly. The setter normalises the suffix, validates the
        /// number, re-keys the project's logger index and only then writes the model.
        /// </summary>
        public String SerialNum
        {
            get => dataLogger.SerNo;
            set
            {
                String serNr = value;
                // A null or empty value changes nothing, but the change event below still fires.
                if (!serNr.IsNullOrEmpty())
                {
                    bool allow = true;
                    // Replaces everything after the first '-' with the family suffix for the
                    // current logger type, e.g. "123-XYZ" becomes "123-CAN2L" for a non-UniCan3
                    // type.
                    CorrectSerialNrExt(ref serNr, LoggerType);
                    // Returns error text for a rejected number or null when it is acceptable; it
                    // receives serNr by reference and may adjust it before ReKeyLogger sees it.
                    String invalid = ProjectCtrl.CheckLoggerSerNr(ref serNr, (ProjectCtrl)Parent, Model);
                    if (invalid != null)
                    {
                        allow = false;
                        Control.Log(0, "{0} ({1})", invalid, serNr);
                    }
                    // The model keeps its old number unless the parent successfully moves this
                    // controller from the old key to the new one, so the index and the model never
                    // disagree.
                    if (allow && ((ProjectCtrl)Parent).ReKeyLogger(this, dataLogger.SerNo, serNr))
                    {
                        dataLogger.SerNo = serNr;
                    }
                }

                OnDataLoggerChanged();
            }
        }

        /// <summary>
        /// Numeric part before the first '-', or 0 when none can be parsed. Example: "00123-CAN2L"
        /// gives index 5, then "00123" trimmed to "123", then 123.
        /// </summary>
        public Int32 SerialNumInt
        {
            get
            {
                string str = dataLogger.SerNo;

                // Numbers starting with five zeros are treated as unset and yield 0 before any
                // parsing.
                if (string.IsNullOrEmpty(str) || str.StartsWith("00000"))
                {
                    // invalid serial number
                    return 0;
                }

                int posi = str.IndexOf('-');
                // A '-' at index 0 or no '-' at all (IndexOf returns -1) leaves nothing before the
                // dash to parse.
                if (posi < 1)
                {
                    // does not contain a postion that can be parsed
                    return 0;
                }

                // Leading zeros and spaces are stripped, so "00000-..." is caught above and " 0-X"
                // ends up empty and returns 0 here.
                str = (str.Substring(0, posi)).TrimStart('0', ' ');
                if (str.Length < 1)
                {
                    return 0;
                }

                int iRetVal = 0;
                // Values outside Int32 range or with non-digit characters fail TryParse and fall
                // back to 0.
                if (!Int32.TryParse(str, out iRetVal))
                {
                    iRetVal = 0;
                }

                return iRetVal;
            }
        }

        /// <summary>
        /// The setter ignores null or empty input and, unless the LongVIN setting is on, any VIN
        /// longer than 17 characters; the change event fires either way.
        /// </summary>
        public String Vin
        {
            get => dataLogger.Vin;
            set
            {
                String vin = value;
                if (!vin.IsNullOrEmpty())
                {
                    bool allow = true;
                    if (!Program.Settings.Projects.LongVIN && vin.Length > 17)
                    {
                        allow = false;
                    }
                    if (allow)
                    {
                        dataLogger.Vin = vin;
                    }
                }

                OnDataLoggerChanged();
            }
        }

        /// <summary>
        /// Finds the controller whose Model is the very same object as the logger's configuration,
        /// comparing by reference. It returns null when the logger has no configuration or no
        /// controller in Control.Configurations matches.
        /// </summary>
        public ConfigurationCtrl CurrentConfig
        {
            get
            {
                if (currentConfig == null)
                {
                    RecordingConfiguration mCfg = dataLogger.Configuration;
                    if (mCfg == null)
                    {
                        return null;
                    }

                    // Searches the global configuration list; transport and conversion below
                    // search the parent project's lists instead.
                    foreach (ConfigurationCtrl config in Control.Configurations)
                    {
                        if (config.Model == mCfg)
                        {
                            currentConfig = config;
                            break;
                        }
                    }
                }

                return currentConfig;
            }
            set
            {
                // Uses Configuration_NoCheck, so this assignment goes through the model's
                // unchecked property; null clears the logger's own configuration.
                dataLogger.Configuration_NoCheck = value != null ? (RecordingConfiguration)value.Model : null;
                currentConfig = value;
                OnDataLoggerChanged();
            }
        }

        /// <summary>
        /// The logger's own configuration if it has one, otherwise the project's current
        /// configuration; it can still be null when neither exists.
        /// </summary>
        public ConfigurationCtrl EffectiveConfig
        {
            get { return CurrentConfig ?? ((ProjectCtrl)Parent).CurrentConfig; }
        }

        /// <summary>
        /// Same lazy reference-equality lookup as CurrentConfig, against the parent's
        /// TConfigs.TransportConfigs.
        /// </summary>
        public TransportConfigCtrl CurrentTConfig
        {
            get
            {
                if (currentTConfig == null)
                {
                    TransportConfiguration mCfg = dataLogger.Transport;
                    if (mCfg == null)
                    {
                        return null;
                    }

                    foreach (TransportConfigCtrl config in ((ProjectCtrl)Parent).TConfigs.TransportConfigs)
                    {
                        if (config.Model == mCfg)
                        {
                            currentTConfig = config;
                            break;
                        }
                    }
                }

                return currentTConfig;
            }
            set
            {
                // A null controller clears the model's transport, so EffectiveTConfig then falls
                // back to the project default.
                dataLogger.Transport = (TransportConfiguration)value?.Model;
                currentTConfig = value;
                OnDataLoggerChanged();
            }
        }

        /// <summary>
        /// Falls back to the project's default transport configuration; checks and uploads
        /// throughout the class work on this effective value.
        /// </summary>
        public TransportConfigCtrl EffectiveTConfig
        {
            get { return CurrentTConfig ?? ((ProjectCtrl)Parent).TConfigs.DefaultTransportConfig; }
        }

        /// <summary>
        /// Lazy lookup of the conversion controller among the parent's Convs by reference equality
        /// with the model's Conversion.
        /// </summary>
        public ConversionCtrl CurrentConversion
        {
            get
            {
                if (currentConversion == null)
                {
                    Conversion mConv = dataLogger.Conversion;
                    if (mConv == null)
                    {
                        return null;
                    }

                    foreach (var conv in ((ProjectCtrl)Parent).Convs.Convs)
                    {
                        if (conv.Model == mConv)
                        {
                            currentConversion = conv;
                            break;
                        }
                    }
                }

                return currentConversion;
            }

            set
            {
                dataLogger.Conversion = (Conversion)value?.Model;
                currentConversion = value;
                OnDataLoggerChanged();
            }
        }

        /// <summary>
        /// The logger's own conversion or the project default; CheckErrors reports a missing one
        /// except for SSL loggers.
        /// </summary>
        public ConversionCtrl EffectiveConversion
        {
            get { return CurrentConversion ?? ((ProjectCtrl)Parent).Convs.DefaultConv; }
        }

        /// <summary>
        /// Maps the model's concrete class to its eLoggerType once and caches it. Any class not
        /// listed keeps the initial Art1130401.
        /// </summary>
        public eLoggerType LoggerType
        {
            get
            {
                if (loggerType == null)
                {
                    // Default when no type test below matches.
                    eLoggerType value = eLoggerType.Art1130401;
                    if (dataLogger is UC2P1130101) value = eLoggerType.Art1130101;
                    else if (dataLogger is UC2P1130201) value = eLoggerType.Art1130201;
                    else if (dataLogger is UC2P1130301) value = eLoggerType.Art1130301;
                    else if (dataLogger is UC2P1130401) value = eLoggerType.Art1130401;
                    else if (dataLogger is UC2P1130402) value = eLoggerType.Art1130402;
                    else if (dataLogger is UC2P1130501) value = eLoggerType.Art1130501;
                    else if (dataLogger is UC2P1130502) value = eLoggerType.Art1130502;
                    else if (dataLogger is UC2P1130601) value = eLoggerType.Art1130601;
                    else if (dataLogger is UC2P1130602) value = eLoggerType.Art1130602;
                    else if (dataLogger is UC2P1130701) value = eLoggerType.Art1130701;
                    else if (dataLogger is UC2P1130801) value = eLoggerType.Art1130801;
                    else if (dataLogger is UC2P1130802) value = eLoggerType.Art1130802;
                    else if (dataLogger is UC2P1130901) value = eLoggerType.Art1130901;
                    else if (dataLogger is UC2P1130911) value = eLoggerType.Art1130911;
                    else if (dataLogger is UC2P1131401) value = eLoggerType.Art1131401;
                    else if (dataLogger is UC2P1131601) value = eLoggerType.Art1131601;
                    else if (dataLogger is UC2S1210101) value = eLoggerType.Art1210101;
                    else if (dataLogger is UC2S1210201) value = eLoggerType.Art1210201;
                    else if (dataLogger is UC2S1210301) value = eLoggerType.Art1210301;
                    else if (dataLogger is UC2S1211101) value = eLoggerType.Art1211101;
                    else if (dataLogger is UC2S1210401) value = eLoggerType.Art1210401;
                    else if (dataLogger is UC2S1210701) value = eLoggerType.Art1210701;
                    else if (dataLogger is UC2S1210800) value = eLoggerType.Art1210800;
                    else if (dataLogger is UC2S1210901) value = eLoggerType.Art1210901;
                    else if (dataLogger is UC2S1211201) value = eLoggerType.Art1211201;
                    else if (dataLogger is UC2P1131701) value = eLoggerType.Art1131701;
                    else if (dataLogger is UC2P1131801) value = eLoggerType.Art1131801;
                    else if (dataLogger is UC2P1131901) value = eLoggerType.Art1131901;
                    else if (dataLogger is UC2P1250601) value = eLoggerType.Art1250601;
                    else if (dataLogger is UC2P1250602) value = eLoggerType.Art1250602;
                    else if (dataLogger is UC2P1260601) value = eLoggerType.Art1260601;
                    else if (dataLogger is UC2P1261401) value = eLoggerType.Art1261401;
                    else if (dataLogger is ART1330101) value = eLoggerType.Art1330101;
                    else if (dataLogger is UC2S1351501) value = eLoggerType.Art1351501;
                    else if (dataLogger is UC3L1270404) value = eLoggerType.Art1270404;
                    else if (dataLogger is UC3L1271001) value = eLoggerType.Art1271001;
                    else if (dataLogger is UC3L1271002) value = eLoggerType.Art1271002;
                    else if (dataLogger is UC3L1271003) value = eLoggerType.Art1271003;
                    else if (dataLogger is UC3L1271004) value = eLoggerType.Art1271004;
                    else if (dataLogger is UC3L1271005) value = eLoggerType.Art1271005;
                    else if (dataLogger is UC3L1271006) value = eLoggerType.Art1271006;
                    else if (dataLogger is UC3L1271104) value = eLoggerType.Art1271104;
                    else if (dataLogger is UC3L1271201) value = eLoggerType.Art1271201;
                    else if (dataLogger is UC3L1271202) value = eLoggerType.Art1271202;
                    else if (dataLogger is UC3L1271203) value = eLoggerType.Art1271203;
                    else if (dataLogger is UC3L1271204) value = eLoggerType.Art1271204;
                    else if (dataLogger is UC3L1271205) value = eLoggerType.Art1271205;
                    else if (dataLogger is UC3L1271206) value = eLoggerType.Art1271206;
                    else if (dataLogger is UC3L1271301) value = eLoggerType.Art1271301;
                    else if (dataLogger is UC3L1271302) value = eLoggerType.Art1271302;
                    else if (dataLogger is UC3L1271303) value = eLoggerType.Art1271303;
                    else if (dataLogger is UC3L1271304) value = eLoggerType.Art1271304;
                    else if (dataLogger is UC3L1271305) value = eLoggerType.Art1271305;
                    else if (dataLogger is UC3L1271306) value = eLoggerType.Art1271306;
                    else if (dataLogger is UC3L1273004) value = eLoggerType.Art1273004;
                    else if (dataLogger is UC3L1273204) value = eLoggerType.Art1273204;
                    else if (dataLogger is UC3L1273300) value = eLoggerType.Art1273300;

                    // Cached until the setter replaces the model and resets the field.
                    loggerType = value;
                }

                return loggerType.Value;
            }
            // Changing the type replaces the model object with a preset logger of the new type and
            // carries the logger's data across. Afterwards every cache is invalidated because they
            // all belong to the old object.
            set
            {
                // Reading LoggerType here resolves the cache first, so assigning the current type
                // only raises the change event.
                if (value != LoggerType)
                {
                    //This is the best way to change the logger's type unfortunately
                    project.RemoveDataLogger(dataLogger);
                    // The old model is taken out of the project before the replacement is built;
                    // it is added back below if copying fails.
                    IDataLogger newLogger = ProjectCtrl.GetPreSetDataLogger(value);
                    try
                    {
                        String serNr = dataLogger.SerNo;
                        // The serial-number suffix is rewritten for the new type, e.g. a "-CAN2L"
                        // suffix becomes "-UC3DL" when moving to a UniCan3 family type.
                        CorrectSerialNrExt(ref serNr, value);
                        newLogger.SerNo = serNr;
                        newLogger.Vin = dataLogger.Vin;
                        newLogger.Project = dataLogger.Project;
                        newLogger.PhoneNumber = dataLogger.PhoneNumber;
                        // Each optional assignment has its own try, so the new type rejecting one
                        // of configuration, conversion, firmware or transport only drops that item
                        // and the rest still copy.
                        try
                        {
                            newLogger.Configuration = dataLogger.Configuration;
                        }
                        catch { }
                        try
                        {
                            newLogger.Conversion = dataLogger.Conversion;
                        }
                        catch { }
                        try
                        {
                            newLogger.Firmware = dataLogger.Firmware;
                        }
                        catch { }
                        try
                        {
                            newLogger.Transport = dataLogger.Transport;
                        }
                        catch { }
                    }
                    catch
                    {
                        // If a basic field such as SerNo or Vin cannot be copied, the old model is
                        // kept and re-added to the project unchanged.
                        newLogger = dataLogger;
                    }
                    // Either the new or the restored model goes back into the project, so the
                    // logger is never left missing from it.
                    project.AddDataLogger(newLogger);
                    Model = dataLogger = newLogger;
                    setLoggertypeFlags();
                    // Cleared after setLoggertypeFlags so the next LoggerType read derives the
                    // type from the new model; capabilities are cleared for the same reason.
                    loggerType = null;
                    currentConfig = null;
                    currentTConfig = null;
                    currentConversion = null;
                    capabilities = null;
                }

                OnDataLoggerChanged();
            }
        }

        /// <summary>
        /// Pass-through to the model; SaveMeasureConfiguration copies this flag into the
        /// measurement creator.
        /// </summary>
        public bool DeleteData
        {
            get => dataLogger.DeleteData;
            set
            {
                dataLogger.DeleteData = value;
                OnDataLoggerChanged();
            }
        }

        /// <summary>
        /// Zero means no logger-specific level; CheckErrors then uses the project's level for this
        /// logger family.
        /// </summary>
        public int ApiLevel
        {
            get => dataLogger.ApiLevel;
            set
            {
                dataLogger.ApiLevel = value;
                OnDataLoggerChanged();
            }
        }

        /// <summary>
        /// Wraps the model's binary instrumentation on first access and forwards its Modified event
        /// to SetModified. OnDataLoggerChanged disposes the wrapper, so the next read wraps fresh
        /// model data.
        /// </summary>
        public InstrumentationInfo Instrumentation
        {
            get
            {
                if (instrumentation == null && dataLogger.Instrumentation != null)
                {
                    instrumentation = new InstrumentationInfo(dataLogger.Instrumentation);
                    instrumentation.Modified += instrumentation_Modified;
                }
                return instrumentation;
            }
        }

        public bool HasInstrumentation => dataLogger.Instrumentation != null;

        /// <summary>
        /// Same lazy wrapper as Instrumentation for the license data; null when the model has no
        /// license data.
        /// </summary>
        public LicenseInfo Licenses
        {
            get
            {
                if (licenses == null && dataLogger.Licenses != null)
                {
                    licenses = new LicenseInfo(dataLogger.Licenses);
                    licenses.Modified += licenses_Modified;
                }

                return licenses;
            }
        }

        public bool HasLicenses => dataLogger.Licenses != null;

        /// <summary>
        /// True for models implementing ISecureDevice; the encryption properties below read and
        /// write nothing on other models.
        /// </summary>
        public bool DeviceSecure => dataLogger is ISecureDevice;

        /// <summary>
        /// False for non-secure models. The setter acts and raises the change event only when the
        /// flag actually changes.
        /// </summary>
        public bool DeviceEncrypted
        {
            get => (dataLogger as ISecureDevice)?.IsProtected ?? false;
            set
            {
                // When protection is switched on, the strength is assigned from
                // DeviceEncrStrength, which reads the same device's current strength.
                if (dataLogger is ISecureDevice sd && sd.IsProtected != value)
                {
                    sd.IsProtected = value;
                    if (value)
                    {
                        sd.Strength = DeviceEncrStrength;
                    }
                    OnDataLoggerChanged();
                }
                return;
            }
        }

        /// <summary>
        /// None for non-secure models. The setter raises the change event even when there was no
        /// secure device to update.
        /// </summary>
        public eEncryptionStrength DeviceEncrStrength
        {
            get => (dataLogger is ISecureDevice sd) ? sd.Strength : eEncryptionStrength.None;
            set
            {
                if (dataLogger is ISecureDevice sd)
                {
                    sd.Strength = value;
                }
                OnDataLoggerChanged();
                return;
            }
        }

        /// <summary>
        /// Stored only while the device is protected and the password has at least 6 characters;
        /// otherwise null is stored. For example, "abc" or any value while unprotected clears it.
        /// </summary>
        public string DevicePassword
        {
            get => (string)(dataLogger as ISecureDevice)?.DevicePassword;
            set
            {
                if (dataLogger is ISecureDevice sd)
                {
                    sd.DevicePassword = (MappedString)(sd.IsProtected ? ((value?.Length ?? 0) < 6 ? null : value) : null);
                    OnDataLoggerChanged();
                }
                return;
            }
        }

        /// <summary>
        /// Exposes the parent project's transport and conversion tables, presumably for binding
        /// selection lists.
        /// </summary>
        public DataTable TransportConfigsTable
        {
            get { return ((ProjectCtrl)Parent).TConfigs.TransportConfigsTable; }
        }

        public DataTable ConversionsTable
        {
            get { return ((ProjectCtrl)Parent).Convs.ConversionsTable; }
        }

        /// <summary>
        /// Serialized credentials for card formatting, built only when encryption is on, a password
        /// is set and the strength is not None. In every other case it returns an empty string.
        /// </summary>
        public string PInfo()
        {
            return DeviceEncrypted && !string.IsNullOrEmpty(DevicePassword) && DeviceEncrStrength != eEncryptionStrength.None
                ? Components.FormatProtectedInfo.FromCredentials(SerialNum, DevicePassword, DeviceEncrStrength)?.Serialize() ?? string.Empty
                : string.Empty;
        }

        /// <summary>
        /// Formats a card and returns one of Program's RC_FRM/RC_INI codes. Serial-port URIs go
        /// through the logger itself; any other URI is formatted locally through
        /// DataStorage.MemoryCard, with pInfo supplying key material when it deserializes.
        /// </summary>
        public static int FormatCard(string uri, long size, string pInfo)
        {
            int retVal = Program.RC_FRM_ERROR;
            // Reset before the session because OnCardProgress sets it whenever a subscriber
            // cancels.
            cardProgressCancelled = false;

            // The 17-character scheme prefix is followed by the COM port number.
            if (uri.StartsWith("velmerix.uc2p:///"))
            {
                string deactCaption = U2DeviceTimedProgress.U2DeactComm;
                string formatCaption = U2DeviceTimedProgress.U2FormatCard;

                try
                {
                    using (U2DeviceTimedProgress u2d = new U2DeviceTimedProgress(CompleteControl.GetInstance().LoggersDict, false))
                    {
                        UInt32 tout = Program.Settings.UsbSett.ComTimeout;
                        // Example: a URI ending in "3/" gives Substring(17) "3/", Trim gives "3",
                        // and the port becomes "\\.\COM3". A non-numeric port throws and is caught
                        // below as RC_FRM_ERROR.
                        String comPort = @"\\.\" + "COM" + int.Parse(uri.Substring(17).Trim('/'));
                        bool connected;
                        using (var stat = new U2DeviceStatus())
                        {
                            // Short-circuit chain: the response time is set and the status read
                            // only after a successful connect, and any failure leaves connected
                            // false.
                            connected =
                                 u2d.Connect(comPort, tout, tout) == U2Result.RES_NO_ERROR &&
                                 u2d.SetResponseTime(500) == U2Result.RES_NO_ERROR &&
                                 u2d.ReadStatus(stat) == U2Result.RES_NO_ERROR;
                        }
                        // The device must stop measuring and deactivate communication before the
                        // card can be prepared; a cancel during that phase skips formatting.
                        if (connected)
                        {
                            // Launch Event for Secure Communication
                            u2d.GetKeyAndIVEvent += U2d_GetKeyAndIVEvent;

                            // try to decativate communication
                            CardProgressStart = DateTime.MinValue;
                            // Setting the start to MinValue makes OnCardProgress restart its timer
                            // on the first event of each phase, so each caption gets its own
                            // elapsed time.
                            CardProgressCaption = deactCaption;
                            u2d.ProgressEvent += OnCardProgress;
                            U2Result u2r = u2d.StopMeasurement();
                            if (u2r == U2Result.RES_NO_ERROR)
                            {
                                u2r = u2d.DeactivateCommunication();
                            }
                            if (!cardProgressCancelled && u2r == U2Result.RES_NO_ERROR)
                            {
                                CardProgressStart = DateTime.MinValue;
                                // PrepareMemoryCard receives the requested size truncated to 32
                                // bits.
                                CardProgressCaption = formatCaption;
                                // call format
                                u2r = u2d.PrepareMemoryCard((uint)size);
                                if (u2r == U2Result.RES_NO_ERROR)
                                {
                                    retVal = Program.RC_FRM_OK;
                                }
                            }
                            else
                            {
                                retVal = Program.RC_FRM_ERROR;
                            }
                        }
                        else
                        {
                            retVal = Program.RC_FRM_ERROR;
                        }
                        // Disconnect runs whether or not formatting succeeded; an exception skips
                        // it and the using block only disposes.
                        u2d.Disconnect(true);
                    }
                }
                catch
                {
                    retVal = Program.RC_FRM_ERROR;
                }
            }
            else
            {
                // With valid protected info the card is formatted with that serial number, key and
                // IV; an empty or unreadable pInfo formats it without them.
                if (FormatProtectedInfo.TryDeserialize(pInfo, out var fpi))
                {
                    retVal = DataStorage.MemoryCard.FormatCard(uri, size, fpi.SerialNumber, fpi.Key, fpi.IV, Program.RC_FRM_OK, Program.RC_FRM_ERROR, Program.RC_INI_DRIVENR);
                }
                else
                {
                    retVal = DataStorage.MemoryCard.FormatCard(uri, size, Program.RC_FRM_OK, Program.RC_FRM_ERROR, Program.RC_INI_DRIVENR);
                }
            }

            // Every card-progress subscriber is dropped after each format on either path, so
            // callers must subscribe again before the next FormatCard.
            CardProgress = null;
            return retVal;
        }

        /// <summary>
        /// Answers the key request for the session with Continue set and both key and IV null.
        /// </summary>
        private static void U2d_GetKeyAndIVEvent(object Sender, U3GetAesKeyAndIVEventArgs Args)
        {
            Args.Continue = true;
            Args.IV = null;
            Args.Key = null;
        }

        /// <summary>
        /// Initialises a card. For a serial-port URI the logger's own measurement configuration is
        /// read into a temp file and written straight back. Other URIs go to MemoryCard.InitCard,
        /// with AskEncrypt supplying keys for encrypted loggers.
        /// </summary>
        public static int InitCard(string uri)
        {
            int retVal = Program.RC_INI_ERROR;
            if (uri.StartsWith("velmerix.uc2p:///"))
            {
                string deactCaption = U2DeviceTimedProgress.U2DeactComm;
                string initCaption = U2DeviceTimedProgress.U2InitCard;
                try
                {
                    using (U2DeviceTimedProgress u2d = new U2DeviceTimedProgress(CompleteControl.GetInstance().LoggersDict, false))
                    {
                        UInt32 tout = Program.Settings.UsbSett.ComTimeout;
                        String comPort = @"\\.\" + "COM" + int.Parse(uri.Substring(17).Trim('/'));
                        bool connected;
                        using (var stat = new U2DeviceStatus())
                        {
                            // Unlike FormatCard, this connect passes U2LibWriteTimeout as the
                            // first timeout.
                            connected =
                                u2d.Connect(comPort, U2LibWriteTimeout, tout) == U2Result.RES_NO_ERROR &&
                                u2d.SetResponseTime(500) == U2Result.RES_NO_ERROR &&
                                u2d.ReadStatus(stat) == U2Result.RES_NO_ERROR;
                        }
                        if (connected)
                        {
                            // try to decativate communication
                            CardProgressStart = DateTime.MinValue;
                            CardProgressCaption = deactCaption;
                            u2d.ProgressEvent += OnCardProgress;
                            // A failed stop skips DeactivateCommunication, and the combined check
                            // below then reports RC_INI_ERROR.
                            U2Result u2r = u2d.StopMeasurement();
                            if (u2r == U2Result.RES_NO_ERROR)
                            {
                                u2r = u2d.DeactivateCommunication();
                            }
                            if (!cardProgressCancelled && u2r == U2Result.RES_NO_ERROR)
                            {
                                CardProgressStart = DateTime.MinValue;
                                CardProgressCaption = initCaption;
                                //get config file names
                                string tmpFile = Path.GetTempFileName();
                                // Redirects whatever output name the library asks for to the temp
                                // file, so ReadConfigurationFiles writes there.
                                u2d.ConfigFileNameEvent += (object s, U2GenerateOutputFileNameEventArgs a) => { a.OutputFileName = tmpFile; };
                                u2r = u2d.ReadConfigurationFiles(true, false);
                                if (u2r == U2Result.RES_NO_ERROR)
                                {
                                    // Runs only if reading succeeded; the same file is pushed back
                                    // as the measurement configuration.
                                    u2r = u2d.UpdateMeasurementConfig(tmpFile);
                                }
                                if (u2r == U2Result.RES_NO_ERROR)
                                {
                                    retVal = Program.RC_INI_OK;
                                }
                                // The temp file is deleted on both outcomes of the update, but not
                                // when an exception jumps to the catch.
                                File.Delete(tmpFile);
                            }
                            else
                            {
                                retVal = Program.RC_INI_ERROR;
                            }
                        }
                        else
                        {
                            retVal = Program.RC_INI_ERROR;
                        }
                        u2d.Disconnect(true);
                    }
                }
                catch
                {
                    retVal = Program.RC_INI_ERROR;
                }
            }
            else
            {
                // AskEncrypt is passed as a callback; MemoryCard decides when to call it with a
                // serial number.
                retVal = DataStorage.MemoryCard.InitCard(uri, AskEncrypt) ? Program.RC_INI_OK : Program.RC_INI_ERROR;
            }

            return retVal;
        }

        /// <summary>
        /// Puts a configuration file (measurement for <see cref="ConfigurationType.Rec09"/>,
        /// otherwise transport) on the card in the logger of a <c>velmerix.uc2p</c> URI. The
        /// logger records again afterwards, as after <see cref="ExportConfigurationUsb"/>. Throws
        /// when the logger does not take the file.
        /// </summary>
        public static void WriteCardFile(string uri, ConfigurationType kind, string fileName)
        {
            // Holds the last result so it can be thrown after the session is disconnected.
            U2Result u2r;
            using (U2DeviceTimedProgress u2d = new U2DeviceTimedProgress(CompleteControl.GetInstance().LoggersDict, false))
            {
                // Unlike the other methods, this parse is outside any try, so a malformed port
                // number reaches the caller as an exception.
                String comPort = @"\\.\" + "COM" + int.Parse(uri.Substring(17).Trim('/'));
                u2r = u2d.Connect(comPort, U2LibWriteTimeout, Program.Settings.UsbSett.ComTimeout);
                if (u2r == U2Result.RES_NO_ERROR)
                {
                    // Rec09 files go to the measurement slot; every other ConfigurationType is
                    // sent as a transport configuration.
                    u2r = kind == ConfigurationType.Rec09 ? u2d.UpdateMeasurementConfig(fileName) : u2d.UpdateTransportConfig(fileName);
                    // Communication and recording are restarted regardless of the update result,
                    // and their own results are not checked.
                    u2d.ActivateCommunication();
                    u2d.StartMeasurement();
                }
                u2d.Disconnect(true);
            }
            if (u2r != U2Result.RES_NO_ERROR)
                throw new IOException(u2r.ToString());
        }

        /// <summary>
        /// Callback for MemoryCard.InitCard. It returns status 0 with the derived key and IV when
        /// the serial number belongs to a known, encrypted logger, and -1 with nulls otherwise.
        /// </summary>
        private static Tuple<int, byte[], byte[]> AskEncrypt(string serNo)
        {
            var loggersDict = CompleteControl.GetInstance().LoggersDict;
            if (loggersDict?.Count > 0)
            {
                // A null serial number is looked up as the empty string, so it cannot match a real
                // logger.
                if (loggersDict.TryGetValue(serNo ?? string.Empty, out DataLoggerCtrl dlc) && dlc.DeviceEncrypted)
                {
                    // Derived the same way as in SetDeviceEncryption, from strength and password,
                    // so a card and the device end up with matching key material.
                    AesStream.DoHash(dlc.DeviceEncrStrength, dlc.DevicePassword, null, out byte[] key, out byte[] iv);
                    return new Tuple<int, byte[], byte[]>(0, key, iv);
                }
            }

            return new Tuple<int, byte[], byte[]>(-1, null, null);
        }

        /// <summary>
        /// Bridges library progress to the static CardProgress event, using the current caption and
        /// phase start time.
        /// </summary>
        private static void OnCardProgress(object sender, U2ProgressEventArgs args)
        {
            // The first event after a phase reset stamps the start time, so elapsed time is
            // measured from actual progress rather than from the caption change.
            if (CardProgressStart == DateTime.MinValue) CardProgressStart = DateTime.Now;
            var tpea = new Components.TimedProgressEventArgs((int)args.CurrentProgress, (int)args.MaxProgress, CardProgressStart,
                Components.TimedProgressEventArgs.TimeLabels.Time2) { Caption = CardProgressCaption };
            OnCardProgress(tpea);
            // Any subscriber cancelling stops the running library operation; Continue is only ever
            // cleared here, never set back.
            args.Continue &= !tpea.Cancel;
        }

        protected static void OnCardProgress(Components.TimedProgressEventArgs e)
        {
            CardProgress?.Invoke(null, e);
            // Keeps the last cancel state so the caller can skip the next phase after the library
            // call returns.
            cardProgressCancelled = e.Cancel;
        }

        /// <summary>
        /// Static event: it is shared by all instances, cleared after each FormatCard and cleared
        /// by every Dispose.
        /// </summary>
        public static event EventHandler<Components.TimedProgressEventArgs> CardProgress;

        /// <summary>
        /// Writes the measurement and/or transport configuration to a connected logger over USB and
        /// returns a Notification describing the failure, or TranslateResult's outcome. A URI that
        /// is neither the port scheme nor "COM…" returns null without touching a device.
        /// </summary>
        public Notification ExportConfigurationUsb(string uri, bool measure, bool transport, bool meta)
        {
            Notification Incident = null;
            cardProgressCancelled = false;
            String comPort = String.Empty;
            // Two URI forms are accepted: the scheme with a port number, or a bare port name such
            // as "com4", compared case-insensitively.
            if (uri.StartsWith("velmerix.uc2p:///"))
            {
                comPort = @"\\.\" + "COM" + int.Parse(uri.Substring(17).Trim('/'));
            }
            else if (uri.StartsWith("COM", true, CultureInfo.InvariantCulture))
            {
                comPort = @"\\.\" + uri;
            }
            //connect to device
            if (!String.IsNullOrEmpty(comPort))
            {
                string deactCaption = U2DeviceTimedProgress.U2DeactComm;
                string writeCaption = U2DeviceTimedProgress.U2WriteConfig;
                try
                {
                    // Passing this controller ties the session to this logger, unlike the static
                    // card methods, which pass the whole logger dictionary.
                    using (U2DeviceTimedProgress u2d = new U2DeviceTimedProgress(this, true))
                    {
                        UInt32 tout = Program.Settings.UsbSett.ComTimeout;
                        bool connected;
                        using (var stat = new U2DeviceStatus())
                        {
                            connected =
                                u2d.Connect(comPort, U2LibWriteTimeout, tout) == U2Result.RES_NO_ERROR &&
                                u2d.SetResponseTime(500) == U2Result.RES_NO_ERROR &&
                                u2d.ReadStatus(stat) == U2Result.RES_NO_ERROR;
                            if (connected)
                            {
                                // The project's encryption setting must match the device's
                                // protection state: notification 9372 when the device is protected
                                // but the project is not, 9371 in the opposite case.
                                if (DeviceEncrypted != stat.AccessProtected)
                                {
                                    Incident = new Notification(Notification.eSeverity.Error, stat.AccessProtected ? 9372 : 9371, SerialNum, "USB", SerialNum);
                                    connected = false;
                                }
                                else if (stat.AccessDenied)
                                {
                                    // Checked only when protection matches; a denied status stops
                                    // the export with its own notification.
                                    Incident = new Notification(Notification.eSeverity.Error, 9379, SerialNum, "USB", SerialNum);
                                    connected = false;
                                }
                            }
                        }
                        // A failed connection with no notification from the status checks gets the
                        // generic 509 notification in the else branch below.
                        if (connected)
                        {

                            // Launch Event for Secure Communication
                            u2d.GetKeyAndIVEvent += U2d_GetKeyAndIVEvent;

                            //stop measurement
                            CardProgressStart = DateTime.MinValue;
                            CardProgressCaption = deactCaption;
                            u2d.ProgressEvent += OnCardProgress;
                            // Recording must stop before communication can be deactivated; if the
                            // stop fails, nothing is restarted afterwards.
                            U2Result u2r = u2d.StopMeasurement();
                            if (u2r == U2Result.RES_NO_ERROR)
                            {
                                //end session
                                u2r = u2d.DeactivateCommunication();
                                // A cancel during deactivation skips all writes, but recording is
                                // still restarted below because the stop succeeded.
                                if (!cardProgressCancelled && u2r == U2Result.RES_NO_ERROR)
                                {
                                    CardProgressStart = DateTime.MinValue;
                                    CardProgressCaption = writeCaption;
                                    //send measurement
                                    if (measure)
                                    {
                                        // Pre-set to an error so an unsupported logger counts as a
                                        // failure and also blocks the transport write.
                                        u2r = U2Result.RES_ERR_FILE_OPEN;
                                        using (Rec09Creator rec09 = new Rec09Creator())
                                        {
                                            if (rec09.CanHandle(dataLogger))
                                            {
                                                string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                                                string uriTmp = "velmerix.file:///" + tmpName;
                                                // The creator writes the main file plus a companion
                                                // file named with the "_meta" suffix; both temp
                                                // files are deleted after the upload.
                                                rec09.WriteConfiguration(uriTmp);
                                                u2r = u2d.UpdateMeasurementConfig(tmpName);
                                                if (u2r != U2Result.RES_NO_ERROR)
                                                {
                                                    Control.Log(0, new Notification(Notification.eSeverity.Error, 521, String.Empty, String.Empty, Name, (int)u2r).Display);
                                                }
                                                File.Delete(tmpName);
                                                tmpName = tmpName + "_meta";
                                                File.Delete(tmpName);
                                            }
                                        }
                                    }
                                    //send transport config
                                    if ((transport) && (u2r == U2Result.RES_NO_ERROR))
                                    {
                                        // When measure is false, u2r still holds deactivation's
                                        // success, so the transport write runs; exceptions here
                                        // are swallowed and leave the pre-set error.
                                        u2r = U2Result.RES_ERR_FILE_OPEN;
                                        try
                                        {
                                            TransportCreator trc = new TransportCreatorEx();
                                            if (trc.CanHandle(dataLogger))
                                            {
                                                string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                                                string uriTmp = "velmerix.file:///" + tmpName;
                                                trc.WriteConfiguration(uriTmp);
                                                u2r = u2d.UpdateTransportConfig(tmpName);
                                                File.Delete(tmpName);
                                                if (u2r != U2Result.RES_NO_ERROR)
                                                {
                                                    Control.Log(0, new Notification(Notification.eSeverity.Error, 522, String.Empty, String.Empty, Name, (int)u2r).Display);
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                    // The final result code is the last write's result, or
                                    // deactivation's success when neither write was requested.
                                    Incident = U2DeviceTimedProgress.TranslateResult(u2r);
                                }
                                else
                                {
                                    Incident = new Notification(Notification.eSeverity.Error, 513, String.Empty, String.Empty, u2r.ToString());
                                }
                                // Runs whenever the stop succeeded, including after a failed or
                                // cancelled deactivation, so the logger records again after any
                                // attempt.
                                u2d.ActivateCommunication();
                                u2d.StartMeasurement();
                            }
                            else
                            {
                                Incident = new Notification(Notification.eSeverity.Error, 511, String.Empty, String.Empty, u2r.ToString());
                            }
                        }
                        else if (Incident == null)
                        {
                            Incident = new Notification(Notification.eSeverity.Error, 509, String.Empty, String.Empty, String.Empty);
                        }

                        u2d.Disconnect(true);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions, including a malformed port number inside the session, become
                    // notification 520 and are logged with the exception.
                    Incident = new Notification(Notification.eSeverity.Error, 520, String.Empty);
                    LLog.Error(Incident.Display, e);
                }
            }
            return Incident;
        }

        /// <summary>
        /// Writes configuration files into a folder using one of two naming schemes: GUID-only
        /// names when the effective transport uses Medap upload, or names prefixed with the serial
        /// number. Returns false on any exception.
        /// </summary>
        public bool ExportConfigurationDir(string folder, bool measure, bool transport, bool meta)
        {
            bool retVal = true;

            try
            {
                // Needs a non-null EffectiveTConfig; a null one throws here and the method returns
                // false.
                var useMetaConfig = EffectiveTConfig.UseMedapDataUpload;
                //configuration
                if (measure)
                {
                    // UniCan3Logger models use ConfGuid3, all others ConfGuid; either is
                    // upper-cased for the file name.
                    string confuuid = this.dataLogger is UniCan3Logger ? EffectiveConfig.ConfGuid3.ToUpper() : EffectiveConfig.ConfGuid.ToUpper();
                    // Example: SerialNum "123-CAN2L" with Medap upload off gives
                    // "123-CAN2L_<GUID>_LOGGERCONFIG.VELMERIX"; with it on, "CFG_<GUID>.VELMERIX".
                    string filename = useMetaConfig
                                                ? $"CFG_{confuuid}.VELMERIX"
                                                : SerialNum + "_" + confuuid + "_LOGGERCONFIG.VELMERIX";
                    using (Rec09Creator rec09 = new Rec09Creator())
                    {
                        if (rec09.CanHandle(dataLogger))
                        {
                            string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                            string uriTmp = "velmerix.file:///" + tmpName;
                            rec09.WriteConfiguration(uriTmp);
                            // Copy with overwrite, so an earlier export of the same configuration
                            // is replaced.
                            File.Copy(tmpName, Path.Combine(folder, filename), true);
                            File.Delete(tmpName);
                            tmpName = tmpName + "_meta";
                            // The meta file is copied only for the serial-prefixed scheme; in all
                            // cases the temp meta file is deleted afterwards.
                            if (meta && !useMetaConfig)
                            {
                                filename = SerialNum + "_" + confuuid + "_METACONFIG.VELMERIX";
                                File.Copy(tmpName, Path.Combine(folder, filename), true);
                            }
                            File.Delete(tmpName);
                        }
                    }
                }
                //transport config
                if ((transport) && (retVal))
                {
                    try
                    {
                        TransportCreator trc = new TransportCreatorEx();
                        if (trc.CanHandle(dataLogger))
                        {
                            string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                            string uriTmp = "velmerix.file:///" + tmpName;
                            trc.WriteConfiguration(uriTmp);
                            // The UUID is formatted with "D" (hyphenated) and upper-cased in both
                            // schemes, matching the measurement file naming.
                            string filename = useMetaConfig
                                ? $"TRC_{EffectiveTConfig.Uuid:D}.VELMERIX".ToUpper()
                                : SerialNum + "_" + EffectiveTConfig.Uuid.ToString("D").ToUpper() + "_TRANSPORTCONFIG.VELMERIX";
                            File.Copy(tmpName, Path.Combine(folder, filename), true);
                            File.Delete(tmpName);
                        }
                    }
                    catch
                    {
                        retVal = false;
                    }
                }
            }
            catch
            {
                // A failure in the measurement part lands here and skips the transport part
                // entirely.
                retVal = false;
            }

            return retVal;
        }


        /// <summary>
        /// Reads a firmware file's header and compares it with the connected device's info. It
        /// fills props with display values and flags and returns true only when no problem was
        /// found.
        /// </summary>
        public bool CheckFirmwareCompatibility(ConnDeviceInfo cdi, string filename, out FirmwareProperties props)
        {
            props = new FirmwareProperties();
            FirmwareFileInfo ffi = new FirmwareFileInfo();
            // An unreadable file stops here with only Problem set; every other field keeps its
            // default value.
            U2Result ures = ffi.AnalyzeFirmwareFile(filename);
            if (ures != U2Result.RES_NO_ERROR)
            {
                props.Problem = eUpdateProblem.INVALID_FILE;
                return false;
            }

            props.Problem = eUpdateProblem.NO_PROBLEM;
            FwDeviceType deviceType = ffi.DeviceType;
            U3FwDeviceVariant deviceVariant = ffi.DeviceVariant;
            byte featureLevel = ffi.FeaturelevelLicense;
            FwHdFormatVersion hdrVersion = ffi.HeaderFormat;
            // Maintenance licence offset by the base used in the code, then compared with the
            // device's SupportYear below.
            int maintenance = 2024 + ffi.MaintenanceLicense;
            U3VersionNumber minVersion = ffi.MinimumVersion;
            U3VersionNumber reqVersion = ffi.RequiredVersion;
            U3VersionNumber version = ffi.Version;

            /*****************************
             * Check device type + variant
             *****************************/
            string str;
            // Display name for the target device; unknown types show "--".
            switch (deviceType)
            {
                case FwDeviceType.FW_DT_UNICAN2:
                    str = "UniCAN 2";
                    break;
                case FwDeviceType.FW_DT_UNICAN2_IAV:
                    str = "UniCAN 2 IAV";
                    break;
                case FwDeviceType.FW_DT_UNICAN3:
                    str = "UniCAN 3" + (deviceVariant == U3FwDeviceVariant.FW_DV_UC3_AUTO ? " /ETH" : "");
                    break;
                default:
                    str = "--";
                    break;
            }
            props.TargetDevice = str;
            props.TargetDeviceProblem = false;
            // A different device type takes priority. Its specific WRONG_TARGET value is set and
            // the version and licence checks below cannot replace it.
            if (cdi.DeviceType != (uint)deviceType)
            {
                props.TargetDeviceProblem = true;

                eUpdateProblem   problem;
                switch (deviceType)
                {
                    case FwDeviceType.FW_DT_UNICAN2:
                        problem =  eUpdateProblem.WRONG_TARGET_U2;
                        break;
                    case FwDeviceType.FW_DT_UNICAN2_IAV:
                        problem = eUpdateProblem.WRONG_TARGET_U2_DORRAVEX;
                        break;
                    case FwDeviceType.FW_DT_UNICAN3:
                        problem = deviceVariant == U3FwDeviceVariant.FW_DV_UC3_AUTO ? eUpdateProblem.WRONG_TARGET_U3_ETH : eUpdateProblem.WRONG_TARGET_U3;
                        break;
                    default:
                        problem = eUpdateProblem.WRONG_TARGET_UNKNOWN;
                        break;
                }
                props.Problem = problem;
            }
            else
            {
                if (deviceType == FwDeviceType.FW_DT_UNICAN3)
                {
                    // For matching UniCan3 types the variant must follow the device's Ethernet
                    // instrumentation: value 3 needs the AUTO variant, anything else needs STD.
                    var neededVariant = (cdi.Instrumentation.Ethernet == 3) ? U3FwDeviceVariant.FW_DV_UC3_AUTO : U3FwDeviceVariant.FW_DV_UC3_STD;
                    if (deviceVariant != neededVariant)
                    {
                        props.TargetDeviceProblem = true;
                        props.Problem = deviceVariant == U3FwDeviceVariant.FW_DV_UC3_AUTO ? eUpdateProblem.WRONG_TARGET_U3_ETH : eUpdateProblem.WRONG_TARGET_U3;
                    }
                }
            }

            // Only header format V2 carries a full version; V1 files are shown as "<V3.0".
            switch (hdrVersion)
            {
                case FwHdFormatVersion.FW_FHV_V1_0:
                    str = "<V3.0";
                    break;
                case FwHdFormatVersion.FW_FHV_V2_0:
                    str = $"V{version.Major}.{version.Minor}.{version.Patch}.{version.Build}";
                    break;
                default:
                    str = "--";
                    break;
            }
            props.Version = str;
            // IsUniCan3 is this controller's logger family, not the connected device's. The
            // feature-level, maintenance and required-version checks exist only for V2 headers.
            if (IsUniCan3 && hdrVersion == FwHdFormatVersion.FW_FHV_V2_0)
            {
                props.FeatLev = $"{featureLevel}";
                props.Mtc = $"{maintenance}";
                // The device's licensed feature level must be at least the file's; maintenance is
                // compared the same way against SupportYear.
                props.FeatLevProblem = cdi.Licensing.FeatureLevel < featureLevel;
                props.MtcProblem = (cdi.Licensing.SupportYear < maintenance);
                props.ReqVersion = $"V{reqVersion.Major}.{reqVersion.Minor}.{reqVersion.Patch}.{reqVersion.Build}";
                // Versions are packed as (Major << 8) + Minor. For example, a required 3.2 gives
                // 0x302 = 770, and a device reporting 0x301 is flagged.
                props.ReqVersionProblem = cdi.FwVersion < (uint)((reqVersion.Major << 8) + reqVersion.Minor);
                // Ranking when several fail: required version first, then feature level (1 versus
                // higher), then maintenance.
                if (props.Problem == eUpdateProblem.NO_PROBLEM)
                {
                    if (props.ReqVersionProblem)
                    {
                        props.Problem = eUpdateProblem.WRONG_MINFIRMWARE;
                    }
                    else
                    if (props.FeatLevProblem && (featureLevel == 1))
                    {
                        props.Problem = eUpdateProblem.NEEDS_FL1;
                    }
                    else if (props.FeatLevProblem && (featureLevel > 1))
                    {
                        props.Problem = eUpdateProblem.NEEDS_FL2;
                    }
                    else if (props.MtcProblem)
                    {
                        props.Problem = eUpdateProblem.NEEDS_MTC;
                    }
                }
            }
            else
            if (IsUniCan3 && hdrVersion == FwHdFormatVersion.FW_FHV_V1_0 && cdi.FwVersion > 0x300 && props.Problem == eUpdateProblem.NO_PROBLEM)
            {
                // A V1 file for a UniCan3 device already above 0x300 (3.0 in the packing above) is
                // refused as a downgrade, but only if nothing else failed.
                props.Problem = eUpdateProblem.NO_DOWNGRADE;
            }

            // Any problem set above makes the result false, including variant and downgrade
            // problems.
            return props.Problem == eUpdateProblem.NO_PROBLEM;
        }

        /// <summary>
        /// True when the connected-device info for this serial number lists capability key 88. An
        /// unknown serial number or a failing lookup yields false.
        /// </summary>
        public bool HasCertificateStore
        {
            get
            {
                bool hasCS = false;
                if (CompleteControl.DeviceInfoList.ContainsKey(SerialNum))
                {
                    var cap = CompleteControl.DeviceInfoList[SerialNum].Capabilities;
                    try
                    {
                        hasCS = cap.ContainsKey(88);
                    }
                    catch (Exception)
                    {
                        hasCS = false;
                    }
                }
                return hasCS;
            }
        }


        /// <summary>
        /// Flashes a firmware file over USB. It stops and deactivates the logger, then transfers
        /// and flashes, with progress forwarded through this controller's TimedProgress. The
        /// session is stored in the u2d field so the ITimedProgress members reach it during the
        /// operation.
        /// </summary>
        public bool FlashFirmwareUsb(string uri, string filename)
        {
            bool retVal = false;
            cardProgressCancelled = false;
            string serPort = string.Empty;

            bool inStage1 = false;

            // Capability 35's first entry with Version above 1 selects UpdateFirmware3; a missing
            // capability throws and is caught, which leaves the older UpdateFirmware path.
            bool hasVersion3Flash = false;
            if (CompleteControl.DeviceInfoList.ContainsKey(SerialNum))
            {
                var cap = CompleteControl.DeviceInfoList[SerialNum].Capabilities;
                try
                {
                    hasVersion3Flash = cap[35][0].Version > 1;
                }
                catch (Exception)
                {
                    hasVersion3Flash = false;
                }
            }

            if (uri.StartsWith("velmerix.uc2p:///"))
            {
                serPort = @"\\.\" + "COM" + int.Parse(uri.Substring(17).Trim('/'));
            }
            else if (uri.StartsWith("COM", true, CultureInfo.InvariantCulture))
            {
                serPort = @"\\.\" + uri;
            }
            // Any URI other than the port scheme or "COM…" returns false without connecting.
            if (String.IsNullOrEmpty(serPort))
            {
                return retVal;
            }

            string deactCaption = U2DeviceTimedProgress.U2DeactComm;
            string transferCaption = U2DeviceTimedProgress.U2TransferFirmware;
            string flashCaption = U2DeviceTimedProgress.U2FlashFirmware;
            try
            {
                using (u2d = new U2DeviceTimedProgress(this, false))
                {
                    UInt32 tout = Program.Settings.UsbSett.ComTimeout;
                    u2d.TimeCalcEnabled = true;
                    u2d.TimedProgress += OnTimedProgress;
                    // While in the transfer stage, the first progress event reporting MaxProgress
                    // 0 switches the caption to the flash caption and leaves the stage, so this
                    // happens at most once.
                    u2d.TimedProgress += (sender, args) =>
                    {
                        if (inStage1)
                        {
                            if (args.MaxProgress == 0)
                            {
                                inStage1 = false;
                                u2d.Caption = flashCaption;
                            }
                        }
                    };

                    bool connected;
                    using (var stat = new U2DeviceStatus())
                    {
                        connected =
                            u2d.Connect(serPort, U2LibWriteTimeout, tout) == U2Result.RES_NO_ERROR &&
                            u2d.SetResponseTime(500) == U2Result.RES_NO_ERROR &&
                            u2d.ReadStatus(stat) == U2Result.RES_NO_ERROR;
                    }
                    if (connected)
                    {
                        // try to decativate communication
                        u2d.Caption = deactCaption;
                        // Restarts the progress timing for the deactivation phase under its
                        // caption.
                        u2d.InitProgress();
                        U2Result u2r = u2d.StopMeasurement();
                        if (u2r == U2Result.RES_NO_ERROR)
                        {
                            u2r = u2d.DeactivateCommunication();
                        }
                            // The response time is set again after deactivation; its result does
                            // not affect the outcome.
                            u2d.SetResponseTime(500);
                        if (!cardProgressCancelled && u2r == U2Result.RES_NO_ERROR)
                        {
                            u2d.TimeCalcEnabled = true;
                            u2d.Caption = transferCaption;
                            u2d.InitProgress();
                            // Set just before the update call so only events raised during the
                            // firmware update can trigger the caption switch.
                            inStage1 = true;
                            u2r = hasVersion3Flash ? u2d.UpdateFirmware3(filename) : u2d.UpdateFirmware(filename);
                            if (u2r == U2Result.RES_NO_ERROR)
                            {
                                retVal = true;
                            }
                        }
                        else
                        {
                            retVal = false;
                        }
                    }
                    u2d.Disconnect(true);
                }
            }
            catch
            {
                // An exception also drops the session reference, so InitProgress, Caption and
                // TimeCalcEnabled turn into no-ops.
                u2d = null;
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Starts (function 0) or stops (function 1) recording over USB and returns whether the
        /// device accepted it.
        /// </summary>
        public bool StartStopMeasurementUsb(string uri, int function)
        {
            bool retVal = false;
            string serPort = String.Empty;

            if (uri.StartsWith("velmerix.uc2p:///"))
            {
                serPort = @"\\.\" + "COM" + int.Parse(uri.Substring(17).Trim('/'));
            }
            else if (uri.StartsWith("COM", true, CultureInfo.InvariantCulture))
            {
                serPort = @"\\.\" + uri;
            }
            if (!String.IsNullOrEmpty(serPort))
            {
                try
                {
                    using (u2d = new U2DeviceTimedProgress(this, false))
                    {
                        UInt32 tout = Program.Settings.UsbSett.ComTimeout;
                        u2d.TimeCalcEnabled = true;
                        u2d.TimedProgress += OnTimedProgress;
                        bool connected;
                        using (var stat = new U2DeviceStatus())
                        {
                            connected =
                                u2d.Connect(serPort, tout, tout) == U2Result.RES_NO_ERROR &&
                                u2d.SetResponseTime(500) == U2Result.RES_NO_ERROR &&
                                u2d.ReadStatus(stat) == U2Result.RES_NO_ERROR;
                        }
                        if (connected)
                        {
                            // Initialised to an out-of-range result so any function value other
                            // than 0 or 1 returns false.
                            U2Result u2r = (U2Result)(-1);
                            switch (function)
                            {
                                case 0:
                                    u2d.Caption = U2DeviceTimedProgress.U2StartMeasurement;
                                    u2d.InitProgress();
                                    u2r = u2d.StartMeasurement();
                                    break;
                                case 1:
                                    u2d.Caption = U2DeviceTimedProgress.U2StopMeasurement;
                                    u2d.InitProgress();
                                    u2r = u2d.StopMeasurement();
                                    break;
                            }
                            // Stopping a logger that is already stopped counts as success.
                            if (u2r == U2Result.RES_NO_ERROR || u2r == U2Result.RES_ERR_RECORDING_ALREADY_STOPPED)
                            {
                                retVal = true;
                            }
                        }
                        u2d.Disconnect(true);
                    }
                }
                catch
                {
                    u2d = null;
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Initialises the card and writes the measurement configuration to it. When the logger has
        /// none, the project's current configuration is attached only for the export and removed
        /// again in finally.
        /// </summary>
        public Notification ExportMeasureConfiguration(string cardUri)
        {
            Notification Incident = null;
            bool removeAfter = dataLogger.Configuration == null;
            try
            {
                //add measurement configuration
                if (removeAfter)
                {
                    try
                    {
                        ProjectCtrl project = Parent as ProjectCtrl;
                        // A missing project configuration throws here; the 605 notification is
                        // kept because the outer catch only fills Incident when it is still null.
                        dataLogger.Configuration = (RecordingConfiguration)project.CurrentConfig.Model;
                    }
                    catch
                    {
                        Incident = new Notification(Notification.eSeverity.Error, 605, String.Empty, String.Empty);
                        throw;
                    }
                }
                //try to initialize the card
                try
                {
                    // A card that reports an init error stops the export; finally still detaches a
                    // temporary configuration.
                    if (DataLoggerCtrl.InitCard(cardUri) != Program.RC_INI_OK)
                    {
                        Incident = new Notification(Notification.eSeverity.Error, 600, String.Empty);
                        return Incident;
                    }
                }
                catch
                {
                    // An exception during init is only logged, and the configuration is written
                    // anyway.
                    Control.Log(0, new Notification(Notification.eSeverity.Error, 600, String.Empty).Display);
                }
                //if successful
                using (Rec09Creator rec09 = new Rec09Creator())
                {
                    //try to write the configuration
                    if (rec09.CanHandle(dataLogger))
                    {
                        // Written straight to the card URI, not through a temp file.
                        rec09.WriteConfiguration(cardUri);
                        Incident = null;
                    }
                    else
                    {
                        Incident = new Notification(Notification.eSeverity.Error, 601, String.Empty);
                    }
                }
            }
            catch (Exception e)
            {
                if (Incident == null)
                {
                    Incident = new Notification(Notification.eSeverity.Error, 602, String.Empty, String.Empty, e.Message);
                }
            }
            finally
            {
                // Restores the logger's "no own configuration" state and drops the cached
                // controller, so CurrentConfig is looked up again.
                if (removeAfter)
                {
                    dataLogger.Configuration = null;
                    currentConfig = null;
                }
            }

            return Incident;
        }

        /// <summary>
        /// Writes the transport configuration to the card, borrowing the project default for the
        /// duration when the logger has none; unlike the measurement export, the card is not
        /// initialised first.
        /// </summary>
        public Notification ExportTransportConfiguration(string cardUri)
        {
            Notification Incident = null;
            bool removeAfter = dataLogger.Transport == null;
            try
            {
                //add transport configuration
                if (removeAfter)
                {
                    // A missing default throws a NullReferenceException here, which becomes
                    // notification 604 with its message.
                    var defaultTc = ((ProjectCtrl)Parent).TConfigs.DefaultTransportConfig;
                    dataLogger.Transport = (TransportConfiguration)defaultTc.Model;
                }
                {
                    TransportCreator tcCreator = new TransportCreatorEx();
                    //try to write the configuration
                    if (tcCreator.CanHandle(dataLogger))
                    {
                        tcCreator.WriteConfiguration(cardUri);
                        Incident = null;
                    }
                    else
                    {
                        Incident = new Notification(Notification.eSeverity.Error, 603, String.Empty);
                    }
                }
            }
            catch (Exception e)
            {
                if (Incident == null)
                {
                    Incident = new Notification(Notification.eSeverity.Error, 604, String.Empty, String.Empty, e.Message);
                }
            }
            finally
            {
                // Undoes the temporary assignment even after an exception, keeping the logger's
                // own transport unset.
                if (removeAfter)
                {
                    dataLogger.Transport = null;
                    currentTConfig = null;
                }
            }

            return Incident;
        }

        /// <summary>
        /// Builds the measurement configuration into a temp file and uploads it as Rec09, plus the
        /// meta file when the UploadMetainfo setting is on. Requires an effective transport config
        /// that uses a network.
        /// </summary>
        public bool UploadMeasureConfiguration(bool direct, bool prepareFtp)
        {
            bool retVal = false;
            if (EffectiveTConfig != null && EffectiveTConfig.UseAnyNetwork)
            {
                try
                {
                    using (Rec09Creator cfg09 = new Rec09Creator())
                    {
                        if (cfg09.CanHandle(dataLogger))
                        {
                            string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                            string uriTmp = "velmerix.file:///" + tmpName;
                            cfg09.WriteConfiguration(uriTmp);

                            // prepareFtp lets UploadFile prepare the storage before writing;
                            // direct is passed through to the storage write.
                            retVal = UploadFile(direct, prepareFtp, dataLogger, tmpName, ConfigurationType.Rec09);
                            File.Delete(tmpName);

                            // With the meta upload enabled, both uploads must succeed.
                            tmpName = tmpName + "_meta";
                            // The meta file is deleted whether or not it was uploaded.
                            if (Program.Settings.Protocols.UploadMetainfo)
                            {
                                retVal &= UploadFile(direct, prepareFtp, dataLogger, tmpName, ConfigurationType.MetaInfo);
                            }
                            File.Delete(tmpName);
                        }
                        else
                        {
                            Control.Log(0, "Configuration upload failed.");
                        }
                    }
                }
                catch
                {
                    retVal = false;
                }
            }
            else
            {
                Control.Log(0, "No FTP server defined.");                
            }

            return retVal;
        }

        /// <summary>
        /// Builds an overview of the effective configuration from a Rec09 overview of this logger.
        /// It logs and returns null on any failure, including a null EffectiveConfig.
        /// </summary>
        public ConfigurationOverview GetRec09Overview()
        {
            ConfigurationOverview ovw = null;
            try
            {
                using (Rec09Creator rc09 = new Rec09Creator())
                {
                    if (rc09.CanHandle(dataLogger))
                    {
                        using (Rec09Overview rc09Ovw = rc09.GetRec09Overview())
                        {
                            ovw = EffectiveConfig.GetConfigurationOverview(rc09Ovw);
                        }
                    }
                }
            }
            catch
            {
                ovw = null;
            }

            if (ovw == null)
            {
                Control.Log(0, "Failed to get configuration details.");
            }
            return ovw;
        }
        /// <summary>
        /// Overview for any configuration without touching this logger. A throwaway preset logger
        /// of the same type carries forConfig, so the real model's configuration is never changed.
        /// </summary>
        public ConfigurationOverview GetRec09Overview(ConfigurationCtrl forConfig)
        {
            ConfigurationOverview ovw = null;
            try
            {
                using (Rec09Creator rc09 = new Rec09Creator())
                {
                    var logTemp = ProjectCtrl.GetPreSetDataLogger(LoggerType);
                    logTemp.Configuration = (RecordingConfiguration)forConfig.Model;
                    if (rc09.CanHandle(logTemp))
                    {
                        using (Rec09Overview rc09Ovw = rc09.GetRec09Overview())
                        {
                            ovw = forConfig.GetConfigurationOverview(rc09Ovw);
                        }
                    }
                }
            }
            catch
            {
                ovw = null;
            }

            if (ovw == null)
            {
                Control.Log(0, "Failed to get configuration details.");
            }
            return ovw;
        }

        /// <summary>
        /// Writes the measurement configuration to a folder as "CFG_&lt;GUID&gt;.VELMERIX", taking
        /// the GUID from the generated file's own header, and replaces an existing file of that
        /// name.
        /// </summary>
        public bool SaveMeasureConfiguration(string folder, bool direct)
        {
            bool retVal = true;

            try
            {
                // The factory picks a creator for this model; null means this logger type has none
                // and only a log entry is written.
                IMeasureCreator cfg09 = LoggerConfigCreatorFactory<IMeasureCreator>.Get(dataLogger);
                if (cfg09 != null)
                {
                    // Both flags are set before writing so they are part of the generated file.
                    cfg09.ImmediateUpdate = direct;
                    cfg09.DeleteData = DeleteData;
                    string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                    string uriTmp = "velmerix.file:///" + tmpName;
                    cfg09.WriteConfiguration(uriTmp);
                    FileStream fs = File.Open(tmpName, FileMode.Open);
                    // Only the first 32 bytes are read; GetGuidFromHeaderBlock uses bytes 16 to 31
                    // of them.
                    byte[] hdrBlock = new byte[32];
                    fs.Read(hdrBlock, 0, 32);
                    fs.Close();
                    Guid guid = GetGuidFromHeaderBlock(hdrBlock);
                    string targetPath = Path.Combine(folder, "CFG_"+ guid.ToString().ToUpper() + ".VELMERIX");
                    // File.Move fails if the target exists, so an existing file is deleted first.
                    if (File.Exists(targetPath))
                    {
                        File.Delete(targetPath);
                    }
                    File.Move(tmpName, targetPath);
                }
                else
                {
                    Control.Log(0, "Writing configuration failed.");
                }
            }
            catch
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Transport counterpart of SaveMeasureConfiguration, producing "TRC_&lt;GUID&gt;.VELMERIX"
        /// from the generated file's header GUID.
        /// </summary>
        public bool SaveTransportConfiguration(string folder, bool direct)
        {
            bool retVal = true;

            try
            {
                ITransportCreator trCreator = LoggerConfigCreatorFactory<ITransportCreator>.Get(dataLogger);
                if (trCreator != null)
                {
                    trCreator.ImmediateUpdate = direct;
                    string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                    string uriTmp = "velmerix.file:///" + tmpName;
                    trCreator.WriteConfiguration(uriTmp);
                    FileStream fs = File.Open(tmpName, FileMode.Open);
                    byte[] hdrBlock = new byte[32];
                    fs.Read(hdrBlock, 0, 32);
                    fs.Close();
                    Guid guid = GetGuidFromHeaderBlock(hdrBlock);
                    string targetPath = Path.Combine(folder, "TRC_" + guid.ToString().ToUpper() + ".VELMERIX");
                    if (File.Exists(targetPath))
                    {
                        File.Delete(targetPath);
                    }
                    File.Move(tmpName, targetPath);
                }
                else
                {
                    Control.Log(0, "Writing configuration failed.");
                }
            }
            catch
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Copies a firmware image into a folder as "DFW_&lt;GUID&gt;.VELMERIX". SSL loggers get
        /// the update flag patched and the checksum recomputed first. UniCan3 loggers get a
        /// byte-for-byte copy, and every other logger returns false.
        /// </summary>
        public bool SaveFirmware(string folder, string firmware, bool direct)
        {
            bool retVal = true;

            FileStream fs = null;
            // The SSL check comes first; the UniCan3 branch only runs for loggers that are not
            // SSL.
            if (isSsl)
            {
                try
                {
                    fs = File.OpenRead(firmware);
                    byte[] fw = new byte[fs.Length];
                    int o = 0;
                    int l = fw.Length;
                    // Loops until the whole file is in memory, because a single Read may return
                    // fewer bytes than asked.
                    while (l > 0)
                    {
                        int r = fs.Read(fw, o, l);
                        if (r > 0)
                        {
                            l -= r;
                            o += r;
                        }
                    }
                    fs.Close();
                    fs = null;
                    // Direct sets bit 1 (value 2) of the flags byte, and otherwise only that bit
                    // is cleared. For example, flags 0x07 becomes 0x05 for a delayed update.
                    if (direct)
                    {
                        fw[HeaderFlagsPosition] |= ImmediateUpdate;
                    }
                    else
                    {
                        fw[HeaderFlagsPosition] &= DelayedUpdate;
                    }
                    // The checksum must be recomputed after patching the flags, using the block
                    // length stored in the header at offset 6.
                    UInt16 blockLen = BitConverter.ToUInt16(fw, FwHeaderLength);
                    // The new checksum bytes overwrite the header at offset 8; they lie before
                    // CrcStart, so they are not part of their own checksum.
                    BitConverter.GetBytes(Crc16.ComputeChecksum(fw, CrcStart, blockLen)).CopyTo(fw, CrcPosition);
                    // The output name comes from header bytes 16 to 31, read after patching; those
                    // bytes are not changed by the patch.
                    Guid guid = GetGuidFromHeaderBlock(fw);
                    fs = File.Create(Path.Combine(folder, "DFW_" + guid.ToString().ToUpper() + ".VELMERIX"));
                    fs.Write(fw, 0, fw.Length);
                    fs.Close();
                    fs = null;
                }
                catch
                {
                    retVal = false;
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
            }
            else if (IsUniCan3)
            {
                try
                {
                    fs = File.OpenRead(firmware);
                    byte[] fw = new byte[fs.Length];
                    int o = 0;
                    int l = fw.Length;
                    while (l > 0)
                    {
                        int r = fs.Read(fw, o, l);
                        if (r > 0)
                        {
                            l -= r;
                            o += r;
                        }
                    }
                    fs.Close();
                    fs = null;
                    Guid guid = GetGuidFromHeaderBlock(fw);
                    fs = File.Create(Path.Combine(folder, "DFW_" + guid.ToString().ToUpper() + ".VELMERIX"));
                    fs.Write(fw, 0, fw.Length);
                    fs.Close();
                    fs = null;
                }
                catch
                {
                    retVal = false;
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Uploads through the logger's effective transport config; passing it as the alternate
        /// leaves oldServer unset.
        /// </summary>
        public bool UploadTransportConfiguration(bool direct, bool prepareFtp)
        {
            return UploadTransportConfiguration(direct, prepareFtp, EffectiveTConfig);
        }

        /// <summary>
        /// Uploads the logger's transport configuration. When alternateFtp differs from the
        /// effective config, the file goes to alternateFtp's server instead of the effective one.
        /// </summary>
        public bool UploadTransportConfiguration(bool direct, bool prepareFtp, TransportConfigCtrl alternateFtp)
        {
            bool retVal = false;
            // Both the effective config and the alternate must use a network; otherwise nothing is
            // uploaded and false is returned.
            if (EffectiveTConfig.UseAnyNetwork && alternateFtp.UseAnyNetwork)
            {
                if (alternateFtp != EffectiveTConfig)
                {
                    // UploadFile prefers oldServer over the effective transport's server, unless
                    // the conversion supplies its own upload path.
                    oldServer = alternateFtp.TargetCred;
                }
                try
                {
                    TransportCreator trCreator = new TransportCreatorEx();
                    if (trCreator.CanHandle(dataLogger))
                    {
                        string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                        string uriTmp = "velmerix.file:///" + tmpName;
                        trCreator.WriteConfiguration(uriTmp);

                        retVal = UploadFile(direct, prepareFtp, dataLogger, tmpName, ConfigurationType.Rec11);
                        File.Delete(tmpName);
                    }
                    else
                    {
                        Control.Log(0, "Transport-Configuration upload failed.");
                    }
                }
                catch
                {
                    retVal = false;
                }
                // Cleared after the attempt so later uploads target the effective server again.
                oldServer = null;
            }
            else
            {
                Control.Log(0, "No compatible configuration.");
            }

            return retVal;
        }

        /// <summary>
        /// Uploads the given firmware file as is, with type Firmware; exceptions are logged and
        /// give false.
        /// </summary>
        public bool UploadFirmwareFile(bool direct, string fwfile, bool prepareFtp)
        {
            bool retVal = false;
            if (EffectiveTConfig != null && EffectiveTConfig.UseAnyNetwork)
            {
                try
                {
                    retVal = UploadFile(direct, prepareFtp, dataLogger, fwfile, ConfigurationType.Firmware);
                }
                catch
                {
                    Control.Log(0, "Firmware upload failed.");
                    retVal = false;
                }
            }
            else
            {
                Control.Log(0, "No FTP server defined.");
            }

            return retVal;
        }

        /// <summary>
        /// Converts a license file to binary form in a temp file and uploads it as U3Licensing.
        /// Loading, conversion and upload must all succeed, and each step runs only after the
        /// previous one succeeded.
        /// </summary>
        public bool UploadLicenseFile(bool direct, string licfile, bool prepareFtp)
        {
            bool retVal = false;
            if (EffectiveTConfig != null && EffectiveTConfig.UseAnyNetwork)
            {
                try
                {
                    string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                    LicenseFile lic = new LicenseFile();

                    retVal = (lic.Load(licfile) && lic.WriteBinaryLicense(tmpName));
                    retVal = retVal && UploadFile(direct, prepareFtp, dataLogger, tmpName, ConfigurationType.U3Licensing);
                    try
                    {
                        // Deletion errors are ignored, so a missing temp file never changes the
                        // result.
                        File.Delete(tmpName);
                    }
                    catch { }
                }
                catch
                {
                    Control.Log(0, "License upload failed.");
                    retVal = false;
                }
            }
            else
            {
                Control.Log(0, "No FTP server defined.");
            }

            return retVal;
        }

        //Property IsSsl
        public bool IsSsl
        {
            // Set from the model type by setLoggertypeFlags and updated whenever LoggerType
            // replaces the model.
            get { return isSsl; }
        }

        //Property IsUniCan2
        public bool IsUniCan2
        {
            // True for every logger that is not a UniCan3Logger, SSL loggers included.
            get { return isUniCan2; }
        }

        //Property IsUniCan3
        public bool IsUniCan3
        {
            get { return isUniCan3 ; }
        }

        /// <summary>
        /// True only when the type matches and both the instrumentation and the license data exist
        /// and equal the connected device's. A model lacking either block always compares false.
        /// </summary>
        public bool CompareLogger(ConnDeviceInfo dev, eLoggerType elt)
        {
            bool retVal = (LoggerType == elt);
            if (retVal && dataLogger.Instrumentation != null)
            {
                retVal = Instrumentation.Equals(dev.Instrumentation);
            }
            else
            {
                retVal = false;
            }

            if (retVal && dataLogger.Licenses != null)
            {
                retVal = Licenses.Equals(dev.Licensing);
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Switches the model to the connected device's type, which may replace the model object,
        /// then stores the device's raw instrumentation and license data in it.
        /// </summary>
        public bool UpdateLogger(ConnDeviceInfo dev, eLoggerType elt)
        {
            // The setter already raised the change event and disposed any wrappers, so the next
            // Instrumentation or Licenses read wraps the data written below.
            LoggerType = elt;
            bool retVal = (LoggerType == elt);
            if (retVal)
            {
                dataLogger.Instrumentation = dev.Instrumentation.Bindata;
                dataLogger.Licenses = dev.Licensing.Bindata;
            }

            return retVal;
        }

        /// <summary>
        /// Normalises the suffix after the first '-' to the family code for the given type. For
        /// example, "123-CAN2L" becomes "123-UC3DL" for a UniCan3 type, and a number without '-'
        /// just gains the suffix.
        /// </summary>
        public static void CorrectSerialNrExt(ref string serNr, eLoggerType? loggerType)
        {
            if (serNr == null)
            {
                return;
            }
            // LoggerFamiliyAttribute decides the family from the nullable type; every non-UniCan3
            // result gets "CAN2L".
            string ext = LoggerFamiliyAttribute.IsUniCan3(loggerType) ? "UC3DL" : "CAN2L";
            string[] tmp = serNr.Split('-');
            serNr = tmp.Length >= 1 ? tmp[0] + "-" + ext : "100-"+ ext;

        }

        /// <summary>
        /// Factory-resets the device through ExtendedSTP and returns whether the reset succeeded.
        /// Failures, including connection errors, give false.
        /// </summary>
        public bool RemoveDeviceEncryption(string uri)
        {
            string comPort = string.Empty;
            if (uri.StartsWith("velmerix.uc2p:///"))
            {
                // This path uses the bare "COMn" name without the "\\.\" prefix the U2 sessions
                // use.
                comPort = "COM" + int.Parse(uri.Substring(17).Trim('/'));
            }
            else if (uri.StartsWith("COM", true, CultureInfo.InvariantCulture))
            {
                comPort = uri;
            }
            bool retVal = false;
            try
            {
                ExtendedSTP ex = new ExtendedSTP();
                ex.Connect(comPort);
                if (ex.Connected)
                {
                    retVal = ex.FactoryReset();
                }
            }
            catch
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Sends the AES key derived from the project password to the device. It returns null on
        /// success or an error Notification carrying the mapped code.
        /// </summary>
        public Notification SetDeviceEncryption(string uri)
        {
            int retVal = 0;

            // Refused unless encryption is on and a password is set: 9374 for a missing password,
            // 9373 when encryption is off.
            if (!DeviceEncrypted || string.IsNullOrEmpty(DevicePassword) )
            {
                retVal = (DeviceEncrypted ? 9374 : 9373);
            }
            else
            {
                string comPort = string.Empty;
                if (uri.StartsWith("velmerix.uc2p:///"))
                {
                    comPort = @"\\.\" + "COM" + int.Parse(uri.Substring(17).Trim('/'));
                }
                else if (uri.StartsWith("COM", true, CultureInfo.InvariantCulture))
                {
                    comPort = @"\\.\" + uri;
                }

                try
                {
                    using (U2Device u2d = new U2Device())
                    {

                        /* Connect to Logger and create instance for performing communication. */
                        UInt32 tout = Program.Settings.UsbSett.ComTimeout;
                        bool connected;
                        using (var stat = new U2DeviceStatus())
                        {
                            connected =
                                u2d.Connect(comPort, U2LibWriteTimeout, tout) == U2Result.RES_NO_ERROR &&
                                u2d.SetResponseTime(500) == U2Result.RES_NO_ERROR &&
                                 u2d.ReadStatus(stat) == U2Result.RES_NO_ERROR;
                        }
                        if (connected)
                        {
                            // The key and IV come from strength and password exactly as in
                            // AskEncrypt, so cards and device use the same material.
                            AesStream.DoHash(DeviceEncrStrength, DevicePassword, null, out byte[] key,out byte[] iv);
                            // Library results map to notification codes; a key that is already set
                            // and a denied access each get their own code, and any other failure
                            // gets 9375.
                            switch (u2d.SetAesKey(key, iv))
                            {
                                case U2Result.RES_NO_ERROR:
                                    break;
                                case U2Result.RES_ERR_SECURE_KEY_ALREADY_SET:
                                    retVal = 9376;
                                    break;
                                case U2Result.RES_ERR_ACCESS_DENIED:
                                    retVal = 9378;
                                    break;
                                default:
                                    retVal = 9375;
                                    break;

                            }
                        }
                        else
                        {
                            retVal = 9377;
                        }
                    }
                }
                catch
                {
                    retVal = 9375;
                }
            }

            // Zero means success and gives no notification.
            return retVal != 0 ? new Notification(Notification.eSeverity.Error, retVal, SerialNum, "USB", SerialNum) : null;

        }


        #region IComparable Members

        /// <summary>
        /// Orders loggers by their display Name using logical comparison, so the order follows the
        /// SortSerial setting. Objects of other types compare as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is DataLoggerCtrl logger)
            {
                return Name.CompareLogicalTo(logger.Name);
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Drops event subscribers and disposes cached wrappers. Because CardProgress is static,
        /// disposing any one controller also clears card-progress subscribers for all of them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            DataLoggerChanged = null;
            CardProgress = null;
            TimedProgress = null;
            licenses?.Dispose();
            instrumentation?.Dispose();
        }

        /// <summary>
        ///     Raises the DataLoggerChanged event
        /// </summary>
        protected void OnDataLoggerChanged()
        {
            // Marks the project modified before the wrappers are dropped and listeners are told.
            SetModified();
            // Cached wrappers are disposed so the next access wraps whatever the model holds now,
            // e.g. after UpdateLogger wrote new binary data.
            if (licenses != null)
            {
                licenses.Dispose();
                licenses = null;
            }
            if (instrumentation != null) 
            { 
                instrumentation.Dispose();
                instrumentation = null;
            }
            DataLoggerChanged?.Invoke(this, new DataLoggerEventArgs());
        }

        /// <summary>
        /// Edits inside the wrappers mark the project modified without raising DataLoggerChanged.
        /// </summary>
        private void instrumentation_Modified(object sender, EventArgs e)
        {
            SetModified();
        }

        private void licenses_Modified(object sender, EventArgs e)
        {
            SetModified();
        }

        /// <summary>
        /// Reads the 16 bytes at offsets 16 to 31 as a GUID using the Guid(byte[]) layout, in which
        /// the first three fields are little-endian. Both generated configuration files and
        /// firmware images are named from it.
        /// </summary>
        private static Guid GetGuidFromHeaderBlock(byte[] headerBlock)
        {
            byte[] guidBytes = new byte[16];
            Array.Copy(headerBlock, 16, guidBytes, 0, 16);
            return new Guid(guidBytes);
        }

        /// <summary>
        /// Uploads one file for the logger and returns false on any failure. The target server
        /// comes from the conversion's upload path when that is fully defined, otherwise from
        /// oldServer, then from the effective transport.
        /// </summary>
        private bool UploadFile(bool direct, bool prepareFtp, IDataLogger logger, string path, ConfigurationType type)
        {
            bool retVal = true;
            try
            {
                Uri serverUri;
                // Both the conversion's Dnv and its upload path's DataStorage must be present to
                // use the conversion's server.
                if (EffectiveConversion?.Dnv == null || EffectiveConversion.UploadPath.DataStorage == null)
                {
                    serverUri = oldServer ?? EffectiveTConfig.TargetCred;
                }
                else
                {
                    serverUri = EffectiveConversion.UploadPath.TargetCred;
                }
                using (Stream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (IStorageAccessor stor = StorageAccessor.CreateStorageAccessor(serverUri))
                    {
                        StorageFactory<IDataStorage>.GetStorage(serverUri.ToString());
                        if (prepareFtp)
                        {
                            // A failed preparation skips the write and returns false.
                            retVal = stor.Prepare(logger);
                        }
                        if (retVal)
                        {
                            // The last argument is true except for a UniCan3Logger whose
                            // IsProtected is set.
                            retVal = stor.Write(logger, fs, type, direct, !(logger is UniCan3Logger uc3logger && uc3logger.IsProtected));
                        }
                    }
                }
            }
            catch
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Built from the model on first use. A constructor failure leaves it null, so every check
        /// that needs it is skipped and the next access tries again.
        /// </summary>
        private DataLoggerCapabilities Capabilities
        {
            get
            {
                if (capabilities == null)
                {
                    try
                    {
                        capabilities = new DataLoggerCapabilities(dataLogger);
                    }
                    catch
                    {
                        capabilities = null;
                    }
                }
                return capabilities;
            }
        }


        /// <summary>
        /// Derives the family flags from the model's runtime type; it must run again whenever the
        /// model object is replaced.
        /// </summary>
        private void setLoggertypeFlags()
        {
            isSsl = dataLogger is SslLogger;
            isUniCan3 = dataLogger is UniCan3Logger;
            isUniCan2 = !isUniCan3;
        }


        /// <summary>
        /// Adds every problem of this logger's effective configuration, transport and conversion to
        /// the collection: missing parts, API-level limits, capability and license mismatches,
        /// storage-class mismatches and a missing password.
        /// </summary>
        public override void CheckErrors(INotificationCollection incidents)
        {
            // A logger level of 0 falls back to the project's level for its family; a resulting 0
            // disables the level comparisons below.
            int prjApiLevel = ApiLevel;
            if (prjApiLevel == 0)
            {
                prjApiLevel = isUniCan3 ? projectCtrl.ApiLevel3 : projectCtrl.ApiLevel;
            }
            if (EffectiveConfig == null)
            {
                incidents.Add(new Notification(Notification.eSeverity.Error, 9300, Name, string.Empty));
            }
            else
            {
                int cfgApiLevel = isUniCan3 ? EffectiveConfig.ApiLevel3 : EffectiveConfig.ApiLevel;
                // Example: a project level of 5 with a configuration requiring 6 reports 9303; a
                // level of 0 never reports.
                if (prjApiLevel > 0 && prjApiLevel < cfgApiLevel)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9303, Name, EffectiveConfig.Name));
                }
                // SSL loggers are also isUniCan2, so they are checked against both the SSL maximum
                // and the UC2P maximum.
                if ((isUniCan3 && cfgApiLevel > Constants.ApiLevels.UC3_Max) || (isSsl && cfgApiLevel > Constants.ApiLevels.UC2PSsl_Max) || (isUniCan2 && cfgApiLevel > Constants.ApiLevels.UC2P_Max))
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9314, Name, EffectiveConfig.Name));
                }
                // The capability checks run before the configuration's own CheckErrors, which also
                // receives this logger.
                CheckMeasCfgCompatibility(incidents, EffectiveConfig);
                EffectiveConfig.CheckErrors(incidents, this);
            }

            if (EffectiveTConfig == null)
            {
                incidents.Add(new Notification(Notification.eSeverity.Error, 9301, Name, string.Empty));
            }
            else
            {
                int trnApiLevel = isUniCan3 ? EffectiveTConfig.ApiLevel3 : EffectiveTConfig.ApiLevel;
                if (prjApiLevel > 0 && prjApiLevel < trnApiLevel)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9304, Name, EffectiveTConfig.Name));
                }
                CheckTConfigCompatibility(incidents, EffectiveTConfig);
                // A configuration that needs a network fails against a transport that uses none.
                if (EffectiveConfig != null && EffectiveConfig.Features.NeedsNetwork && !EffectiveTConfig.UseAnyNetwork)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9356, Name, EffectiveTConfig.Name, EffectiveConfig.Name));
                }
            }

            CheckM_T_CfgCompatibility(incidents, EffectiveConfig, EffectiveTConfig);

            // SSL loggers may have no conversion; every other logger needs an own or default one.
            if (EffectiveConversion == null && !IsSsl)
            {
                incidents.Add(new Notification(Notification.eSeverity.Error, 9302, Name, string.Empty));
            }

            // Check if we request storage classes that are not required by the Conversion, because without storing target the storage class is
            // not required by the conversion and never sent to the logger.
            if (EffectiveConversion != null && EffectiveConfig != null)
            {
                eStorageClasses convSC = EffectiveConversion.StorageClasses;
                eStorageClasses confSC = EffectiveConfig.Features.StorageClasses;
                // Keeps the storage-class flags the configuration requests but the conversion
                // lacks, i.e. confSC & ~convSC. Example: config ChannelGroup|Audio and conversion
                // ChannelGroup leave Audio, which reports 9353.
                eStorageClasses unexpected = (confSC ^ convSC) & confSC;
                if (unexpected != 0)
                {
                    string configAndConversion = EffectiveConfig.Name + "/" + EffectiveConversion.Name;
                    if ((unexpected & eStorageClasses.ChannelGroup) == eStorageClasses.ChannelGroup)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9350, Name, configAndConversion));
                    }
                    if ((unexpected & eStorageClasses.MessageGroup) == eStorageClasses.MessageGroup)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9351, Name, configAndConversion));
                    }
                    if ((unexpected & eStorageClasses.Histogram) == eStorageClasses.Histogram)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9352, Name, configAndConversion));
                    }
                    if ((unexpected & eStorageClasses.Audio) == eStorageClasses.Audio)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9353, Name, configAndConversion));
                    }
                    if ((unexpected & eStorageClasses.Video) == eStorageClasses.Video)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9354, Name, configAndConversion));
                    }
                    if ((unexpected & eStorageClasses.BlockRead) == eStorageClasses.BlockRead)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9355, Name, configAndConversion));
                    }
                }
            }

            // An encrypted logger without a stored password, for instance one rejected for being
            // shorter than 6 characters, is an error.
            if (DeviceEncrypted && (DevicePassword == null))
            {
                incidents.Add(new Notification(Notification.eSeverity.Error, 9370, Name));
            }
        }

        /// <summary>
        /// Warns when the measurement configuration uses MQTT but the transport does not. It
        /// applies only to UniCan3 loggers with known capabilities, and is silent when either
        /// config is missing.
        /// </summary>
        private void CheckM_T_CfgCompatibility(INotificationCollection incidents, ConfigurationCtrl mcfg, TransportConfigCtrl tcfg)
        {
            if (mcfg == null || tcfg == null)
            {
                return;
            }
            if (Capabilities == null || !isUniCan3) 
            {
                return; 
            }

            if (mcfg.Features.UsesMqtt && !tcfg.UseMqtt)
            {
                incidents.Add(new Notification(Notification.eSeverity.Warning, 9392, Name, tcfg.Name, mcfg.Name));
            }
        }

        /// <summary>
        /// Checks the measurement configuration against this logger's capabilities and licenses.
        /// Without capabilities only a warning is added and nothing else is checked.
        /// </summary>
        private void CheckMeasCfgCompatibility(INotificationCollection incidents, ConfigurationCtrl cfg)
        {
            DataLoggerCapabilities cap = Capabilities;
            if (cap == null)
            {
                incidents.Add(new Notification(Notification.eSeverity.Warning, 9305, Name, ""));
                return;
            }

            if (isUniCan3)
            {
                // UniCan3 loggers pool cap.CG and cap.MG and compare the sum with active channel
                // plus message groups; other loggers compare each count separately below.
                if (cap.CG + cap.MG < (cfg.Features.ActiveChannelGroupCount + cfg.Features.ActiveMessageGroupCount))
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9330, Name, cfg.Name, cap.CG + cap.MG));
                }
            }
            else
            {
                if (cap.CG < cfg.Features.ActiveChannelGroupCount)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9306, Name, cfg.Name, cap.CG));
                }

                if (cap.MG < cfg.Features.ActiveMessageGroupCount)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9307, Name, cfg.Name, cap.MG));
                }
            }

            // Compared with F_NC from the model rather than with the capabilities object.
            if (dataLogger.F_NC < cfg.Features.ActiveChannelCount)
            {
                incidents.Add(new Notification(Notification.eSeverity.Error, 9326, Name, cfg.Name, dataLogger.F_NC, cfg.Features.ActiveChannelCount));
            }

            // Scans from the last output down to index cap.DO and flags the first active one.
            // Example: 6 outputs with cap.DO 4 checks indexes 5 and 4; with cap.DO 6 or more
            // nothing is checked.
            if (cfg.SignalOutputs.OutputsC.Any())
            {
                List<SignalOutputCtrl> sos = new List<SignalOutputCtrl>(cfg.SignalOutputs.OutputsC);
                int pos = cfg.SignalOutputs.OutputsC.Count();
                bool found = false;
                while (pos > cap.DO)
                {
                    if (sos[--pos].Active)
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9308, Name, cfg.Name));
                }
            }

            bool fdFound = false;
            bool localEchoFound = false;
            foreach (CanInterfaceCtrl ci in cfg.Interfaces.CanInterfacesList)
            {
                if (ci.Active)
                {
                    // An active CAN interface missing from cap.CAN is reported with 9310; found
                    // ones have their value checked and their FD and local-echo use recorded.
                    if (cap.CAN.TryGetValue(ci.InterfaceNr, out uint cc))
                    {
                        // Only the low 6 bits are compared: 1 or 3 are accepted for a high-speed
                        // interface, 2 or 4 otherwise.
                        cc &= 0x3fu;
                        if (cc != (ci.IsHighSpeed ? 1 : 2) &&
                            cc != (ci.IsHighSpeed ? 3 : 4))
                        {
                            incidents.Add(new Notification(Notification.eSeverity.Error, 9309, Name, cfg.Name, ci.Name));
                        }

                        if (ci.ActivateFD)
                        {
                            fdFound = true;
                        }

                        if (ci.LocalEcho)
                        {
                            localEchoFound = true;
                        }
                    }
                    else
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9310, Name, cfg.Name, ci.Name));
                    }
                }
            }

            foreach (EthInterfaceCtrl ei in cfg.Interfaces.EthInterfacesList)
            {
                // An active Ethernet interface numbered above cap.ME is reported with the same
                // code as an unknown CAN interface.
                if (ei.Active && cap.ME < ei.InterfaceNr)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9310, Name, cfg.Name, ei.Name));
                }
            }

            // Licence checks need both the instrumentation and the license data; without them, FD
            // and local echo are not checked either.
            if (Instrumentation != null && Licenses != null)
            {

                if (!Licenses.HasProtCCP && cfg.Features.UsesCcp)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9316, Name, cfg.Name));
                }
                if (!Licenses.HasBlockRead && cfg.Features.UsesBlockRead)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9318, Name, cfg.Name));
                }
                if (!Licenses.HasProtXCP && cfg.Features.UsesXcp)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9317, Name, cfg.Name));
                }
                if (!Licenses.HasProtXCPonETH && cfg.Features.UsesXcpEth)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9328, Name, cfg.Name));
                }
                if (!Licenses.HasProtAutosar && cfg.Features.UsesArXml)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9329, Name, cfg.Name));
                }
                if (!Licenses.HasSeedKey && cfg.Features.UsesSeedKey)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9319, Name, cfg.Name));
                }
                if (!Licenses.HasProtJ1939 && cfg.Features.UsesJ1939_1)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9320, Name, cfg.Name));
                }
                if (!Licenses.HasProtJ1939_2 && cfg.Features.UsesJ1939_2)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9321, Name, cfg.Name));
                }
                if (!Licenses.HasProtOBD2 && cfg.Features.UsesOBD2)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9325, Name, cfg.Name));
                }
                if (!Licenses.HasSensorStim && cfg.Features.UsesCanStim)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9322, Name, cfg.Name));
                }
                if (!Licenses.HasCANSend && cfg.Features.UsesCanSend)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9323, Name, cfg.Name));
                }
                if (!Licenses.HasInternalGPS && cfg.Features.UsesGps)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9324, Name, cfg.Name));
                }
                if (!Licenses.HasWakeOnCan && cfg.Features.UsesWakeOnCan)
                {
                    // cap.TP below 3 selects a different notification code for the same missing
                    // licence; the no-message-lost check below follows the same rule.
                    if (cap.TP < 3)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 1514, Name, cfg.Name));
                    }
                    else
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9357, Name, cfg.Name));
                    }
                }
                if (!Licenses.HasNoMessageLost && cfg.Features.UsesNoMessageLost)
                {
                    if (cap.TP < 3)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 1515, Name, cfg.Name));
                    }
                    else
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9380, Name, cfg.Name));
                    }
                }

                // UniCan3 loggers need the CAN FD licence for FD interfaces; for other loggers any
                // FD or local-echo use is an error on its own.
                if (isUniCan3 && !Licenses.HasCanFd && fdFound)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9327, Name, cfg.Name));
                }

                if (!isUniCan3)
                {
                    if (localEchoFound)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 2108, Name, cfg.Name));
                    }
                    if (fdFound)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 2109, Name, cfg.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Checks the transport configuration against capabilities, family and licenses. It returns
        /// silently when capabilities are unknown, unlike the measurement check, which warns.
        /// </summary>
        private void CheckTConfigCompatibility(INotificationCollection incidents, TransportConfigCtrl cfg)
        {
            DataLoggerCapabilities cap = Capabilities;
            if (cap == null)
            {
                return;
            }

            // SSL loggers need an SSL transport controller, and no other transport check applies
            // to them.
            if (IsSsl)
            {
                if (!(cfg is TransportConfigSslCtrl))
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9313, Name, cfg.Name));
                }
                return;
            }

            // Modem errors take precedence: the network checks run only when the modem checks
            // passed or no modem is used. A CDMA modem needs cap.MD equal to 4.
            if (cfg.UseModem && cap.MD == 0)
            {
                incidents.Add(new Notification(Notification.eSeverity.Error, 9312, Name, cfg.Name));
            }
            else if (cfg.UseModem && cfg.ModemRasType == eRasType.CDMA && cap.MD != 4)
            {
                incidents.Add(new Notification(Notification.eSeverity.Error, 9315, Name, cfg.Name));
            }
            else if (cfg.UseNetwork)
            {
                // WLAN, LAN and RNDIS connections are valid only for UniCan3; WLAN also needs the
                // WiFi licence.
                if (cfg.ConnectionType == eConnectionType.WLAN)
                {
                    if (!isUniCan3)
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9360, Name, cfg.Name));
                    }
                    else if (Licenses?.HasWiFi == false)
                    {
                        // The "== false" test skips the check when Licenses is null, so a logger
                        // without license data reports nothing.
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9359, Name, cfg.Name));
                    }
                }
                if (cfg.ConnectionType == eConnectionType.LAN && !isUniCan3)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9361, Name, cfg.Name));
                }
                if (cfg.ConnectionType == eConnectionType.RNDIS && !isUniCan3)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9362, Name, cfg.Name));
                }
            }

            if (cfg.UseStandardDataUpload)
            {
                // The upload licence is required for UniCan3 loggers and for others whose
                // instrumentation demands it.
                if (isUniCan3 || Instrumentation?.ReqUplLic == true)
                {
                    if (Licenses?.HasDataUpload == false)
                    {
                        // The UplLicWarn setting downgrades a missing upload licence from error to
                        // warning.
                        incidents.Add(new Notification(Program.Settings.Projects.UplLicWarn ? Notification.eSeverity.Warning : Notification.eSeverity.Error, 9358, Name, cfg.Name));
                    }
                }
                // Encryption combined with a ServerType of 0 is reported as an error.
                if (DeviceEncrypted && cfg.ServerType == 0)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9363, Name, cfg.Name, SerialNum));
                }
                // Long names are an error for non-UniCan3 loggers; for UniCan3 they only warn, and
                // only when the server is not FTPS.
                if (cfg.HasLongNames)
                {
                    if (isUniCan3)
                    {
                        if (cfg.ServerType != ServerType.ServerFtps)
                        {
                            incidents.Add(new Notification(Notification.eSeverity.Warning, 9391, Name, cfg.Name, SerialNum));
                        }
                    }
                    else
                    {
                        incidents.Add(new Notification(Notification.eSeverity.Error, 9390, Name, cfg.Name, SerialNum));
                    }
                }
            }

            // Medap upload is an error for UniCan2 loggers, and for UniCan3 without the Medap
            // licence it follows UplLicWarn.
            if (cfg.UseMedapDataUpload)
            {
                if (isUniCan3 && Licenses?.HasMedapProto == false)
                {
                    incidents.Add(new Notification(Program.Settings.Projects.UplLicWarn ? Notification.eSeverity.Warning : Notification.eSeverity.Error, 9364, Name, cfg.Name));
                }
                if (isUniCan2)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9365, Name, cfg.Name));
                }
            }

            // Any compression mode above 0 is an error on UniCan2 loggers and otherwise needs the
            // compression licence.
            if (cfg.CompressionMode > 0)
            {
                if (isUniCan2)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9366, Name, cfg.Name));
                }
                else if (!Licenses.HasUploadCompression)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9367, Name, cfg.Name));
                }
            }

            // MQTT on UniCan2 reports its error and ends the checks, since this is the last check
            // in the method.
            if (cfg.UseMqtt)
            {
                if (isUniCan2)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9368, Name, cfg.Name));
                    return;
                }
                if (!Licenses.HasMqttMonitor)
                {
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9369, Name, cfg.Name));
                }
            }
        }

        /// <summary>
        /// Returns the error text when the logger type cannot join the project type, or null when
        /// it can.
        /// </summary>
        public static string CheckProjectCompatibility(eLoggerType logType, eProjectType prjType)
        {
            bool hasError = false;
            // These two types are accepted only in FleetNetwork projects; every other type is
            // rejected there when its preset capabilities report cap.MD of 0.
            if (logType != eLoggerType.Art1260601 && logType != eLoggerType.Art1261401)
            {
                DataLoggerCapabilities cap = new DataLoggerCapabilities(ProjectCtrl.GetPreSetDataLogger(logType));
                if (cap.MD == 0 && prjType == eProjectType.FleetNetwork)
                {
                    hasError = true;
                }
            }
            else
            {
                if (prjType != eProjectType.FleetNetwork)
                {
                    hasError = true;
                }
            }
            if (hasError)
            {
                // The error text is built through a Notification with the project type as its
                // parameter.
                return new Notification(Notification.eSeverity.Error, 9314, prjType.ToString(), (string)null).ErrText;
            }
            return null;
        }

        /// <summary>
        /// Forwarded from the active USB session's TimedProgress during firmware flashing and
        /// start/stop.
        /// </summary>
        public event EventHandler<DE.Velmerix.UniConf.Gui.Controller.Components.TimedProgressEventArgs> TimedProgress;

        /// <summary>
        /// Re-raises the session's progress event with the original sender.
        /// </summary>
        protected void OnTimedProgress(object sender, DE.Velmerix.UniConf.Gui.Controller.Components.TimedProgressEventArgs e)
        {
            TimedProgress?.Invoke(sender, e);
        }


        /// <summary>
        /// The USB session of the running flash or start/stop operation; the ITimedProgress members
        /// below act on it and do nothing while it is null.
        /// </summary>
        U2DeviceTimedProgress u2d;

        /// <summary>
        /// Restarts progress timing on the active session, if any.
        /// </summary>
        public void InitProgress()
        {
            u2d?.InitProgress();
        }

        /// <summary>
        /// Reads false and ignores writes while no session is active.
        /// </summary>
        public bool TimeCalcEnabled
        {
            get
            {
                bool retVal = false;
                if (u2d != null)
                {                
                    retVal = u2d.TimeCalcEnabled;
                }

                return retVal;
            }
            set
            {
                if (u2d != null)
                {
                    u2d.TimeCalcEnabled = value;
                }
                return;
            }
        }

        /// <summary>
        /// Reads empty and ignores writes while no session is active; FlashFirmwareUsb changes it
        /// itself between phases.
        /// </summary>
        public string Caption
        {
            get
            {
                string retVal = string.Empty;
                if (u2d != null)
                {
                    retVal = u2d.Caption;
                }

                return retVal;
            }
            set
            {
                if (u2d != null)
                {
                    u2d.Caption = value;
                }
                return;
            }
        }
    }
}
