/*
 * Weekday bit flags, one bit per day from Mo = 1 to Su = 64; all seven days together are 127.
 */
using System;

using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    [Flags]
    public enum eAutoWakeDays
    {
        [InvisibleField]
        None = 0,
        Mo   = 1,
        Tu   = 2,
        We   = 4,
        Th   = 8,
        Fr   = 16,
        Sa   = 32,
        Su   = 64
    }
}
