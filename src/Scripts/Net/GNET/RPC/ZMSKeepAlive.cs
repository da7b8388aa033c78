/*
 * ZMSKeepAlive, protocol type 20002, carries one long timestamp. unmarshal stores it privately and
 * returns null rather than the stream. Clone throws, so instances cannot be copied.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// ZMSKeepAlive
	/// </summary>
	public class ZMSKeepAlive : Protocol
	{
		public ZMSKeepAlive() : base(PROTOCOL_TYPE_ZMSKEEPALIVE, 0x00010000, 1)
		{
		}
		#region marshal
		public override Object Clone()
		{
			throw new Exception("ZMSKeepAlive can't Clone");
		}
		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			// timestamp can only be set by unmarshal, so a locally built instance sends its
			// default value of 0.
			os.marshal_long(timestamp);
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			timestamp = os.unmarshal_long();
			return null;
		}
        #endregion

        public const int PROTOCOL_TYPE_ZMSKEEPALIVE = 20002;

		private long timestamp;
	}
} // end of namespace GNET
