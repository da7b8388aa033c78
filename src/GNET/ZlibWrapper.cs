/*
 * Inflates zlib data into a destLen-byte buffer; null means malformed data or fewer than destLen
 * bytes came out.
 */
using System.IO;
using System.IO.Compression;

namespace GNET
{
	public static class ZlibWrapper
	{
		public static byte[] uncompress(byte[] src, int destLen)
		{
			byte[] dest = new byte[destLen];
			int n = 0;
			try
			{
				using (ZLibStream z = new ZLibStream(new MemoryStream(src), CompressionMode.Decompress))
				{
					// Read may return short counts, so loop until the buffer is full or the stream
					// ends.
					for (int r; n < destLen && (r = z.Read(dest, n, destLen - n)) > 0; )
						n += r;
				}
			}
			catch (InvalidDataException)
			{
				return null;
			}
			return n == destLen ? dest : null;
		}
	}
}
