using System.Globalization;
using System.Resources;

namespace DE.Velmerix.UniConf.Base.Messages
{
    /// <summary>
    /// The text of each incident code (NotificationTexts.resx, key "N" + code); the arguments of
    /// the incident fill its placeholders.
    /// </summary>
    public static class NotificationTexts
    {
        private static readonly ResourceManager res = new ResourceManager(typeof(NotificationTexts));

        /// <summary>
        /// The text of the code with the arguments filled in; an unknown code gives its arguments.
        /// </summary>
        public static string Format(int code, object[] args)
        {
            string text = res.GetString("N" + code.ToString(CultureInfo.InvariantCulture));
            if (text == null)
                return string.Join(" ", args);
            return string.Format(CultureInfo.CurrentCulture, text, args);
        }
    }
}
