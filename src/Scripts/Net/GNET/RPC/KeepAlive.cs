/*
 * KeepAlive, protocol type 90, sends a single signed byte code.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// KeepAlive
	/// </summary>
	public class KeepAlive : Protocol
	{
		public KeepAlive() : base(KeepAlive.PROTOCOL_TYPE, 16, 0)
		{
		}

		public override Object Clone()
		{
			KeepAlive p=new KeepAlive();
			// Only code is copied; the static timestamps are shared anyway.
			p.code = code;
			return p;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			os.marshal((sbyte)code);
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			code = os.unmarshal_sbyte();
			return os;
		}

		public const int PROTOCOL_TYPE = 90;

		public sbyte code;

		/// <summary>
		/// Lastsend and LastReceive are static, so one value is shared by all instances.
		/// </summary>
		public static float Lastsend = 0;

		public static float LastReceive = 0;
	}
} // end of namespace GNET
