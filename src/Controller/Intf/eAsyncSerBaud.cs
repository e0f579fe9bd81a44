/*
 * Each value is the baud rate over 100: Bd115200 is 1152.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Intf
{
    public enum eAsyncSerBaud
    {
        Bd9600 = 96,
        Bd19200 = 192,
        Bd38400 = 384,
        Bd115200 = 1152
    }
}
