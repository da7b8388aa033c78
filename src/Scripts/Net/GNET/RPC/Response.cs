/*
 * Response, protocol type 3, carries identity, user id, algorithm byte, response blob and device
 * info in that wire order. marshal and unmarshal mirror each other field for field, and Clone
 * deep-copies the Octets fields.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// Response
	/// </summary>
	public class Response : Protocol
	{
		public Response() : base(PROTOCOL_TYPE, 1024, 101)
		{
			identity = new Octets();
			userid = 0;
			algo = 0;
			response = new Octets();
			device_info = new Octets();
		}

		public override Object Clone()
		{
			Response p=new Response();
			p.identity = (Octets)identity.Clone();
			p.userid = userid;
			p.algo = algo;
			p.response = (Octets)response.Clone();
			p.device_info = (Octets)device_info.Clone();
			return p;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			os.marshal((Octets)identity);
			// userid goes as a signed 32-bit int, matched by unmarshal_int.
			os.marshal((int)userid);
			// algo is one signed byte placed between userid and the response blob.
			os.marshal((sbyte)algo);
			os.marshal((Octets)response);
			os.marshal((Octets)device_info);
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			identity = os.unmarshal_Octets();
			userid = os.unmarshal_int();
			algo = os.unmarshal_sbyte();
			response = os.unmarshal_Octets();
			device_info = os.unmarshal_Octets();
			return os;
		}
		public const int PROTOCOL_TYPE = 3;

		public Octets identity;
		public int userid;
		public sbyte algo;
		public Octets response;
		public Octets device_info;
	}
} // end of namespace GNET
