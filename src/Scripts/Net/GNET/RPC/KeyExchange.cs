/*
 * KeyExchange, protocol type 2, carries one nonce blob, marshalled and unmarshalled as a single
 * Octets; Clone deep-copies it.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// KeyExchange
	/// </summary>
	public class KeyExchange : Protocol
	{

		public KeyExchange() : base(KeyExchange.PROTOCOL_TYPE, 32, 101)
		{
		}

		public override Object Clone()
		{
			KeyExchange p=new KeyExchange();
			p.nonce = (Octets)nonce.Clone();
			return p;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			os.marshal((Octets)nonce);
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			nonce = os.unmarshal_Octets();
			return os;
		}

		public const int PROTOCOL_TYPE = 2;

		/// <summary>
		/// The initialiser gives an empty nonce, so marshal works on a freshly built instance.
		/// </summary>
		public Octets nonce = new Octets();
	}
} // end of namespace GNET
