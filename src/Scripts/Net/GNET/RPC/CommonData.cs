/*
 * Pass-through protocol for any type number. unmarshal keeps a reference to the whole incoming
 * stream rather than parsing fields, and GetData hands that stream out. marshal copies the held
 * stream's bytes verbatim. GameClient uses it for every type it does not map to a ZMS protocol.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// CommonData
	/// </summary>
	public class CommonData : Protocol
	{
		public CommonData(int iType) : base(iType, 0x00010000, 1)
		{
		}

		/// <summary>
		/// For sending: marshal reads m_os, so it needs this constructor or a prior unmarshal,
		/// since the other constructor leaves m_os null.
		/// </summary>
		public CommonData(int iType, OctetsStream os) : base(iType, 0x00010000, 1)
		{
			m_os = os;
		}

		/// <summary>
		/// True only for types 10002 and 10003.
		/// </summary>
		public static bool isZPSProto(int iType)
		{
			return (iType == CommonData.PROTOCOL_TYPE_KEEPALIVE
				|| iType == CommonData.PROTOCOL_TYPE_MESSAGE);
		}

		public OctetsStream GetData()
		{
			return m_os;
		}
		#region marshal
		public override Object Clone()
		{
			throw new Exception("CommonData can't Clone");
		}
		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			os.push_bytes(m_os.buffer(),m_os.size());
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			m_os = os;
			return null;
		}
        #endregion
        public const int PROTOCOL_TYPE_KEEPALIVE = 10002;
		public const int PROTOCOL_TYPE_MESSAGE = 10003;
		private OctetsStream m_os;
	}
} // end of namespace GNET
