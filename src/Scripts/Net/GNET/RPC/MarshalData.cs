/*
 * MarshalData, protocol type 56, carries a data blob followed by a uint localsid, written and read
 * in that order.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// MarshalData
	/// </summary>
	public class MarshalData : Protocol
	{

		public MarshalData() : base(MarshalData.PROTOCOL_TYPE, 65536, 1)
		{
			data = new Octets();
			localsid = 0;
		}

		public override Object Clone()
		{
			MarshalData p=new MarshalData();
			p.data = (Octets)data.Clone();
			// localsid copies by value, while data gets its own buffer through Clone.
			p.localsid = localsid;
			return p;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			os.marshal((Octets)data);
			// localsid follows data on the wire, and unmarshal reads them in that same order.
			os.marshal((uint)localsid);
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			data = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			return os;
		}

		public const int PROTOCOL_TYPE = 56;

		public Octets data;
		public uint localsid;
	}
} // end of namespace GNET
