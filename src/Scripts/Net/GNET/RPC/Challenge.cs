/*
 * Challenge, protocol type 1, carries a server nonce, a version number, resource-version and
 * edition blobs, an algorithm byte and the server time. marshal and unmarshal handle the six
 * fields in the same order, and the wire format depends on that order. Clone gives the copy its
 * own Octets.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// Challenge
	/// </summary>
	public class Challenge : Protocol
	{
		public Challenge() : base(PROTOCOL_TYPE, 64, 101)
		{
			nonce = new Octets();
			version = 0;
			res_version = new Octets();
			edition = new Octets();
			algo = 0;
			server_time = 0;
		}

		public override Object Clone()
		{
			Challenge p=new Challenge();
			// The Octets fields are cloned so the copy shares no buffers with the original; the
			// number fields copy by value.
			p.nonce = (Octets)nonce.Clone();
			p.version = version;
			p.res_version = (Octets)res_version.Clone();
			p.edition = (Octets)edition.Clone();
			p.algo = algo;
			p.server_time = server_time;
			return p;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{			
			os.marshal((Octets)nonce);
			os.marshal((uint)version);
			os.marshal((Octets)res_version);
			os.marshal((Octets)edition);
			// algo goes out as a single signed byte, read back by unmarshal_sbyte.
			os.marshal((sbyte)algo);
			os.marshal((uint)server_time);
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			nonce = os.unmarshal_Octets();
			version = os.unmarshal_uint();
			res_version = os.unmarshal_Octets();
			edition = os.unmarshal_Octets();
			algo = os.unmarshal_sbyte();
			server_time = os.unmarshal_uint();
			return os;
		}

		public const int PROTOCOL_TYPE = 1;

		public Octets nonce;
		public uint version;
		public Octets res_version;
		public Octets edition;
		public sbyte algo;
		public uint server_time;
	}
}
