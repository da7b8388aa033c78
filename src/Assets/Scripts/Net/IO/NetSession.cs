using System.Net;
using GNET.Common;
using GNET.Common.Security;

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
	public abstract class NetSession
	{
		internal Octets ibuffer;
		internal Octets obuffer;
		internal Octets isecbuf;
		internal Security isec;
		internal Security osec;
		internal object ilock = new object();
		internal volatile bool closing;
		internal NetIO assoc_io;
		internal IPEndPoint peer;

		protected NetSession() : this(16384, 262144, 16384, new Security(), new Security()) { }

		protected NetSession(int isize, int osize, int ssize, Security ise, Security ose)
		{
			ibuffer = new Octets(isize);
			obuffer = new Octets(osize);
			isecbuf = new Octets(ssize);
			isec = ise;
			osec = ose;
		}

		public abstract object Clone();
		public abstract string Identification();
		public abstract IPEndPoint OnCheckAddress(IPEndPoint sa);
		internal abstract void OnOpen();
		internal abstract void OnClose();
		public abstract void OnAbort();
		internal abstract void OnRecv();
		internal abstract void OnSend();
		internal abstract bool NoMoreData();

		protected Octets Input()
		{
			isecbuf.insert(isecbuf.size(), isec.Update(ibuffer));
			ibuffer.clear();
			return isecbuf;
		}

		protected bool Output(Octets data)
		{
			if (data.size() + obuffer.size() > obuffer.capacity())
				return false;
			obuffer.insert(obuffer.size(), osec.Update(data));
			return true;
		}

		public void Close()
		{
			closing = true;
		}

		public IPEndPoint getPeerAddress()
		{
			return peer;
		}

		internal void SetISecurity(string name, Octets key)
		{
			lock (ilock)
			{
				isec = Security.Create(name);
				isec.SetParameter(key);
			}
		}

		internal void SetOSecurity(string name, Octets key)
		{
			lock (ilock)
			{
				osec = Security.Create(name);
				osec.SetParameter(key);
			}
		}
	}
	#endif
    }
}
