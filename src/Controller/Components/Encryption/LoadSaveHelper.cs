using System;
using System.IO;

namespace DE.Velmerix.UniConf.Gui.Controller.Components.Encryption
{
    /// <summary>
    /// How a file is stored follows its extension: the template extension (".vtc") is plain XML,
    /// the template with "z" (".vtcz") is compressed, with "e" (".vtce") compressed and encrypted.
    /// Any other name (such as a temporary file) is plain.
    /// </summary>
    public static class LoadSaveHelper
    {
        /// <summary>
        /// Compression and encryption for the file; false only for an empty name.
        /// </summary>
        public static bool GetCompressEnc(string path, string extTemplate, out bool compress, out bool encrypt)
        {
            string ext = Path.GetExtension(path ?? string.Empty);
            encrypt = string.Equals(ext, extTemplate + "e", StringComparison.OrdinalIgnoreCase);
            compress = encrypt || string.Equals(ext, extTemplate + "z", StringComparison.OrdinalIgnoreCase);
            return !string.IsNullOrEmpty(path);
        }
    }
}
