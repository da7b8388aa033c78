/*
 * GameDataSend, protocol type 34, wraps an already-marshalled Command as one Octets blob.
 */
using System;
using GNET.Common;
using GNET.IO;

namespace GNET
{
	/// <summary>
	/// GameDataSend
	/// </summary>
	public class GameDataSend : Protocol
	{
        /// <summary>
        /// rawCommand is neither marshalled nor copied by Clone, so only the sender's own instance
        /// has it.
        /// </summary>
        public Command rawCommand;

		public GameDataSend() : base(GameDataSend.PROTOCOL_TYPE, 0x0000FFFF, 1)
		{
			data = new Octets();
		}

		public override Object Clone()
		{
			GameDataSend p=new GameDataSend();
			p.data = (Octets)data.Clone();
			return p;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os)
		{
			os.marshal((Octets)data);
			return os;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os)
		{
			// Only data is restored on receive, so rawCommand stays null on decoded instances.
			data = os.unmarshal_Octets();
			return os;
		}

		public const int PROTOCOL_TYPE = 34;
        public Octets data;
	}
} // end of namespace GNET
