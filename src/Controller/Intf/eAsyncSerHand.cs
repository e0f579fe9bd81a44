/*
 * Serial handshake modes with fixed values: none, hardware, or Xon.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Intf
{
    public enum eAsyncSerHand
    {
        None = 0, Hard = 1, Xon = 2
    }
}
