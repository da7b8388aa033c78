using System.Net.Sockets;

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
	public class EventType
	{
		public bool POLLIN;
		public bool POLLOUT;
		public bool POLLCLOSE;
	}

	public abstract class NetIO
	{
		internal Socket channel;
		internal NetSession session;

		protected NetIO(Socket sc, NetSession s)
		{
			channel = sc;
			session = s;
		}

		internal abstract void PollIn();
		internal abstract void PollOut();
		protected abstract EventType UpdateEvent();

		internal EventType Events()
		{
			return UpdateEvent();
		}
	}
	#endif
    }
}
