using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
	public static class PollIO
	{
		private static readonly object locker = new object();
		private static readonly List<NetIO> ios = new List<NetIO>();
		private static Thread thread;

		public static void Init()
		{
			lock (locker)
			{
				if (thread != null)
					return;
				thread = new Thread(Run);
				thread.IsBackground = true;
				thread.Name = "PollIO";
				thread.Start();
			}
		}

		internal static void Register(NetIO io)
		{
			lock (locker)
				ios.Add(io);
			Init();
		}

		private static void Run()
		{
			List<Socket> rd = new List<Socket>();
			List<Socket> wr = new List<Socket>();
			while (true)
			{
				NetIO[] list;
				lock (locker)
					list = ios.ToArray();
				rd.Clear();
				wr.Clear();
				foreach (NetIO io in list)
				{
					try
					{
						EventType ev = io.Events();
						if (ev.POLLCLOSE)
						{
							lock (locker)
								ios.Remove(io);
							io.session.OnClose();
							continue;
						}
						if (ev.POLLIN) rd.Add(io.channel);
						if (ev.POLLOUT) wr.Add(io.channel);
					}
					catch (Exception e)
					{
						Console.WriteLine(e);
					}
				}
				if (rd.Count + wr.Count == 0)
				{
					Thread.Sleep(10);
					continue;
				}
				try
				{
					Socket.Select(rd, wr, null, 10000);
				}
				catch (Exception e)
				{
					Console.WriteLine(e.Message);
					continue;
				}
				foreach (NetIO io in list)
				{
					try
					{
						if (rd.Contains(io.channel)) io.PollIn();
						if (wr.Contains(io.channel)) io.PollOut();
					}
					catch (Exception e)
					{
						Console.WriteLine(e);
					}
				}
			}
		}
	}
	#endif
    }
}
