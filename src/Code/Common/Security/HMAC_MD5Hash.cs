/*
 * Collects bytes from Update calls and computes an HMAC-MD5 of them in Final, keyed by
 * SetParameter.
 */
using System.Security.Cryptography;

namespace GNET.Common.Security
{
    public class HMAC_MD5Hash
    {
        private HMACMD5 hmac = new HMACMD5();
        private Octets data = new Octets();

        public void SetParameter(Octets key)
        {
            hmac.Key = key.array();
        }

        public void Update(Octets o)
        {
            data.insert(data.size(), o);
        }

        public Octets Final(Octets digest)
        {
            digest.replace(hmac.ComputeHash(data.buffer(), 0, data.size()));
            // Clearing here means the next digest covers only data passed to Update after this
            // Final.
            data.clear();
            return digest;
        }
    }
}
