/*
 * Flags for where a card is; Both is CardReader | DataLogger, value 3.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    [Flags]
    public enum eCardLocation
    {
        Undefined = 0x00,
        CardReader = 0x01,
        DataLogger = 0x02,
        Both = CardReader | DataLogger
    }
}
