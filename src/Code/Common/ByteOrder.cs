/*
 * Swaps the two bytes only on little-endian hosts, so 0x1234 becomes 0x3412.
 */
using System;

namespace GNET.Common
{
    public static class ByteOrder
    {
        public static ushort byteorder_16(ushort x)
        {
            return BitConverter.IsLittleEndian ? (ushort)((x >> 8) | (x << 8)) : x;
        }
    }
}
