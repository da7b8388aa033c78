using System;

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
        public sealed class Task : Common.Runnable
	{
		
        	private Task(Manager _manager, Session _session, Protocol _protocol)
		{
			manager=_manager;
			session=_session;
			protocol=_protocol;
            		time_start = GNET.Common.WatchDog.GetTime();
		}		
		public override void run()
		{
			try
			{                       
                protocol.time_wait = Common.WatchDog.GetTime() - time_start;
				protocol.Process(manager, session);

                if(Session.need_wakeup)
                {
                    Session.need_wakeup = false;
                }
			}
			catch(ProtocolException e)
			{
				Console.WriteLine(e.StackTrace);
				Console.WriteLine(e.Message);
				manager.Close(session);
			}
			
		}
		
        	#region Dispatch
		internal static void Dispatch(Manager manager, Session session, Protocol protocol)
		{
			manager.OnRecvProtocol(session, protocol);
		}

        private Manager manager;                                 
        private Session  session;                                
        private Protocol protocol;
        private long time_start;
		#endregion
	}
	#endif
    }
}
