using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GNET.Common;

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
	public abstract class Protocol : GNET.Common.Marshal
	{
		private static readonly Dictionary<int, Func<Protocol>> stubs = new Dictionary<int, Func<Protocol>>
		{
			{ Challenge.PROTOCOL_TYPE, () => new Challenge() },
			{ KeyExchange.PROTOCOL_TYPE, () => new KeyExchange() },
			{ Response.PROTOCOL_TYPE, () => new Response() },
			{ GameDataSend.PROTOCOL_TYPE, () => new GameDataSend() },
			{ MarshalData.PROTOCOL_TYPE, () => new MarshalData() },
			{ KeepAlive.PROTOCOL_TYPE, () => new KeepAlive() },
			{ DirInfo.PROTOCOL_TYPE, () => new DirInfo() },
			{ CommonData.PROTOCOL_TYPE_KEEPALIVE, () => new CommonData(CommonData.PROTOCOL_TYPE_KEEPALIVE) },
			{ CommonData.PROTOCOL_TYPE_MESSAGE, () => new CommonData(CommonData.PROTOCOL_TYPE_MESSAGE) },
			{ ZMSKeepAlive.PROTOCOL_TYPE_ZMSKEEPALIVE, () => new ZMSKeepAlive() },
			{ ZMSMessage.PROTOCOL_TYPE_ZMSMESSAGE, () => new ZMSMessage() },
		};

		protected int type;
		protected int size_policy;
		protected int prior;
		public long time_wait;
		public SyncInfo Syncinfo;

		protected Protocol(int type, int size_policy, int prior)
		{
			this.type = type;
			this.size_policy = size_policy;
			this.prior = prior;
		}

		public int getProtocolType()
		{
			return type;
		}

		public abstract object Clone();
		public abstract OctetsStream marshal(OctetsStream os);
		public abstract OctetsStream unmarshal(OctetsStream os);

		public virtual void Process(Manager manager, Session session)
		{
		}

		public bool SizePolicy(int size)
		{
			return size >= 0 && size <= size_policy;
		}

		public void Encode(OctetsStream os)
		{
			OctetsStream data = new OctetsStream();
			marshal(data);
			os.compact_uint32((uint)type);
			os.marshal_Octets(data);
		}

		internal static Protocol Create(int type)
		{
			Func<Protocol> stub;
			return stubs.TryGetValue(type, out stub) ? stub() : null;
		}

		public static Protocol Decode(Stream s)
		{
			if (s.pos == s.size())
			{
				s.clear();
				s.pos = 0;
				return null;
			}
			int start = s.pos;
			uint type, size;
			try
			{
				type = s.uncompact_uint32();
				size = s.uncompact_uint32();
			}
			catch (EndOfStreamException)
			{
				s.erase(0, start);
				s.pos = 0;
				return null;
			}
			Protocol protocol = s.session != null ? s.session.manager.CreateProtocol((int)type) : Create((int)type);
			if (protocol == null)
				throw new ProtocolException("unknown protocol type " + type);
			if (size > int.MaxValue || !protocol.SizePolicy((int)size))
				throw new ProtocolException("protocol " + type + " too big: " + size);
			if (s.size() - s.pos < size)
			{
				s.erase(0, start);
				s.pos = 0;
				return null;
			}
			OctetsStream data = new OctetsStream((int)size);
			data.insert(0, s.buffer(), s.pos, (int)size);
			s.pos += (int)size;
			try
			{
				protocol.unmarshal(data);
			}
			catch (EndOfStreamException)
			{
				throw new ProtocolException("protocol " + type + " truncated");
			}
			return protocol;
		}

		public static Session Client(Manager manager)
		{
			Session session = (Session)new Session(manager).Clone();
			string host = manager.HostName;
			int port = manager.Port;
			System.Threading.Tasks.Task.Run(() =>
			{
				Socket sc = null;
				try
				{
					IPAddress[] addrs = Dns.GetHostAddresses(host);
					IPAddress addr = Array.Find(addrs, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addrs[0];
					IPEndPoint sa = session.OnCheckAddress(new IPEndPoint(addr, port));
					sc = new Socket(sa.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
					sc.NoDelay = true;
					sc.Connect(sa);
					session.peer = sa;
				}
				catch (Exception e)
				{
					Console.WriteLine("connect " + host + ":" + port + " failed: " + e.Message);
					if (sc != null)
						sc.Close();
					session.OnAbort();
					return;
				}
				PollIO.Register(new StreamIO(sc, session));
			});
			return session;
		}
	}
	#endif
    }
}
