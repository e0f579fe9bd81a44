using System;
using System.Globalization;
using DE.Velmerix.UniConf.Base.Messages;

namespace DE.Velmerix.UniConf.Gui.Controller
{
    /// <summary>
    /// An incident found by a check or an action: its severity, its code and the text of the code
    /// with the arguments filled in (usually the object, the item it refers to, then details).
    /// </summary>
    [Serializable]
    public class Notification
    {
        public enum eSeverity
        {
            None = 0,
            Info,
            Warning,
            Error
        }

        public Notification(eSeverity severity, int code, params object[] args)
        {
            Severity = severity;
            Code = code;
            ErrText = NotificationTexts.Format(code, args ?? new object[] { null });
        }

        public eSeverity Severity { get; }

        public int Code { get; }

        /// <summary>
        /// The text of the incident.
        /// </summary>
        public string ErrText { get; }

        /// <summary>
        /// The incident as one line: severity, code and text.
        /// </summary>
        public string Display => string.Format(CultureInfo.CurrentCulture, "{0} {1}: {2}", Severity, Code, ErrText);
    }
}
