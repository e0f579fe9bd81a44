/*
 * Holds the configurator's own options as a tree of nested groups that XmlSerializer writes and
 * reads as one XML document. Load reads that document from FileName and falls back to a new object
 * with the initializer defaults when the file is missing, unreadable or not valid XML. Save
 * creates the folder and writes the whole tree anew. Because the serializer first builds objects
 * with their parameterless constructors and then sets only the elements present in the file, an
 * option absent from an older file keeps its initializer value here.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui
{
    /// <summary>
    /// The program's own settings, kept as XML in the user's application-data folder.
    /// </summary>
    public class ProgramSettings
    {
        #region Groups

        public class ConfigsSettings
        {
            public bool AvoidTriggers { get; set; }
        }

        public class ProjectsSettings
        {
            public bool SortSerial { get; set; } = true;
            public bool SortAscending { get; set; } = true;
            public bool LongVIN { get; set; }
            public bool UplLicWarn { get; set; }
            public bool MultiModem { get; set; }
        }

        public class SelectionSettings
        {
            /// <summary>
            /// Logger types (bit mask of <see cref="eLoggerType"/>) that the selections leave out.
            /// </summary>
            public ulong IgnoreArt { get; set; }
            /// <summary>
            /// Takes the Windows user name at construction; a value from the settings file replaces
            /// it on Load.
            /// </summary>
            public string DnvUser { get; set; } = Environment.UserName;
            public eLoggerType LoggerType { get; set; }
        }

        public class UsbSettings
        {
            /// <summary>
            /// Timeout of the device communication in ms.
            /// </summary>
            public uint ComTimeout { get; set; } = 2000;
            public bool AutoRtc { get; set; }
            public bool AskSetRtc { get; set; } = true;
            public bool AskGetLic { get; set; } = true;
            public bool AskSendLic { get; set; } = true;
            public bool IncludeCom { get; set; }
        }

        public class ProtocolsSettings
        {
            public bool UploadMetainfo { get; set; }
        }

        public class WizardsSettings
        {
            public bool Show { get; set; } = true;
        }

        #endregion

        /// <summary>
        /// The system temp path at construction; once saved, Load returns the path stored in the
        /// file instead.
        /// </summary>
        public string TempPath { get; set; } = Path.GetTempPath();
        public bool Expert { get; set; }
        public ConfigsSettings Configs { get; set; } = new ConfigsSettings();
        public ProjectsSettings Projects { get; set; } = new ProjectsSettings();
        public SelectionSettings Selection { get; set; } = new SelectionSettings();
        public UsbSettings UsbSett { get; set; } = new UsbSettings();
        public ProtocolsSettings Protocols { get; set; } = new ProtocolsSettings();
        public WizardsSettings Wizards { get; set; } = new WizardsSettings();

        /// <summary>
        /// The settings file in the user's application-data folder.
        /// </summary>
        public static string FileName => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ThisAssembly.AssemblyName, "Settings.xml");

        /// <summary>
        /// Reads the settings file; defaults when there is none or it cannot be read.
        /// </summary>
        public static ProgramSettings Load()
        {
            // Only I/O errors, denied access and InvalidOperationException, which XmlSerializer
            // throws for malformed XML, lead to defaults; any other exception propagates to the
            // caller. FileNotFoundException and DirectoryNotFoundException derive from
            // IOException, so a first run without a file gets defaults.
            try
            {
                using (var stream = File.OpenRead(FileName))
                {
                    return (ProgramSettings)new XmlSerializer(typeof(ProgramSettings)).Deserialize(stream);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException)
            {
                // The defaults are not written back here; the file appears only when Save runs.
                return new ProgramSettings();
            }
        }

        public void Save()
        {
            // Needed on a first run, when the folder does not exist yet; CreateDirectory does
            // nothing when it already does.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            // File.Create replaces an existing file, so every Save rewrites the complete settings,
            // all groups included.
            using (var stream = File.Create(FileName))
            {
                new XmlSerializer(typeof(ProgramSettings)).Serialize(stream, this);
            }
        }
    }
}
