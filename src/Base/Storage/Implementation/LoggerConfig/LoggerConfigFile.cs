using System;
using System.IO;
using System.Text;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage;
using DE.Velmerix.UniConf.Gui;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig
{
    /// <summary>
    /// The file a data logger reads its configuration from: a 32-byte header, then the XML of the
    /// configuration. Header: bytes 0–3 "VXLC", 4 the format, 5 the kind
    /// (<see cref="ConfigurationType"/>), 6 flags (bit 0 immediate update, bit 1 delete data),
    /// 8–11 the length of the XML (little endian), 16–31 the configuration's GUID; the other
    /// bytes are 0.
    /// </summary>
    internal static class LoggerConfigFile
    {
        public const byte FlagImmediateUpdate = 1;
        public const byte FlagDeleteData = 2;

        /// <summary>
        /// Writes the file to the path of a <c>velmerix.file</c> URI; where that is a folder (a
        /// memory card), to <paramref name="cardFileName"/> in it. Returns the path written; null
        /// for the card in the logger of a <c>velmerix.uc2p</c> URI, which gets the file through
        /// the device library.
        /// </summary>
        public static string Write(string uri, string cardFileName, byte format, ConfigurationType kind, byte flags, Guid guid, byte[] content)
        {
            if (uri.StartsWith("velmerix.uc2p:///"))
            {
                string tmpName = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());
                Write("velmerix.file:///" + tmpName, cardFileName, format, kind, flags, guid, content);
                try
                {
                    DataLoggerCtrl.WriteCardFile(uri, kind, tmpName);
                }
                finally
                {
                    File.Delete(tmpName);
                }
                return null;
            }
            string path = FolderStorage.GetPath(uri);
            if (Directory.Exists(path))
                path = Path.Combine(path, cardFileName);
            byte[] header = new byte[32];
            Encoding.ASCII.GetBytes("VXLC").CopyTo(header, 0);
            header[4] = format;
            header[5] = (byte)kind;
            header[6] = flags;
            BitConverter.GetBytes((uint)content.Length).CopyTo(header, 8);
            guid.ToByteArray().CopyTo(header, 16);
            using (FileStream fs = File.Create(path))
            {
                fs.Write(header, 0, header.Length);
                fs.Write(content, 0, content.Length);
            }
            return path;
        }
    }
}
