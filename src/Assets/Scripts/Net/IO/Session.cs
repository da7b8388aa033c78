using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

#if GNET_IO
using Object = UnityEngine.Object;

using Random = System.Random;
using Exception = System.Exception;

using voidp  = System.IntPtr;
using Integer = System.Int32;

using System.Net.Sockets;

using UnityEngine;
#endif

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
        public sealed	    class Session : NetSession
	{
		private static int session_id;
		internal Manager manager;
		internal static bool need_wakeup;
		private Stream ism;
		private LinkedList<GNET.Common.OctetsStream> os;
		private GNET.Common.WatchDog timer;
		private long timestamp;
		private int m_sessionID;

		public Session(Manager m)
		{
			manager=m;
			timer=new GNET.Common.WatchDog();
			m_sessionID = ++session_id;
		}

		private Session(int isize,int osize,int ssize, GNET.Common.Security.Security ise, GNET.Common.Security.Security ose)
			:base(isize,osize,ssize,ise,ose)
		{
			m_sessionID = ++session_id;
		}
		
        	public override object Clone()
		{
			try
			{
				Session csession=new Session(ibuffer.capacity(),obuffer.capacity(),isecbuf.capacity(),isec,osec);
                		csession.ism=new Stream(csession);
                		csession.os=new LinkedList<GNET.Common.OctetsStream>();
				csession.timer=new GNET.Common.WatchDog();
				csession.manager=manager;
				return csession;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
			
			return null;
		}		
		public override string Identification() { return manager.Identification();}
		public override IPEndPoint OnCheckAddress(IPEndPoint sa) { return manager.OnCheckAddress(sa);}
		internal override void OnOpen() 
		{
			timer.Reset(); 
			manager.AddSession(this);
		}
		internal override void OnClose() { manager.DelSession(this);}
		public  override void OnAbort() { manager.AbortSession(this);}
		public  long getTimestamp() { return timestamp; }
		internal override void OnRecv()                                                    
		{ 
			timestamp = GNET.Common.WatchDog.GetTime();
			timer.Reset();
			GNET.Common.Octets o=Input(); 
			ism.insert(ism.size(),o); 
			o.clear(); 
			try
			{
				Protocol p=Protocol.Decode(ism);
				while(p!=null)
				{
					Task.Dispatch(manager, this, p);
					p=Protocol.Decode(ism);
				}
			}
			catch (ProtocolException)
			{
				Close();
			}
		}                                                                            
		internal override void OnSend()                                                    
		{
			lock(ilock){
                if (os.Count!=0)
				{   
                    do
                    {
                        GNET.Common.OctetsStream d=os.First.Value;
                        if (Output(d)) 
                            os.RemoveFirst();
                        else 
                            break;
                    }while (os.Count!=0);
					timer.Reset();
				}
			}
		}
		internal override bool NoMoreData() { return obuffer.size()==0 && os.Count==0;}
		internal bool Send(Protocol protocol)
		{
			bool empty=(os.Count==0);
			lock(ilock){
				GNET.Common.OctetsStream s=new GNET.Common.OctetsStream();
				protocol.Encode(s);
				if (protocol.SizePolicy(s.size()))
				{
					if (obuffer.size()==0 && os.Count==0 && Output(s))
					{
						if (assoc_io!=null && assoc_io.channel != null)
						{
							try
							{
								int nsent=assoc_io.channel.Send(obuffer.buffer (),obuffer.size(), SocketFlags.None);
								if (nsent>0)
								{
									obuffer.erase(0,nsent);
									return true;
								}
							}
							catch (SocketException se)
							{
								if (se.NativeErrorCode.Equals(10054))
								{
									Debug.LogWarning(se.StackTrace);
									Debug.LogWarning(se.Message);
									OnAbort();
								}
							}
							catch (Exception e)
							{
								obuffer.clear();
								Debug.LogWarning(e.StackTrace);
								Debug.LogWarning(e.Message);
								Debug.LogError(e.StackTrace + "," + e.Message + "," + protocol.GetType());
							}
						}
					}
					else
					{
						os.AddLast(s);
						if(empty)
							empty=false;
						need_wakeup=true;
					}
					return true;
				}
			}
			return false;
		}
		internal bool StatePolicy(int type)
		{
			return true;
		}
		internal void ChangeState(string name)
		{
		}
        	public string GetHostName()
        	{
		 	return manager.HostName;
        	}
        	public int GetPort()
        	{
		 	return manager.Port;
        	}
		public int ID
		{
			get { return m_sessionID; }
		}
	}
	#endif
    }
}
