using System;

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
	public class ProtocolException : Exception
	{
		public ProtocolException(string message) : base(message) { }
	}
	#endif
    }
}
