/*
 * Keeps six per-user strings through the .NET application settings system. Each property reads and
 * writes the base class's indexer under its own name, and changes reach disk only when Save is
 * called on the instance.
 */
using System.Configuration;

namespace DE.Velmerix.UniConf.Gui.Properties
{
    /// <summary>
    /// The folders and the port that the dialogs remember between runs (user scope).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// The one shared instance; Synchronized wraps it so that reads and writes from several
        /// threads are serialized.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The empty-string default means a caller gets "" rather than null until a value has been
        /// saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string FirmwareFileDir
        {
            get => (string)this["FirmwareFileDir"];
            set => this["FirmwareFileDir"] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SslConfigFileExport
        {
            get => (string)this["SslConfigFileExport"];
            set => this["SslConfigFileExport"] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string BinaryCfgDir
        {
            get => (string)this["BinaryCfgDir"];
            set => this["BinaryCfgDir"] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LocalRepository
        {
            get => (string)this["LocalRepository"];
            set => this["LocalRepository"] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SerialPort
        {
            get => (string)this["SerialPort"];
            set => this["SerialPort"] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ProjSummaryDir
        {
            get => (string)this["ProjSummaryDir"];
            set => this["ProjSummaryDir"] = value;
        }
    }
}
