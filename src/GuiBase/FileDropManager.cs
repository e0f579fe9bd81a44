using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DE.Velmerix.UniConf.GuiBase.Utils;

namespace DE.Velmerix.UniConf.GuiBase
{
    /// <summary>
    /// Data of a drag out of the program: the file as a virtual file under the name the user sees
    /// (read by <see cref="DragDropHelper"/> and by the file explorer) and, if asked, the file
    /// itself as "FileDrop".
    /// </summary>
    public class FileDropManager : DataObject
    {
        public FileDropManager(string shownName, string file, bool withFileDrop)
        {
            byte[] descriptor = new byte[4 + DragDropHelper.DescriptorSize];
            BitConverter.GetBytes(1).CopyTo(descriptor, 0);
            byte[] name = Encoding.Unicode.GetBytes(shownName);
            Array.Copy(name, 0, descriptor, 4 + DragDropHelper.NameOffset, Math.Min(name.Length, DragDropHelper.DescriptorSize - DragDropHelper.NameOffset - 2));
            SetData(DragDropHelper.DescriptorFormat, new MemoryStream(descriptor));
            SetData(DragDropHelper.ContentsFormat, new MemoryStream(File.ReadAllBytes(file)));
            if (withFileDrop)
                SetData(DataFormats.FileDrop, new[] { file });
        }
    }
}
