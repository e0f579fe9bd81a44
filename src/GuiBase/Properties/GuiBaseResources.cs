using System.Resources;

namespace DE.Velmerix.UniConf.GuiBase.Properties
{
    /// <summary>
    /// Texts of the GUI library (GuiBaseResources.resx): converter values and dialog buttons.
    /// </summary>
    internal static class GuiBaseResources
    {
        private static readonly ResourceManager res = new ResourceManager(typeof(GuiBaseResources)) { IgnoreCase = true };

        internal static string Yes => res.GetString("Yes");
        internal static string No => res.GetString("No");
        internal static string Active => res.GetString("Active");
        internal static string Inactive => res.GetString("Inactive");

        /// <summary>
        /// The text of a button; the key is its name.
        /// </summary>
        internal static string Button(string key) => res.GetString("Button." + key) ?? key;
    }
}
