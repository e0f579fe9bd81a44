/*
 * Bit flags for data logger product types, one bit per product, so a set of products fits in one
 * value and is tested with & or HasFlag. The 57 product members use bits 0 to 41, 44 to 57 and 60.
 * Attributes sort them into groups: VelmerixLogger alone, VelmerixLogger with VelmerixUniCan3, one
 * also CustomerSpecific, and SslLogger.
 */
using DE.Velmerix.UniConf.GuiBase.Attributes;
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    /// <summary>
    /// Data logger product types
    /// </summary>
    [Flags]
    public enum eLoggerType : ulong
    {
        /// <summary>
        /// None is zero and matches no product; HasFlag(None) is true for any value, so it cannot
        /// test for emptiness.
        /// </summary>
        [InvisibleField]
        None = 0,
        /// <summary>
        /// Bits 0 to 18 are 19 products marked VelmerixLogger only.
        /// </summary>
        [VelmerixLogger] Art1130101 = (ulong)1 << 0,
        [VelmerixLogger] Art1130201 = (ulong)1 << 1,
        [VelmerixLogger] Art1130301 = (ulong)1 << 2,
        [VelmerixLogger] Art1130401 = (ulong)1 << 3,
        [VelmerixLogger] Art1130402 = (ulong)1 << 4,
        [VelmerixLogger] Art1130501 = (ulong)1 << 5,
        [VelmerixLogger] Art1130502 = (ulong)1 << 6,
        [VelmerixLogger] Art1130601 = (ulong)1 << 7,
        [VelmerixLogger] Art1130602 = (ulong)1 << 8,
        [VelmerixLogger] Art1130701 = (ulong)1 << 9,
        [VelmerixLogger] Art1130801 = (ulong)1 << 10,
        [VelmerixLogger] Art1130802 = (ulong)1 << 11,
        [VelmerixLogger] Art1130901 = (ulong)1 << 12,
        [VelmerixLogger] Art1130911 = (ulong)1 << 13,
        [VelmerixLogger] Art1131401 = (ulong)1 << 14,
        [VelmerixLogger] Art1131601 = (ulong)1 << 15,
        [VelmerixLogger] Art1131701 = (ulong)1 << 16,
        [VelmerixLogger] Art1131801 = (ulong)1 << 17,
        [VelmerixLogger] Art1131901 = (ulong)1 << 18,
        /// <summary>
        /// Bits 19 to 41 are 23 products marked both VelmerixLogger and VelmerixUniCan3.
        /// </summary>
        [VelmerixLogger, VelmerixUniCan3] Art1270404 = (ulong)1 << 19,
        [VelmerixLogger, VelmerixUniCan3] Art1271001 = (ulong)1 << 20,
        [VelmerixLogger, VelmerixUniCan3] Art1271002 = (ulong)1 << 21,
        [VelmerixLogger, VelmerixUniCan3] Art1271003 = (ulong)1 << 22,
        [VelmerixLogger, VelmerixUniCan3] Art1271004 = (ulong)1 << 23,
        [VelmerixLogger, VelmerixUniCan3] Art1271005 = (ulong)1 << 24,
        [VelmerixLogger, VelmerixUniCan3] Art1271006 = (ulong)1 << 25,
        [VelmerixLogger, VelmerixUniCan3] Art1271104 = (ulong)1 << 26,
        [VelmerixLogger, VelmerixUniCan3] Art1271201 = (ulong)1 << 27,
        [VelmerixLogger, VelmerixUniCan3] Art1271202 = (ulong)1 << 28,
        [VelmerixLogger, VelmerixUniCan3] Art1271203 = (ulong)1 << 29,
        [VelmerixLogger, VelmerixUniCan3] Art1271204 = (ulong)1 << 30,
        [VelmerixLogger, VelmerixUniCan3] Art1271205 = (ulong)1 << 31,
        /// <summary>
        /// Bit 32 is the first past uint; the (ulong) cast matters because with int, 1 &lt;&lt; 32
        /// masks the shift count to 0 and yields 1, clashing with Art1130101.
        /// </summary>
        [VelmerixLogger, VelmerixUniCan3] Art1271206 = (ulong)1 << 32,
        [VelmerixLogger, VelmerixUniCan3] Art1271301 = (ulong)1 << 33,
        [VelmerixLogger, VelmerixUniCan3] Art1271302 = (ulong)1 << 34,
        [VelmerixLogger, VelmerixUniCan3] Art1271303 = (ulong)1 << 35,
        [VelmerixLogger, VelmerixUniCan3] Art1271304 = (ulong)1 << 36,
        [VelmerixLogger, VelmerixUniCan3] Art1271305 = (ulong)1 << 37,
        [VelmerixLogger, VelmerixUniCan3] Art1271306 = (ulong)1 << 38,
        [VelmerixLogger, VelmerixUniCan3] Art1273004 = (ulong)1 << 39,
        [VelmerixLogger, VelmerixUniCan3] Art1273204 = (ulong)1 << 40,
        /// <summary>
        /// Bits 42 and 43 have no member.
        /// </summary>
        [VelmerixLogger, VelmerixUniCan3] Art1273300 = (ulong)1 << 41,
        /// <summary>
        /// From bit 44 onward the members are plain VelmerixLogger types again, without
        /// VelmerixUniCan3.
        /// </summary>
        [VelmerixLogger] Art1210101 = (ulong)1 << 44,
        [VelmerixLogger] Art1210201 = (ulong)1 << 45,
        [VelmerixLogger] Art1210301 = (ulong)1 << 46,
        [VelmerixLogger] Art1210401 = (ulong)1 << 47,
        [VelmerixLogger] Art1210701 = (ulong)1 << 48,
        [VelmerixLogger] Art1210800 = (ulong)1 << 49,
        [VelmerixLogger] Art1210901 = (ulong)1 << 50,
        [VelmerixLogger] Art1211101 = (ulong)1 << 51,
        [VelmerixLogger] Art1211201 = (ulong)1 << 52,
        /// <summary>
        /// The only member that also carries CustomerSpecific.
        /// </summary>
        [VelmerixLogger, CustomerSpecific] Art1330101 = (ulong)1 << 53,
        [VelmerixLogger] Art1250601 = (ulong)1 << 54,
        [VelmerixLogger] Art1250602 = (ulong)1 << 55,
    /// <summary>
    /// These members carry SslLogger instead of VelmerixLogger; bits 58 and 59 are unassigned.
    /// </summary>
    [SslLogger] Art1260601 = (ulong)1 << 56,
    [SslLogger] Art1261401 = (ulong)1 << 57,
    /// <summary>
    /// Bit 60 is the highest used; bits 61 to 63 stay free.
    /// </summary>
    [SslLogger] Art1351501 = (ulong)1 << 60
    }
}
