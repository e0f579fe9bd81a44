/*
 * Signal source file kinds, DBC or A2L, valued 0 and 1 in order.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    public enum eSourceFileType
    {
        DbcFile,
        A2lFile
    }
}
