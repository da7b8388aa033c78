/*
 * Keeps one game-server connection in a lazily created singleton and turns network events into Lua
 * calls made from Update. IOCallBack, attached to both the GameClient and the PingClient, flips
 * the volatile IsConnected and IsLinkBroken flags on session events and queues other incoming
 * Protocols under m_csSession for GetProtocols to drain. Connect starts a background thread that
 * calls NetMan.Connect and sleeps until the link is up or IsExitConnect is set, guarded by a
 * five-second challenge timeout. Tick runs Update, which fires OnConnect when the connection comes
 * up, forwards pending breaks to OnDisConnect and advances the overtime timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LuaInterface;
using GNET;
using REGION_ID      = System.Int32;
using GNET.IO;
using GNET.Common;

public class ECGameSession  
{
	
	/// <summary>
	/// Guards NewPrtcList, which AddNewProtocol fills from IOCallBack while GetProtocols and
	/// ClearOldProtocols empty it.
	/// </summary>
	private static object m_csSession = new object();
	// 数据发送和接收队列
	public LinkedList<Protocol> NewPrtcList = new LinkedList<Protocol>();

	public GameClient NetMan = new GameClient();
	
	public volatile bool IsConnected = false;
	
	public volatile bool IsLinkBroken = false;
	
	public volatile bool IsExitConnect = false;
	
	/// <summary>
	/// Holds the pending break kind for Update to forward to Lua: 0 for none, 1 from
	/// LinkBroken(true), 2 from LinkBroken(false). Update resets it to 0 after reading it.
	/// </summary>
	private volatile int LinkBrokenEvent = 0;
	
	public string UserName;
	
	public string Password;
	
	public string RegionName;
	
	public string ServerName;
	
	public int LinkID = 0;

	public uint ConnectTime = 0;
	
	public OVERTIME Overtime;
	
	private Thread m_connectThread = null;
	
	private Octets Nonce = new Octets();
	
	private float m_fElapsedTime;
	
	public static Dictionary<int, int> GameDataSendFilterList = new Dictionary<int, int>();

	/// <summary>
	/// When set, OnAddSession applies ARCFOUR security to a new session's input stream
	/// (sizpsSecurity) or output stream (sozpsSecurity).
	/// </summary>
	public static bool sizpsSecurity = false;
	public static bool sozpsSecurity = false;
	
	float m_fLastRealtimeSinceStartup = 0.0f;
	
	bool m_bLastIsConnected = false;
	
	int m_iLagTime = 0;
	
	public string IP{get; set;}
	public int Port{get; set;}
	 
	/// <summary>
	/// Returns 0 for every event and does nothing before Instance has created the singleton. Added
	/// sessions mark the link up. Deleted or aborted sessions turn a live link into a break and
	/// record event 2 at once. A disconnect flags the break but leaves it for Update, which records
	/// event 1, and cancels a pending challenge timeout. Unlisted events are treated as data and
	/// queued only when it is a Protocol.
	/// </summary>
	public static int IOCallBack(object data, Session session, int iEvent)
	{
		ECGameSession s_GameSession = gamesession;
		if (s_GameSession == null) return 0;
		
		EVENT gnetEvent = (EVENT)iEvent;
		switch(gnetEvent)
		{
			case EVENT.EVENT_ADDSESSION:
			{	
				s_GameSession.LinkID = session.ID;
				s_GameSession.OnAddSession(session);
				s_GameSession.IsConnected = true;
				s_GameSession.IsLinkBroken = false;
				UnityEngine.Debug.Log("ZPS:" + gnetEvent);
                return 0;
			}
			case EVENT.EVENT_DELSESSION:
			{
				if (s_GameSession.IsConnected)
				{
					s_GameSession.IsConnected = false;
					s_GameSession.IsLinkBroken = true;
				}
				s_GameSession.LinkBroken(false);
				UnityEngine.Debug.Log("ZPS:" + gnetEvent);
				return 0;
			}
			case EVENT.EVENT_ABORTSESSION:
			{
				if (s_GameSession.IsConnected)
				{
					s_GameSession.IsConnected = false;
					s_GameSession.IsLinkBroken = true;
				}
				s_GameSession.LinkBroken(false);
				UnityEngine.Debug.Log("ZPS:" + gnetEvent);
				return 0;
			}
			case EVENT.EVENT_PINGRETURN:
			{
				UnityEngine.Debug.Log("ZPS:" + gnetEvent);
				return 0;
			}
			case EVENT.EVENT_DISCONNECT:
			case EVENT.EVENT_DISCONNECT_ACTIVE:
			{
				if (s_GameSession.IsConnected)
				{
					s_GameSession.IsConnected = false;
					s_GameSession.IsLinkBroken = true;
				}
				s_GameSession.DoOvertimeCheck(false, e_OT.OT_Challenge, 0.0f);
				UnityEngine.Debug.Log("ZPS:" + gnetEvent);
				return 0;
			}
			case EVENT.EVENT_DECODEERR:
			{
				UnityEngine.Debug.Log("ZPS:" + gnetEvent);
				return 0;
			}
			default:
			{
				Protocol prtc = data as Protocol;
				if(prtc != null) {
					s_GameSession.AddNewProtocol(prtc);
				}
				
				return 0;
			}
		}

	}
	
	public ECGameSession()
	{
		
	}
	
	private void init() 
	{
		NetMan.Attach(IOCallBack);
		PingClient.GetInstance().Attach(IOCallBack);
	}
	
	
	private static ECGameSession gamesession = null;
		
	/// <summary>
	/// The first call creates the session and attaches IOCallBack; later calls return that same
	/// object.
	/// </summary>
	public static ECGameSession Instance() 
	{
		if (gamesession == null)
        {
            gamesession = new ECGameSession();
            gamesession.init();
        }
        return gamesession; 
	}
	
	/// <summary>
	/// An earlier connect thread is stopped by setting IsExitConnect and joining it before its
	/// connection is dropped and a new thread starts. The method always returns true; success shows
	/// up later through IsConnected.
	/// </summary>
	public bool Connect()
	{
		if (m_connectThread != null)
		{
			IsExitConnect = true;
			
			m_connectThread.Join();
			m_connectThread = null;
			
			NetMan.Disconnect();
		}
		
		m_connectThread = new Thread(ConnectThread);
		m_connectThread.IsBackground = true;
		m_connectThread.Priority = ThreadPriority.BelowNormal;
		m_connectThread.Start();

		return true;
	}

	public void OnAddSession(Session session)
	{
		if(sizpsSecurity) {
		NetMan.SetISecurity(session, "ARCFOURSECURITY", new Octets("root")); //分块加密
		}
		if(sozpsSecurity) {
		NetMan.SetOSecurity(session, "ARCFOURSECURITY", new Octets("root")); //分块加密
		}
	}
	
	/// <summary>
	/// Returns false only when NetMan rejects the protocol. While disconnected, nothing is sent and
	/// true is returned.
	/// </summary>
	public bool SendNetData(Protocol prtc) 
	{
		if (!IsConnected) return true;
		
		if (!NetMan.SendProtocol(prtc)) return false;
		return true;
	}
	
	/// <summary>
	/// Commands are also held back, still returning true, while ECGame's AutoConnectTTL is
	/// positive.
	/// </summary>
	public bool SendGameData(Command cmd) 
	{
		if (!IsConnected || ECGame.Instance.AutoConnectTTL > 0.0f) return true;
		
		if (!NetMan.SendCommand(cmd)) return false;
		return true;
	}
	
	public void Open()
	{
		Connect();
	}
	
	/// <summary>
	/// Stops the connect thread before disconnecting, then clears queued protocols, LinkID and
	/// credentials. Resetting m_bLastIsConnected lets the next connection fire OnConnect again.
	/// </summary>
	public void Close()
	{
		if (m_connectThread != null)
		{
			IsExitConnect = true;
			
			m_connectThread.Join();
			m_connectThread = null;
		}
		
		if (IsConnected)
		{
			IsConnected = false;
			
			m_bLastIsConnected = false;
			
			NetMan.Disconnect();
		}
		
		ClearOldProtocols();
		LinkID = 0;
		UserName =null;
		Password =null;
	}
	
	/// <summary>
	/// Consumes IsLinkBroken so each break is reported once. The first call after a break records
	/// event 1 for bDisconnect or 2 otherwise, and later calls do nothing until the flag is set
	/// again.
	/// </summary>
	public void LinkBroken(bool bDisconnect)
	{
		if (!IsLinkBroken) return;
		
		
		IsLinkBroken = false;
		
		LinkBrokenEvent = bDisconnect ? 1 : 2;
	}


	/*
	        Description : 自动断开检查
	       
	        Parameter
	               bStart : 计时开关
	               eCheckID : 事件ID
	               fTime : 计时阈值,单位为秒
	       */
	public void DoOvertimeCheck(bool bStart, e_OT eCheckID, float fTime)
	{
		// Starting a check replaces any running one and restarts its clock at zero. Stopping
		// clears only a check of the same type, so cancelling OT_Challenge leaves a running
		// OT_EnterGame check alone.
		if (bStart)
		{
			Overtime.Check = true;
			Overtime.Type = eCheckID;
			Overtime.TTL = fTime;
			Overtime.LifeTime = 0.0f;
		}
		else if (Overtime.Check && Overtime.Type == eCheckID)
		{
			Overtime.Check = false;
		}
	}
	
	/// <summary>
	/// With no active check, the ref arguments are left untouched and false is returned.
	/// </summary>
	public bool GetOvertimeCnt(ref e_OT eOtType, ref float fTTL, ref float fLifeTime)
	{
		if (!Overtime.Check) return false;
		
		eOtType = Overtime.Type;
		fTTL = Overtime.TTL;
		fLifeTime = Overtime.LifeTime;
		return true;
	}
	
	private int AddNewProtocol(Protocol protocol) 
	{
		// Stamps the receive time in milliseconds since the epoch before queueing, and returns the
		// queue length after the add.
		protocol.Syncinfo.RecvTime = ECTimeManager.GetMillisecondsFromEpoch();

		int newPrtcCount = 0;
		lock (m_csSession) 
		{
			NewPrtcList.AddLast (protocol);
			newPrtcCount = NewPrtcList.Count;
		}
		return newPrtcCount;
	}
	
	/// <summary>
	/// Drains the whole queue in arrival order into a new list, skipping null entries and casting
	/// each Protocol through object to CommonData.
	/// </summary>
	public List<CommonData> GetProtocols()
	{
		List<CommonData> prtclist = new List<CommonData>();
		
		lock (m_csSession)
		{
			while (NewPrtcList.Count > 0)
			{
				Protocol prtc = NewPrtcList.First.Value;
				if (prtc != null)
				{
					CommonData commondata = (CommonData)(object)prtc;
					prtclist.Add(commondata);	
				}
				NewPrtcList.RemoveFirst();	
			}
		}
		
		return prtclist;
	}

	private void ClearOldProtocols()
	{
		lock (m_csSession)
		{
			NewPrtcList.Clear();
		}
	}
	
	/// <summary>
	/// Runs on the background thread. The five-second OT_Challenge timeout starts only when no
	/// other check is active. The thread sleeps in 100 ms steps until IOCallBack marks the link up
	/// or IsExitConnect is set. Either way it then records the tick count and cancels the challenge
	/// timeout.
	/// </summary>
	private void ConnectThread()
	{
		ECGameSession s_GameSession = ECGameSession.gamesession;
		s_GameSession.NetMan.Connect(IP, Port);
		
		s_GameSession.IsExitConnect = false;
		
		e_OT eOtType = e_OT.OT_Invalid;
		float fTTL = 0.0f;
		float fLifeTime = 0.0f;
	
		if (!s_GameSession.GetOvertimeCnt(ref eOtType, ref fTTL, ref fLifeTime))
		{
			ECGameSession.gamesession.DoOvertimeCheck(true, e_OT.OT_Challenge, 5.0f);
		}
		
		while (!s_GameSession.IsConnected && !s_GameSession.IsExitConnect) 
		{
			Thread.Sleep(100);
		}

		s_GameSession.ConnectTime = (uint)Environment.TickCount;
		
		ECGameSession.gamesession.DoOvertimeCheck(false, e_OT.OT_Challenge, 0.0f);
	}
	
	/// <summary>
	/// A challenge timeout stops connecting and reports break 2, and the listed login steps report
	/// break 1. OT_Lag only increments m_iLagTime. Unlisted types return before Lua is told; the
	/// rest call OnConnectOverTime with the type as an integer.
	/// </summary>
	private void OnOvertimeHappen()
	{
		
		switch(Overtime.Type)
		{
			case e_OT.OT_Challenge:
			{
				IsExitConnect = true;
				IsLinkBroken = true;
				LinkBroken(false);
			}
			break;

			case e_OT.OT_SelectRole:
			case e_OT.OT_SelfDefInfo:
			case e_OT.OT_EnterGame:
			case e_OT.OT_LagOffLine:
			case e_OT.OT_SelfAllData:
			case e_OT.OT_GetClientData:
			{
				IsLinkBroken = true;
				LinkBroken(true);
			}
			break;

			case e_OT.OT_Lag:
			{
				++m_iLagTime;
			}
			break;

			default:
				return;
		}
		
		UnityEngine.Debug.Log("ZPS:" + string.Format("OnOvertimeHappen: {0} ", Overtime.Type));
		
		LuaDLL.lua_getglobal(wLua.L.L, "OnConnectOverTime");
		LuaDLL.lua_pushinteger(wLua.L.L, (int)Overtime.Type);
		wLua.L.Call( 1 );
	}

	// 登录监控
	public void  Tick(float dt) 
	{
		Update();
		
	}
	/// <summary>
	/// Always returns true. Frame time comes from Time.time, is capped at 0.2 s, and the first call
	/// counts as 0 s, so a 5 s timeout needs at least 25 calls even if frames stall. IsConnected is
	/// read once so the edge check and the stored state agree. A flagged break is converted into an
	/// event before that event is forwarded.
	/// </summary>
	public bool  Update() 
	{
		     
		bool result = true;
		
		float newSystemtime = UnityEngine.Time.time;
	
		float elapsedTime = m_fLastRealtimeSinceStartup != 0.0f ? newSystemtime - m_fLastRealtimeSinceStartup : 0.0f;
		
		if(elapsedTime > 0.2f) elapsedTime = 0.2f;

		bool isConnected = IsConnected;
		if (!m_bLastIsConnected && isConnected)
		{
			LuaDLL.lua_getglobal(wLua.L.L, "OnConnect");
			wLua.L.Call( 0 );
		}

		if (IsLinkBroken) LinkBroken(true);
		/*登录时系统出现提示*/
		if (LinkBrokenEvent != 0)
		{
			int event_ = LinkBrokenEvent;
			LinkBrokenEvent = 0;
			// The event is cleared even without a Lua state, so it is dropped rather than
			// delivered later.
			if(wLua.L != null)
			{
				LuaDLL.lua_getglobal(wLua.L.L, "OnDisConnect");
				LuaDLL.lua_pushnumber(wLua.L.L, event_);
				wLua.L.Call( 1 );
			}
		}
		

		if (Overtime.Check)
		{
			Overtime.LifeTime += elapsedTime;
			
			if (Overtime.LifeTime >= Overtime.TTL)
			{
				Overtime.Check = false;
				
				OnOvertimeHappen();
			}
		}

		m_bLastIsConnected = isConnected;
		m_fLastRealtimeSinceStartup = newSystemtime;
		
		return result;
	}
	
	/// <summary>
	/// Address and credentials are stored before Open because the connect thread reads IP and Port
	/// when it starts.
	/// </summary>
	public void ConnectToServer(string addr, int port, string username, string password)
	{
		IP = addr;
		Port = port;
		UserName = username;
		Password = password;
		Open();
	  
		PollIO.Init();
	}
	
	public bool OnPrtc_Challenge(OctetsStream os)
	{
		try
		{
			return true;
		}
		catch(Exception ex)
		{
			UnityEngine.Debug.Log("ZPS:" + ex.ToString());
		}
		return true;
	}

	/// <summary>
	/// Only unmarshals the KeyExchange and logs its type, always returning true.
	/// </summary>
	public bool OnPrtc_KeyExchange(OctetsStream os)
	{
		KeyExchange p = new KeyExchange();

		p.unmarshal(os);

		UnityEngine.Debug.Log("ZPS:" + string.Format("On protocol using C#: {0}", GNET.NetProtocolType.PROTOCOL_KEYEXCHANGE));
		return true;
	}
	
	/// <summary>
	/// Computes HMAC-MD5 keyed with password over nonce, finishing through Final(key).
	/// </summary>
	Octets GenerateKey(Octets password, Octets nonce, Octets key)
	{
		GNET.Common.Security.HMAC_MD5Hash hash = new GNET.Common.Security.HMAC_MD5Hash();
		hash.SetParameter(password);
		hash.Update(nonce);
		return hash.Final(key);
	}
}
