/*
 * Computes a table-driven reflected CRC-16 over part of a byte array: the 256-entry table is built
 * once when the class is first used, and each byte then costs one lookup, a shift and an XOR.
 */
using System;

namespace DE.Velmerix.UniConf.GuiBase.Utils
{
    /// <summary>
    /// CRC-16 (polynomial 0x8005, reflected as 0xA001, start value 0), as the firmware header
    /// carries it.
    /// </summary>
    public static class Crc16
    {
        private static readonly UInt16[] table = CreateTable();

        private static UInt16[] CreateTable()
        {
            UInt16[] t = new UInt16[256];
            for (int i = 0; i < 256; i++)
            {
                UInt16 value = (UInt16)i;
                for (int bit = 0; bit < 8; bit++)
                    value = (value & 1) != 0 ? (UInt16)((value >> 1) ^ 0xA001) : (UInt16)(value >> 1);
                t[i] = value;
            }
            return t;
        }

        public static UInt16 ComputeChecksum(byte[] bytes, int start, int len)
        {
            UInt16 crc = 0;
            for (int i = start; i < start + len; i++)
                crc = (UInt16)((crc >> 8) ^ table[(byte)(crc ^ bytes[i])]);
            return crc;
        }
    }
}
