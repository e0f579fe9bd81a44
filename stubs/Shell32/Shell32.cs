// Stand-in for the Windows shell's format dialog (SHFormatDrive): a card is a folder here.
using System.IO;
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.Base.Utils
{
    /// <summary>
    /// Calls of the Windows shell.
    /// </summary>
    public static class Shell32
    {
        /// <summary>
        /// Formats the drive, here the card folder: it is empty afterwards. 0 on success, -1
        /// when there is no such folder.
        /// </summary>
        public static int FormatDrive(IWin32Window owner, string drive)
        {
            if (!Directory.Exists(drive))
                return -1;
            foreach (string dir in Directory.GetDirectories(drive))
                Directory.Delete(dir, true);
            foreach (string file in Directory.GetFiles(drive))
                File.Delete(file);
            return 0;
        }
    }
}
