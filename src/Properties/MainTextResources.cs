/*
 * Typed, read-only access to message texts; each read looks the key up anew in the current UI
 * culture and yields null for a key the table lacks.
 */
using System.Resources;

namespace DE.Velmerix.UniConf.Gui.Properties
{
    /// <summary>
    /// Message texts of the main program (MainTextResources.resx).
    /// </summary>
    internal static class MainTextResources
    {
        /// <summary>
        /// Base name and assembly come from this class's type.
        /// </summary>
        private static readonly ResourceManager res = new ResourceManager(typeof(MainTextResources));

        internal static string QuestionContinueAnyway => res.GetString("QuestionContinueAnyway");
        internal static string SelectedText => res.GetString("SelectedText");
        internal static string QuestionContinue => res.GetString("QuestionContinue");
        internal static string ErrorExportTransportConfiguration => res.GetString("ErrorExportTransportConfiguration");
        internal static string ErrorOpenProj => res.GetString("ErrorOpenProj");
        internal static string PasswordPrompt => res.GetString("PasswordPrompt");
        internal static string SaveRequest => res.GetString("SaveRequest");
        internal static string ErrorSaveProj => res.GetString("ErrorSaveProj");
    }
}
