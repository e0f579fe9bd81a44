/*
 * Time-unit choices for the real-time clock; Bcd2Y follows as 2 and is hidden.
 */
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    public enum eRtcTimeUnits
    {                   
        SecEpoche = 0,
        mSecEpoche = 1,
        [InvisibleField]
        Bcd2Y
      }
}
