/*
 * ProtocolDefault, protocol type 0, has no body: marshal and unmarshal leave the stream untouched.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// default
	/// </summary>
	public class ProtocolDefault : Protocol
	{
		public ProtocolDefault() : base(ProtocolDefault.PROTOCOL_TYPE, 16, 0)
		{
		}

		/// <summary>
		/// The base type is always 0 whatever is passed; the argument is kept only in errorType,
		/// which is neither marshalled nor copied by Clone.
		/// </summary>
		public ProtocolDefault(int type) : base(ProtocolDefault.PROTOCOL_TYPE, 16, 0)
		{
			errorType = type;
		}

		public override Object Clone()
		{
			ProtocolDefault p=new ProtocolDefault();
			return p;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			return os;
		}

		public const int PROTOCOL_TYPE = 0;

		public int errorType;
	}
} // end of namespace GNET
