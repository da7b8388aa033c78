using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// DirInfo
	/// </summary>
	public class DirInfo : Protocol
	{

		/// <summary>
		/// DirInfo, protocol type 7101, carries three byte blobs (server list, version, version
		/// list) and three uint length fields.
		/// </summary>
		public DirInfo() : base(PROTOCOL_TYPE, 32768, 1)
		{
			serverList = new Octets();
			version = new Octets();
			versionList = new Octets();
			serverListLength = 0;
			versionLength = 0;
			versionListLength = 0;
		}

		public override Object Clone()
		{
			DirInfo p=new DirInfo();
			p.serverList = (Octets)serverList.Clone();
			p.version = (Octets)version.Clone();
			p.versionList = (Octets)versionList.Clone();
			p.serverListLength = serverListLength;
			p.versionLength = versionLength;
			p.versionListLength = versionListLength;
			return p;
		}

		/// <summary>
		/// Order on the wire is the three blobs first, then the three lengths; unmarshal reads in
		/// exactly this order.
		/// </summary>
		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			os.marshal((Octets)serverList);
			os.marshal((Octets)version);
			os.marshal((Octets)versionList);
			// The length fields are sent as stored; nothing here derives them from the blob sizes.
			os.marshal((uint)serverListLength);
			os.marshal((uint)versionLength);
			os.marshal((uint)versionListLength);
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			serverList = os.unmarshal_Octets();
			version = os.unmarshal_Octets();
			versionList = os.unmarshal_Octets();
			serverListLength = os.unmarshal_uint();
			versionLength = os.unmarshal_uint();
			versionListLength = os.unmarshal_uint();
			return os;
		}

		public const int PROTOCOL_TYPE = 7101;

		public Octets serverList;
		public Octets version;
		public Octets versionList;
		public uint serverListLength;
		public uint versionLength;
		public uint versionListLength;
	}
} // end of namespace GNET
