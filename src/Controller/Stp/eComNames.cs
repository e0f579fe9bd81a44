/*
 * Bit flags for serial ports com1 to com48, so a set of ports fits in one ulong; each comN owns
 * bit N-1.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Stp {
    [Flags]
    public enum eComNames : ulong {
        /// <summary>
        /// Worked example: com1 | com3 is 1 + 4 = 0x5, and com10 is 1 &lt;&lt; 9 = 0x200.
        /// </summary>
        com1 = (ulong)1 << 0,
        com2 = (ulong)1 << 1,
        com3 = (ulong)1 << 2,
        com4 = (ulong)1 << 3,
        com5 = (ulong)1 << 4,
        com6 = (ulong)1 << 5,
        com7 = (ulong)1 << 6,
        com8 = (ulong)1 << 7,
        com9 = (ulong)1 << 8,
        com10 = (ulong)1 << 9,
        com11 = (ulong)1 << 10,
        com12 = (ulong)1 << 11,
        com13 = (ulong)1 << 12,
        com14 = (ulong)1 << 13,
        com15 = (ulong)1 << 14,
        com16 = (ulong)1 << 15,
        com17 = (ulong)1 << 16,
        com18 = (ulong)1 << 17,
        com19 = (ulong)1 << 18,
        com20 = (ulong)1 << 19,
        com21 = (ulong)1 << 20,
        com22 = (ulong)1 << 21,
        com23 = (ulong)1 << 22,
        com24 = (ulong)1 << 23,
        com25 = (ulong)1 << 24,
        com26 = (ulong)1 << 25,
        com27 = (ulong)1 << 26,
        com28 = (ulong)1 << 27,
        com29 = (ulong)1 << 28,
        com30 = (ulong)1 << 29,
        com31 = (ulong)1 << 30,
        com32 = (ulong)1 << 31,
        /// <summary>
        /// com33 is 1 &lt;&lt; 32, the first bit past uint, which is why the enum is ulong and
        /// every shift casts 1 to ulong first.
        /// </summary>
        com33 = (ulong)1 << 32,
        com34 = (ulong)1 << 33,
        com35 = (ulong)1 << 34,
        com36 = (ulong)1 << 35,
        com37 = (ulong)1 << 36,
        com38 = (ulong)1 << 37,
        com39 = (ulong)1 << 38,
        com40 = (ulong)1 << 39,
        com41 = (ulong)1 << 40,
        com42 = (ulong)1 << 41,
        com43 = (ulong)1 << 42,
        com44 = (ulong)1 << 43,
        com45 = (ulong)1 << 44,
        com46 = (ulong)1 << 45,
        com47 = (ulong)1 << 46,
        /// <summary>
        /// com48 at bit 47 is the last member; ports above 48 have no bit.
        /// </summary>
        com48 = (ulong)1 << 47,

    }
}
