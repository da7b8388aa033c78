/*
 * Converts between ulong and its 8 bytes in BitConverter's machine order; short input is
 * zero-padded, extra bytes ignored, null gives 0.
 */
using System;

namespace LuaInterface
{
	public static class LuaUInt64
	{
		public static ulong BytesToUInt64(byte[] bytes)
		{
			byte[] buf = new byte[8];
			if (bytes != null)
				Array.Copy(bytes, buf, Math.Min(bytes.Length, 8));
			return BitConverter.ToUInt64(buf, 0);
		}

		public static byte[] UInt64ToBytes(ulong value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
