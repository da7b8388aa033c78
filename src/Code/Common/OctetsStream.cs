/*
 * Adds big-endian serialization to Octets: marshal methods append at the end, and unmarshal
 * methods read from pos, a cursor that starts at 0. A read that would pass size() throws
 * EndOfStreamException. The compact readers and unmarshal_Octets put pos back first, so the read
 * can be retried after more bytes are appended. compact_uint32 and compact_sint32 use 1, 2, 4 or 5
 * bytes, and the high bits of the first byte tell which.
 */
using System;
using System.IO;

namespace GNET.Common
{
    public class OctetsStream : Octets
    {
        internal int pos;

        public OctetsStream()
        {
        }

        public OctetsStream(int size) : base(size)
        {
        }

        public OctetsStream(Octets o) : base(o)
        {
        }

        public static OctetsStream wrap(Octets o)
        {
            return new OctetsStream(o);
        }

        public OctetsStream push_bytes(byte[] data, int len)
        {
            insert(size(), data, 0, len);
            return this;
        }

        private OctetsStream push_be(ulong x, int n)
        {
            // Example: push_be(0x1234, 2) appends 0x12 and then 0x34.
            for (int i = n - 1; i >= 0; i--)
                push_back((byte)(x >> (i * 8)));
            return this;
        }

        private ulong pop_be(int n)
        {
            // The check comes before any read, so a failed pop_be leaves pos unchanged.
            if (pos + n > size())
                throw new EndOfStreamException();
            ulong x = 0;
            for (int i = 0; i < n; i++)
                x = (x << 8) | getByte(pos++);
            return x;
        }

        public OctetsStream marshal(sbyte x) { return marshal_sbyte(x); }
        public OctetsStream marshal(int x) { return marshal_int(x); }
        public OctetsStream marshal(uint x) { return marshal_uint(x); }
        public OctetsStream marshal(Octets o) { return marshal_Octets(o); }

        public OctetsStream marshal_byte(byte x) { return push_be(x, 1); }
        public OctetsStream marshal_sbyte(sbyte x) { return push_be((byte)x, 1); }
        public OctetsStream marshal_boolean(bool x) { return push_be(x ? 1UL : 0UL, 1); }
        public OctetsStream marshal_short(short x) { return push_be((ushort)x, 2); }
        public OctetsStream marshal_ushort(ushort x) { return push_be(x, 2); }
        public OctetsStream marshal_int(int x) { return push_be((uint)x, 4); }
        public OctetsStream marshal_uint(uint x) { return push_be(x, 4); }
        public OctetsStream marshal_long(long x) { return push_be((ulong)x, 8); }
        public OctetsStream marshal_ulong(ulong x) { return push_be(x, 8); }
        /// <summary>
        /// Floats are sent as their 32-bit pattern, so values round-trip bit for bit.
        /// </summary>
        public OctetsStream marshal_float(float x) { return marshal_int(BitConverter.SingleToInt32Bits(x)); }
        public OctetsStream marshal_double(double x) { return marshal_long(BitConverter.DoubleToInt64Bits(x)); }

        public OctetsStream marshal_Octets(Octets o)
        {
            // A compact length prefix comes first and then the bytes: three bytes are written as
            // 0x03 followed by the three.
            compact_uint32((uint)o.size());
            insert(size(), o.buffer(), 0, o.size());
            return this;
        }

        public byte unmarshal_byte() { return (byte)pop_be(1); }
        public sbyte unmarshal_sbyte() { return (sbyte)pop_be(1); }
        public bool unmarshal_boolean() { return pop_be(1) != 0; }
        public short unmarshal_short() { return (short)pop_be(2); }
        public ushort unmarshal_ushort() { return (ushort)pop_be(2); }
        public int unmarshal_int() { return (int)pop_be(4); }
        public uint unmarshal_uint() { return (uint)pop_be(4); }
        public long unmarshal_long() { return (long)pop_be(8); }
        public ulong unmarshal_ulong() { return pop_be(8); }
        public float unmarshal_float() { return BitConverter.Int32BitsToSingle(unmarshal_int()); }
        public double unmarshal_double() { return BitConverter.Int64BitsToDouble(unmarshal_long()); }

        public Octets unmarshal_Octets()
        {
            int start = pos;
            int len = (int)uncompact_uint32();
            // A length above int.MaxValue turns negative in the cast and is rejected as well; pos
            // returns to before the prefix.
            if (len < 0 || pos + len > size())
            {
                pos = start;
                throw new EndOfStreamException();
            }
            Octets o = new Octets(buffer(), pos, len);
            pos += len;
            return o;
        }

        public OctetsStream compact_uint32(uint x)
        {
            // Below 0x80 the value takes one byte; below 0x4000 it takes two bytes flagged 0x8000;
            // below 0x20000000 it takes four flagged 0xc0000000; otherwise the marker 0xe0 is
            // followed by four. Example: 300 = 0x12c is written as 0x81 0x2c.
            if (x < 0x80) return push_be(x, 1);
            if (x < 0x4000) return push_be(x | 0x8000, 2);
            if (x < 0x20000000) return push_be(x | 0xc0000000, 4);
            push_be(0xe0, 1);
            return push_be(x, 4);
        }

        public OctetsStream compact_sint32(int x)
        {
            if (x >= 0)
            {
                // Positive limits are half those of compact_uint32 because one prefix bit goes to
                // the sign, so 100 needs two bytes, 0x80 0x64.
                if (x < 0x40) return push_be((uint)x, 1);
                if (x < 0x2000) return push_be((uint)x | 0x8000, 2);
                if (x < 0x10000000) return push_be((uint)x | 0xc0000000, 4);
                push_be(0xe0, 1);
                return push_be((uint)x, 4);
            }
            // Negatives store the magnitude with a sign flag: 0x40 for one byte, 0xa000 for two,
            // 0xd0000000 for four and the marker 0xf0 for five. Example: −5 becomes 0x45.
            if (x > -0x40) return push_be((uint)-x | 0x40, 1);
            if (x > -0x2000) return push_be((uint)-x | 0xa000, 2);
            if (x > -0x10000000) return push_be((uint)-x | 0xd0000000, 4);
            push_be(0xf0, 1);
            return push_be((uint)-x, 4);
        }

        public uint uncompact_uint32()
        {
            if (pos >= size())
                throw new EndOfStreamException();
            int start = pos;
            try
            {
                // A first byte below 0x80 means one byte, 0x80–0xbf two, 0xc0–0xdf four, and 0xe0
                // or above a marker followed by four. Only the marker is skipped; the other widths
                // read the prefix along with the value and mask it off, so 0x81 0x2c gives 300.
                switch (getByte(pos) & 0xe0)
                {
                    case 0xe0: pos++; return (uint)pop_be(4);
                    case 0xc0: return (uint)pop_be(4) & ~0xc0000000;
                    case 0xa0:
                    case 0x80: return (uint)pop_be(2) & ~0x8000u;
                }
                return (uint)pop_be(1);
            }
            catch (EndOfStreamException)
            {
                pos = start;
                throw;
            }
        }

        public int uncompact_sint32()
        {
            if (pos >= size())
                throw new EndOfStreamException();
            int start = pos;
            try
            {
                // A first byte of 0x00–0x3f is a positive one-byte value and 0x40–0x7f a negative
                // one. 0x80–0x9f is positive and 0xa0–0xbf negative in two bytes, 0xc0–0xcf and
                // 0xd0–0xdf do the same in four, and 0xe0 or 0xf0 and up is a marker followed by
                // four. Example: 0x45 gives −(0x45 & ~0x40) = −5.
                switch (getByte(pos) & 0xf0)
                {
                    case 0xf0: pos++; return -(int)pop_be(4);
                    case 0xe0: pos++; return (int)pop_be(4);
                    case 0xd0: return -(int)((uint)pop_be(4) & ~0xd0000000);
                    case 0xc0: return (int)((uint)pop_be(4) & ~0xc0000000);
                    case 0xb0:
                    case 0xa0: return -(int)(pop_be(2) & ~0xa000UL);
                    case 0x90:
                    case 0x80: return (int)(pop_be(2) & ~0x8000UL);
                    case 0x70:
                    case 0x60:
                    case 0x50:
                    case 0x40: return -(int)(pop_be(1) & ~0x40UL);
                }
                return (int)pop_be(1);
            }
            catch (EndOfStreamException)
            {
                pos = start;
                throw;
            }
        }
    }
}
