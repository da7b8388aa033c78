using System.Net;

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
	public abstract class Manager
	{
		public string HostName;
		public int Port;

		protected internal abstract void OnAddSession(Session session);
		protected internal abstract void OnDelSession(Session session);
		protected internal virtual void OnAbortSession(Session session) { }
		public abstract string Identification();
		public virtual IPEndPoint OnCheckAddress(IPEndPoint sa) { return sa; }
		public virtual void OnRecvProtocol(Session session, Protocol protocol) { protocol.Process(this, session); }
		internal virtual Protocol CreateProtocol(int type) { return Protocol.Create(type); }

		internal void AddSession(Session session) { OnAddSession(session); }
		internal void DelSession(Session session) { OnDelSession(session); }
		internal void AbortSession(Session session) { OnAbortSession(session); }

		public void Close(Session session)
		{
			if (session != null)
				session.Close();
		}
	}
	#endif
    }
}
