/*
 * Typed, read-only access to the strings of a resource table. Each property looks its key up on
 * every read, so the current UI culture picks the language, and a key missing from the table
 * yields null.
 */
using System.Resources;

namespace DE.Velmerix.UniConf.Gui.Properties
{
    /// <summary>
    /// Program name, file filters and file extensions (ApplicationResources.resx).
    /// </summary>
    internal static class ApplicationResources
    {
        /// <summary>
        /// ResourceManager(Type) takes this class's full name as base name and its assembly as
        /// source; one instance is built once and shared by every property.
        /// </summary>
        private static readonly ResourceManager res = new ResourceManager(typeof(ApplicationResources));

        internal static string ApplicationName => res.GetString("ApplicationName");
        internal static string FirmwareFileFilter => res.GetString("FirmwareFileFilter");
        internal static string HwLicenseFilter => res.GetString("HwLicenseFilter");
        internal static string ExportTransportFilter => res.GetString("ExportTransportFilter");
        internal static string ExportTransportFilter2 => res.GetString("ExportTransportFilter2");
        internal static string ExportTransportFilter3 => res.GetString("ExportTransportFilter3");
        internal static string DropImportTransportExt => res.GetString("DropImportTransportExt");
        internal static string DragExportTransportExt => res.GetString("DragExportTransportExt");
        internal static string DropImportConfigurationExt => res.GetString("DropImportConfigurationExt");
        internal static string ImportConfigurationFilter => res.GetString("ImportConfigurationFilter");
        internal static string ProjectSummaryFilter => res.GetString("ProjectSummaryFilter");
        internal static string ProjectSummarySaveFilter => res.GetString("ProjectSummarySaveFilter");
        internal static string ProjectSummaryExt => res.GetString("ProjectSummaryExt");
    }
}
