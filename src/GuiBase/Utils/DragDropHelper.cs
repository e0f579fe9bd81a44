using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.GuiBase.Utils
{
    /// <summary>
    /// Reads what is dropped: files on disk ("FileDrop") and virtual files, which have a name in
    /// "FileGroupDescriptorW" and their content in "FileContents".
    /// </summary>
    public static class DragDropHelper
    {
        /// <summary>Size of one FILEDESCRIPTORW; the file name starts at byte 72 of it.</summary>
        internal const int DescriptorSize = 592;
        internal const int NameOffset = 72;
        internal const string DescriptorFormat = "FileGroupDescriptorW";
        internal const string ContentsFormat = "FileContents";

        /// <summary>
        /// The first dropped file on disk with this extension, or null.
        /// </summary>
        public static string GetFileDrop(string ext, DragEventArgs e)
        {
            if (e.Data.GetData(DataFormats.FileDrop) is string[] files)
            {
                foreach (string file in files)
                {
                    if (string.Equals(Path.GetExtension(file), ext, StringComparison.OrdinalIgnoreCase))
                        return file;
                }
            }
            return null;
        }

        /// <summary>
        /// The name of the first dropped virtual file with this extension, or null.
        /// </summary>
        public static string GetVirtualFileName(string ext, DragEventArgs e)
        {
            string[] names = GetVirtualFileNames(e);
            return names == null ? null : Array.Find(names, n => string.Equals(Path.GetExtension(n), ext, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes the content of the dropped virtual file at this index to a temporary file of
        /// its name and returns its path, or null. The caller deletes the file.
        /// </summary>
        public static string GetVirtualFileTemp(int index, DragEventArgs e)
        {
            string[] names = GetVirtualFileNames(e);
            if (names == null || index >= names.Length || !(e.Data.GetData(ContentsFormat) is Stream contents))
                return null;
            string path = Path.Combine(Path.GetTempPath(), Path.GetFileName(names[index]));
            using (FileStream fs = File.Create(path))
            {
                contents.Position = 0;
                contents.CopyTo(fs);
            }
            return path;
        }

        private static string[] GetVirtualFileNames(DragEventArgs e)
        {
            if (!(e.Data.GetData(DescriptorFormat) is MemoryStream ms))
                return null;
            byte[] data = ms.ToArray();
            int count = BitConverter.ToInt32(data, 0);
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                string name = Encoding.Unicode.GetString(data, 4 + i * DescriptorSize + NameOffset, DescriptorSize - NameOffset);
                names[i] = name.Substring(0, name.IndexOf('\0') < 0 ? name.Length : name.IndexOf('\0'));
            }
            return names;
        }
    }
}
