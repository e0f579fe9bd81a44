/*
 * Sets the wait cursor for all open forms and for the current cursor, and Dispose resets both
 * unconditionally, so nested instances end it at the first Dispose.
 */
using System;
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.GuiBase.Utils
{
    /// <summary>
    /// Shows the wait cursor until disposed.
    /// </summary>
    public sealed class HourGlass : IDisposable
    {
        public HourGlass()
        {
            Application.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Application.UseWaitCursor = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
