using System.IO;
using System.Text;
using System.Windows.Forms;

using DE.Velmerix.UniConf.GuiBase;
using DE.Velmerix.UniConf.GuiBase.Utils;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.GuiBase
{
    /// <summary>
    /// Rules of the GUI library's utilities that the controllers and views rest on.
    /// </summary>
    public class UtilsTests
    {
        [Fact]
        public void CompareLogicalToSortsNumbersByValue()
        {
            // Digit runs compare by value: 2 sorts before 10.
            Assert.True("Logger 2".CompareLogicalTo("Logger 10") < 0);
            // Case is ignored, so "logger 10" still sorts after "Logger 9".
            Assert.True("logger 10".CompareLogicalTo("Logger 9") > 0);
            // Leading zeros do not count: 007 equals 7.
            Assert.Equal(0, "A007".CompareLogicalTo("a7"));
            Assert.True("Logger".CompareLogicalTo("Logger 1") < 0);
            // null sorts before any string.
            Assert.True("x".CompareLogicalTo(null) > 0);
        }

        [Fact]
        public void NameChecks()
        {
            Assert.True("a.b".HasIllegalChars(".,;"));
            Assert.False("ab".HasIllegalChars(".,;"));
            Assert.True(((string)null).IsNullOrEmpty());
            // Counts bytes, not characters: one character gives 2.
            Assert.Equal(2, "\u00e4".GetBinaryLength());
            Assert.Equal(0, ((string)null).GetBinaryLength());
        }

        [Fact]
        public void Crc16OfTheCheckVector()
        {
            byte[] data = Encoding.ASCII.GetBytes("xx123456789");
            // Offset 2 and count 9 skip the "xx", so only the nine digits are summed.
            Assert.Equal(0xBB3D, Crc16.ComputeChecksum(data, 2, 9));
        }

        [Fact]
        public void DraggedFileArrivesAsVirtualFileUnderItsShownName()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<config/>");
            // The file is offered as a virtual file under the shown name, so no plain file drop is
            // seen.
            var data = new FileDropManager("Site_1.vtc", file, true);
            var e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);

            Assert.Null(DragDropHelper.GetFileDrop(".vtc", e));
            Assert.Equal("Site_1.vtc", DragDropHelper.GetVirtualFileName(".vtc", e));
            Assert.Null(DragDropHelper.GetVirtualFileName(".vmc", e));
            // The caller owns the temporary copy and deletes it.
            string copy = DragDropHelper.GetVirtualFileTemp(0, e);
            Assert.Equal("<config/>", File.ReadAllText(copy));
            File.Delete(copy);
            File.Delete(file);
        }
    }
}
