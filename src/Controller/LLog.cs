/*
 * Sends warnings and errors to the System.Diagnostics trace listeners, so where the text ends up
 * depends on how tracing is configured.
 */
using System;
using System.Diagnostics;

namespace DE.Velmerix.UniConf.Gui.Controller
{
    /// <summary>
    /// The program's trace log.
    /// </summary>
    public static class LLog
    {
        public static void Warn(string text)
        {
            Trace.TraceWarning(text);
        }

        public static void Error(string text, Exception e)
        {
            // With an exception, only its message is appended after a colon.
            Trace.TraceError(e == null ? text : text + ": " + e.Message);
        }
    }
}
