/*
 * Modem models, with None at zero and the rest numbered from 1 in order.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    public enum eModemType
    {
        None = 0,
        HC25,
        HC28,
        PHS8P,
        PXS8,
        PHS8J,
        PLS8,
        PLS8US
    }
}
