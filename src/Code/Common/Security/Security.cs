/*
 * Creates transforms by name for each Octets passed to Update. An unknown name gives the base
 * type, whose Update returns its input as is. The others apply an RC4 keystream, deflating before
 * it or inflating after it. Cipher indexes and the deflate and inflate streams persist across
 * calls, so both ends must handle the same messages in the same order.
 */
using System.IO;
using System.IO.Compression;

namespace GNET.Common.Security
{
    public class Security
    {
        public static Security Create(string name)
        {
            switch (name.ToUpper())
            {
                case "ARCFOURSECURITY": return new ARCFourSecurity();
                case "COMPRESSARCFOURSECURITY": return new CompressARCFourSecurity();
                case "DECOMPRESSARCFOURSECURITY": return new DecompressARCFourSecurity();
            }
            return new Security();
        }

        public virtual void SetParameter(Octets param)
        {
        }

        public virtual Octets Update(Octets o)
        {
            return o;
        }
    }

    class ARCFourSecurity : Security
    {
        /// <summary>
        /// perm is the 256-entry RC4 permutation; the two indexes carry the keystream position
        /// across Update calls.
        /// </summary>
        private byte[] perm = new byte[256];
        private byte index1;
        private byte index2;

        public override void SetParameter(Octets param)
        {
            byte[] key = param.buffer();
            int keylen = param.size();
            byte j = 0;
            for (int i = 0; i < 256; i++)
                perm[i] = (byte)i;
            for (int i = 0; i < 256; i++)
            {
                // Byte arithmetic wraps modulo 256, and the keylen check avoids a modulo by zero.
                j += (byte)(perm[i] + (keylen > 0 ? key[i % keylen] : 0));
                byte t = perm[i]; perm[i] = perm[j]; perm[j] = t;
            }
            index1 = index2 = 0;
        }

        public override Octets Update(Octets o)
        {
            byte[] data = o.buffer();
            for (int i = 0, n = o.size(); i < n; i++)
            {
                index2 += perm[++index1];
                byte t = perm[index1]; perm[index1] = perm[index2]; perm[index2] = t;
                data[i] ^= perm[(byte)(perm[index1] + perm[index2])];
            }
            return o;
        }
    }

    class CompressARCFourSecurity : ARCFourSecurity
    {
        private MemoryStream output = new MemoryStream();
        private DeflateStream deflater;

        public CompressARCFourSecurity()
        {
            deflater = new DeflateStream(output, CompressionLevel.Fastest, true);
        }

        public override Octets Update(Octets o)
        {
            deflater.Write(o.buffer(), 0, o.size());
            // Flush makes this input's compressed bytes readable in output while the deflater
            // keeps its history; resetting output afterwards leaves only the next call's bytes
            // there.
            deflater.Flush();
            o.replace(output.ToArray());
            output.SetLength(0);
            return base.Update(o);
        }
    }

    class DecompressARCFourSecurity : ARCFourSecurity
    {
        private MemoryStream input = new MemoryStream();
        private DeflateStream inflater;
        private byte[] chunk = new byte[4096];

        public DecompressARCFourSecurity()
        {
            inflater = new DeflateStream(input, CompressionMode.Decompress, true);
        }

        public override Octets Update(Octets o)
        {
            // Decrypt first, mirroring the sender, which compresses before encrypting; input is
            // then refilled with just this chunk and rewound for the inflater.
            base.Update(o);
            input.SetLength(0);
            input.Write(o.buffer(), 0, o.size());
            input.Position = 0;
            o.clear();
            // Inflated bytes are read in 4096-byte pieces until Read returns 0, replacing the
            // ciphertext in o.
            for (int n; (n = inflater.Read(chunk, 0, chunk.Length)) > 0; )
                o.insert(o.size(), chunk, 0, n);
            return o;
        }
    }
}
