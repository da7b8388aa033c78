/*
 * Adapts IncrementalHash's MD5 to the HashAlgorithm API: HashCore appends each block, and
 * HashFinal returns the 16-byte digest and resets for the next hash. Subclasses are needed to
 * create instances.
 */
using System.Security.Cryptography;

namespace ObveTec.Crypto
{
    public abstract class MD5 : HashAlgorithm
    {
        private readonly IncrementalHash hash = IncrementalHash.CreateHash(HashAlgorithmName.MD5);

        protected MD5()
        {
            HashSizeValue = 128;
        }

        public override void Initialize()
        {
            // The digest is thrown away; the call only clears partial input.
            hash.GetHashAndReset();
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            hash.AppendData(array, ibStart, cbSize);
        }

        protected override byte[] HashFinal()
        {
            return hash.GetHashAndReset();
        }
    }
}
