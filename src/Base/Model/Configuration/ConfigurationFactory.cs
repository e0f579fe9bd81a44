using DE.Velmerix.UniConf.Base.Basics;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataConversion;

namespace DE.Velmerix.UniConf.Base.Model.Configuration
{
    /// <summary>
    /// Creates the converter configuration of a format version.
    /// </summary>
    public static class ConfigurationFactory
    {
        /// <summary>
        /// A new, empty converter configuration (a <see cref="ConverterConfig"/>) for version
        /// "1.0"; null for a version it does not know.
        /// </summary>
        public static object Get(VelmerixVersion version)
        {
            if (version != null && version.VersionString == "1.0")
                return new ConverterConfig(version.VersionString);
            return null;
        }
    }
}
