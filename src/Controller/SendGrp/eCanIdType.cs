/*
 * CAN identifier formats, standard (11-bit) or extended (29-bit), valued 0 and 1.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.SendGrp
{
    public enum eCanIdType
    {
        Standard,
        Extended
    }
}
