/*
 * ZMSMessage, protocol type 20003, carries a header blob followed by a body blob. marshal and
 * unmarshal handle them in that order, and unmarshal returns null rather than the stream. GetData
 * exposes only the body, and Clone throws.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// ZMSMessage
	/// </summary>
	public class ZMSMessage : Protocol
	{
		/// <summary>
		/// Leaves header and body null; marshal writes both, so sending needs the two-argument
		/// constructor.
		/// </summary>
		public ZMSMessage() : base(PROTOCOL_TYPE_ZMSMESSAGE, 0x00010000, 1)
		{
		}

		public ZMSMessage(Octets header, Octets body) : base(PROTOCOL_TYPE_ZMSMESSAGE, 0x00010000, 1)
		{
			m_header = header;
			m_body = body;
		}
		public Octets GetData()
		{
			// Only the body is returned; the header stays private.
			return m_body;
		}
		#region marshal
		public override Object Clone()
		{
			throw new Exception("ZMSMessage can't Clone");
		}
		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			os.marshal(m_header);
			os.marshal(m_body);
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			m_header = os.unmarshal_Octets();
			m_body = os.unmarshal_Octets();
			return null;
		}
        #endregion
        public const int PROTOCOL_TYPE_ZMSMESSAGE = 20003;

		private Octets m_header;
		private Octets m_body;
	}
} // end of namespace GNET
