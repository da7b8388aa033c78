/*
 * A growable byte buffer: buf is the backing array and count the number of valid bytes, so
 * capacity may exceed size. All growth goes through reserve, which copies the valid bytes into a
 * larger array, and the mutators return this so calls chain.
 */
using System;
using System.Text;

namespace GNET.Common
{
    public class Octets : ICloneable
    {
        private byte[] buf;
        private int count;

        public Octets() : this(0)
        {
        }

        public Octets(int size)
        {
            buf = new byte[size];
        }

        public Octets(byte[] data) : this(data, 0, data.Length)
        {
        }

        public Octets(byte[] data, int pos, int size) : this(size)
        {
            insert(0, data, pos, size);
        }

        public Octets(Octets o) : this(o.buf, 0, o.count)
        {
        }

        public Octets(string s) : this(Encoding.UTF8.GetBytes(s))
        {
        }

        public object Clone()
        {
            return new Octets(this);
        }

        public int size()
        {
            return count;
        }

        public int capacity()
        {
            return buf.Length;
        }

        /// <summary>
        /// Returns the backing array itself, which may be longer than size(); only the first size()
        /// bytes are content.
        /// </summary>
        public byte[] buffer()
        {
            return buf;
        }

        public byte[] array()
        {
            byte[] data = new byte[count];
            Buffer.BlockCopy(buf, 0, data, 0, count);
            return data;
        }

        public byte[] getBytes()
        {
            return array();
        }

        public byte getByte(int pos)
        {
            return buf[pos];
        }

        public Octets reserve(int size)
        {
            if (size > buf.Length)
            {
                byte[] data = new byte[size];
                Buffer.BlockCopy(buf, 0, data, 0, count);
                buf = data;
            }
            return this;
        }

        /// <summary>
        /// Growing count exposes whatever the array already holds: zeros in newly allocated space,
        /// older bytes after clear or erase.
        /// </summary>
        public Octets resize(int size)
        {
            reserve(size);
            count = size;
            return this;
        }

        public Octets clear()
        {
            count = 0;
            return this;
        }

        public Octets insert(int pos, byte[] data, int off, int len)
        {
            // Example: with capacity 10 and count 8, inserting 5 bytes reserves max(13, 20) = 20.
            if (count + len > buf.Length)
                reserve(Math.Max(count + len, buf.Length * 2));
            // Moves the tail right to open a gap of len bytes at pos; BlockCopy handles the
            // overlap.
            Buffer.BlockCopy(buf, pos, buf, pos + len, count - pos);
            Buffer.BlockCopy(data, off, buf, pos, len);
            count += len;
            return this;
        }

        public Octets insert(int pos, Octets o)
        {
            return insert(pos, o.buf, 0, o.count);
        }

        public Octets erase(int from, int to)
        {
            // Example: with count 10, erase(2, 5) moves bytes 5–9 to 2–6 and leaves count 7.
            Buffer.BlockCopy(buf, to, buf, from, count - to);
            count -= to - from;
            return this;
        }

        public Octets push_back(byte b)
        {
            // An empty buffer grows to 16 bytes, and a larger one doubles.
            if (count == buf.Length)
                reserve(Math.Max(16, buf.Length * 2));
            buf[count++] = b;
            return this;
        }

        public Octets replace(byte[] data)
        {
            count = 0;
            return insert(0, data, 0, data.Length);
        }

        /// <summary>
        /// Decodes as UTF-16 little-endian, not as the UTF-8 used by the string constructor.
        /// </summary>
        public string getStringUnicode()
        {
            return Encoding.Unicode.GetString(buf, 0, count);
        }

        public void setStringUnicode(string s)
        {
            replace(Encoding.Unicode.GetBytes(s));
        }
    }
}
