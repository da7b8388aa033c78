using System;
using System.Net.Sockets;

using Random = System.Random;
using Exception = System.Exception;

using voidp  = System.IntPtr;
using Integer = System.Int32;

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
        internal  class StreamIO : NetIO
	{
        	public StreamIO(Socket sc, NetSession s) : base(sc, s) 
		{
			s.assoc_io=this;
			s.OnOpen();
		}
		internal override void PollIn()
		{
			try
			{
				int space=session.ibuffer.capacity()-session.ibuffer.size();
				byte[] buf = new byte[space];
				int nrecv = channel.Receive(buf,space,SocketFlags.None);
				if (nrecv>0)
				{
					session.ibuffer.insert(session.ibuffer.size(),buf,0,nrecv);

					lock(session.ilock){
						session.OnRecv();
					}

					return;
				}else{
                    UnityEngine.Debug.Log("closed by remote host");
                }
			}
		        catch (Exception e)
			{
				Console.WriteLine(e.StackTrace);
                                UnityEngine.Debug.LogError(e.Message);
			}

			session.obuffer.clear();
			session.closing=true;
		}
		internal override void PollOut()   
		{
			lock(session.ilock){
				try
				{
					session.OnSend();
					int nsent=channel.Send(session.obuffer.buffer(),session.obuffer.size(),SocketFlags.None);
					if (nsent>0)
					{
						session.obuffer.erase(0,nsent);
						return;
					}
				}
				catch (Exception e)
				{
					session.obuffer.clear();                                                     

					UnityEngine.Debug.LogWarning(e.StackTrace);
					UnityEngine.Debug.LogWarning(e.Message);
				}
			}
			session.closing=true;
		}

		protected override EventType UpdateEvent()
		{
			EventType events=new EventType();
			lock(session.ilock){
                		if (!session.closing)
				{
					session.OnSend ();
				}

				if (session.obuffer.size()>0)
				{
					events.POLLOUT=true;
				}

				if (session.closing)
				{
					try
					{
						channel.Close();
					}
					catch (Exception)
					{
					}
					
					events.POLLCLOSE=true;
				}

				if (session.ibuffer.size()<session.ibuffer.capacity())
				{
					events.POLLIN=true;
				}
			}

			return events;
		}
	}
	#endif
    }
}
