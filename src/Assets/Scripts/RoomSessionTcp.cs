/*
 * Maintains one TCP connection to a room chat server through a GameClient and reports its state to
 * Lua. IOCallBack, registered in init with both the client and the ping client, turns network
 * events into flags and queues received protocols under the static m_csSession lock. A background
 * ConnectThread starts the connect and waits for IsConnected while a 5-second OT_Challenge timeout
 * runs. Update, called from Tick, advances that timeout, raises the connect, disconnect and
 * timeout Lua callbacks, and carries out pending reconnects. Keep-alives are answered or timed
 * inside AddNewProtocol, and GetProtocols hands only chat messages to callers.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using LuaInterface;
using UnityEngine;
using GNET;
using GNET.Common;
using GNET.IO;

public class RoomSessionTcp
{
    private static System.Object m_csSession = new System.Object();//同步通信包队列
    private static RoomSessionTcp roomsessiontcp = null;
    //游戏网络的对象
    public GameClient NetMan = new GameClient();

    public string IP { get; set; }
    public int Port { get; set; }
    public static Dictionary<int, int> GameDataSendFilterList = new Dictionary<int, int>();//保存需要发送协议的ID

    public static bool siRoomTcpSecurity = false;
    public static bool soRoomTcpSecurity = false;


    public volatile bool IsConnected;  //是否已经连接聊天服务器 
	/// <summary>
	/// Set when a connected session drops; LinkBroken consumes it, so each drop yields one
	/// LinkBrokenEvent.
	/// </summary>
	public volatile bool IsLinkBroken;  //是否连接已经非正常断开
    /// <summary>
    /// Tells ConnectThread to stop waiting; set by Connect, Close and the challenge timeout.
    /// </summary>
    public volatile bool IsExitConnect;//是否退出连接过程	

    /// <summary>
    /// 0 for none; 2 from LinkBroken(false) (session drop or abort, connect timeout), 1 from
    /// LinkBroken(true) (normal disconnect picked up by Update, other timeouts); Update clears it
    /// after calling Lua.
    /// </summary>
    private volatile int LinkBrokenEvent;		//连接被断开事件（1是主动，2是异常）

    /// <summary>
    /// 0 none, 1 closed for a reconnect, 2 reconnect due on the next Update.
    /// </summary>
    private int reconnState;							//重连状态
    
    public int LinkID; //连接索引
    public uint ConnectTime;     //连接的时间
    public string UserName;
    public string Password;
    public string RegionName;
    public string ServerName;
	
    //超时检测句柄
    public OVERTIME Overtime = new OVERTIME();
	
    public LinkedList<GNET.IO.Protocol> NewPrtcList = new LinkedList<GNET.IO.Protocol>();  //新收到的协议队列

    private Thread m_connectThread = null;			//连接线程
    private float m_fElapsedTime = 0f;
    private Octets Nonce = new Octets();

    /// <summary>
    /// Round trip in milliseconds of the last keep-alive this side started; mPingCalc is true while
    /// its reply is awaited and mPingSend holds its send time.
    /// </summary>
    int mPingTime;
    bool mPingCalc;
    DateTime mPingSend;

    /// <summary>
    /// Time.time of the previous Update, 0 until the first call, used to derive the frame step for
    /// the timeout.
    /// </summary>
    float m_fLastRealtimeSinceStartup = 0f;
    /// <summary>
    /// IsConnected as seen by the previous Update, for detecting the moment a connection comes up.
    /// </summary>
    bool m_bLastIsConnected = false;

    int m_iLagTime = 0;//地线次数
    //connect回调函数
    public static int IOCallBack(object data, Session session, int iEvent)
	{
        // With no instance yet, events are ignored.
        RoomSessionTcp ms = roomsessiontcp;
        if (ms == null)
        {
            return 0;//静态的instance已经销毁
        }
		EVENT io_event = (EVENT)iEvent;
		//	处理成功连接事件，建立一条以UID命名的协议通路
		switch (io_event)   
		{
            case EVENT.EVENT_ADDSESSION:
                {
                    ms.LinkID = session.ID;
                    ms.OnAddSession(session);
                    ms.IsConnected = true;
                    ms.IsLinkBroken = false;
                    Debug.Log("room session tcp:" + io_event);
                }
                break;
            // Only a connected session sets IsLinkBroken, so LinkBroken(false) records code 2
            // once; a drop before connecting raises nothing.
            case EVENT.EVENT_DELSESSION:     //	处理连接被异常断开事件
            {
                if (ms.IsConnected)
                {
                    ms.IsConnected = false;
                    ms.IsLinkBroken = true;
                }
                ms.LinkBroken(false);
			    ms.OnDelSession(session);
                Debug.Log("room session tcp:" + io_event);
			}
			break;	
            // A failed connect never set IsConnected, so IsLinkBroken stays false and nothing is
            // recorded here; the running challenge timeout reports it when it expires.
            case EVENT.EVENT_ABORTSESSION:   //	连接失败直接关闭
            {
                if (ms.IsConnected)
                {
                    ms.IsConnected = false;
                    ms.IsLinkBroken = true;
                }
                ms.LinkBroken(false);
                Debug.Log("room session tcp:" + io_event);
            }
			break;
            case EVENT.EVENT_PINGRETURN:
                {
                    Debug.Log("room session tcp:" + io_event);

                }
                break;
            // LinkBroken is not called here: the IsLinkBroken flag is left for Update, which
            // reports code 1; the connect timeout is cancelled and a pending reconnect promoted.
            case EVENT.EVENT_DISCONNECT:        //  处理连接被正常断开事件
            case EVENT.EVENT_DISCONNECT_ACTIVE:
            {
                if (ms.IsConnected)
                {
                    ms.IsConnected = false;
                    ms.IsLinkBroken = true;
                }

                ms.DoOvertimeCheck(false, e_OT.OT_Challenge, 0f);
                ms.OnDisconnectSession(session);
                Debug.Log("room session tcp:" + io_event);
            }
			break;
            case EVENT.EVENT_DECODEERR:         //  处理解码错误事件
                {
                    Debug.Log("room session tcp:" + io_event);
                }
                break;
			//	处理接收到的数据包
            default:
                {
                    GNET.IO.Protocol protocol = data as GNET.IO.Protocol;
                    if (protocol != null)
                    {
                        ms.AddNewProtocol(protocol);	//新协议到尾
                    }
                    break;
                }

		}

		return 0;
	}
	
	void init()
	{
		// Both the game client and the shared ping client report to the same static callback.
		this.NetMan.Attach(IOCallBack);
		//心跳包记录回调
		GNET.PingClient.GetInstance().Attach(IOCallBack);
	}
	
	//单例生成入口
    public static RoomSessionTcp Instance()
    {
        if (roomsessiontcp == null)
        {
            roomsessiontcp = new RoomSessionTcp();
            roomsessiontcp.init();
        }
        return roomsessiontcp;
    }
	
	//连接服务器
	public bool Connect()
	{
		// Asks the old thread to stop waiting, joins it and disconnects before a new attempt, so
		// only one ConnectThread runs.
		if( m_connectThread != null)
		{
			IsExitConnect = true;
			m_connectThread.Join();
			m_connectThread = null;
			NetMan.Disconnect(false);
		}
			
		// Must be cleared before the new thread starts or it would leave its wait loop at once.
		IsExitConnect = false;
		m_connectThread = new Thread(ConnectThread);	
		m_connectThread.IsBackground = true;
		m_connectThread.Priority = System.Threading.ThreadPriority.Lowest;
		m_connectThread.Start();
		return true;
	}
	
	//连接建立成功
    public void OnAddSession(Session session)
    {
        // Both flags default to false, so no stream security is installed unless they are changed.
        if (siRoomTcpSecurity)
        {
            NetMan.SetISecurity(session, "ARCFOURSECURITY", new Octets("root"));
        }
        if (soRoomTcpSecurity)
        {
            NetMan.SetOSecurity(session, "ARCFOURSECURITY", new Octets("root"));
        }
    }

    /// <summary>
    /// 连接状态连接被动断开
    /// </summary>
    /// <param name="session"></param>
    public void OnDisconnectSession(Session session)
    {
        // Promotes a deliberate close (1) to a pending reconnect (2) for Update.
        if (this.reconnState > 0)
        {
            this.reconnState = 2;
        }
    }
    /// <summary>
    /// 连接状态连接被动断开
    /// </summary>
    /// <param name="session"></param>
    public void OnDelSession(Session session)
    {
        if (this.reconnState > 0)
        {
            this.reconnState = 2;
        }
    }

    /// <summary>
    /// 向网络层添加协议
    /// </summary>
    /// <param name="prtc">含有aes加密的协议</param>
    public bool SendNetData(GNET.IO.Protocol prtc)
    {
        // Returns true without sending when not connected; false only when the client refuses the
        // protocol.
        if (!this.IsConnected)
        {
            return true;
        }

        if (!NetMan.SendProtocol(prtc))
            return false;		

        return true;
    }
	//
	public void SendKeepAlive(bool response = false)
    {
        // A reply (response true) clears mPingCalc; an initiated keep-alive records the send time
        // so the next incoming keep-alive yields a round-trip time.
        ZMSKeepAlive prtc = new ZMSKeepAlive();
        SendNetData(prtc);
        if (response)
        {
            mPingCalc = false;
        }
        else
        {
            mPingCalc = true;
            mPingSend = DateTime.Now;
        }
    }

    /// <summary>
    /// 打开聊天通讯
    /// </summary>
    public void Open()
    {
        Connect();
    }

    /// <summary>
    /// 关闭聊天通讯
    /// </summary>
    public void Close()
    {
        
           // IsExitConnect is set first so the waiting thread leaves its loop and Join returns.
           if (m_connectThread != null)
		   {
			   IsExitConnect = true;
			   m_connectThread.Join();
			   m_connectThread = null;
		   }
	   
		    if(IsConnected)
		    {	
                //关闭连接
				IsConnected = false;
                // Resetting the last-connected flag lets the next connection fire OnConnectZMSTcp
                // again.
                m_bLastIsConnected = false;
                NetMan.Disconnect(false);
		   }
		  

       
        ClearOldProtocols();//清除以往的消息协议
	
        LinkID = 0;
		UserName = null;
        Password = null;
    }

    /// <summary>
    /// 处理连接断开事件，这个函数可能在非主线程调用，需在主线程的Update中差分执行LinkBroken()
    /// </summary>
    /// <param name="bDisconnect"></param>
    public void LinkBroken(bool bDisconnect)
    {
        // Guarded by IsLinkBroken and clears it, so repeated calls for one drop raise a single
        // event.
        if (!IsLinkBroken)
        {
            return;
        }
        IsLinkBroken = false;
        LinkBrokenEvent = bDisconnect ? 1 : 2;
    }

    /// <summary>
    /// 超时检测处理
    /// </summary>
    /// <param name="bStart"></param>
    /// <param name="eCheckID"></param>
    /// <param name="fTime"></param>
    public void DoOvertimeCheck(bool bStart, e_OT eCheckID, float fTime)
    {
		// Starting replaces any running check and resets LifeTime to 0.
		if (bStart)
        {
            Overtime.Check = true;
            Overtime.Type = eCheckID;
            Overtime.TTL = fTime;
            Overtime.LifeTime = 0f;
        }        
		else if (Overtime.Check && Overtime.Type == eCheckID)
        {
            Overtime.Check = false;
        }
    }

    /// <summary>
    /// 获取正在进行中的反外挂事件
    /// </summary>
    /// <param name="eOtType"></param>
    /// <param name="fTTL"></param>
    /// <param name="fLifeTime"></param>
    /// <returns></returns>
    public bool GetOvertimeCnt(ref e_OT eOtType, ref float fTTL, ref float fLifeTime)
    {
        // Leaves the ref arguments unchanged and returns false when no check is running.
        if (!Overtime.Check)
        {
            return false;
        }

        eOtType = Overtime.Type;
        fTTL = Overtime.TTL;
        fLifeTime = Overtime.LifeTime;
        return true;
    }
  
	
    
	//添加新协议（同线程）
    int AddNewProtocol(GNET.IO.Protocol protocol)
    {
        // Every protocol, keep-alives included, gets a receive time in epoch milliseconds.
        protocol.Syncinfo.RecvTime = ECTimeManager.GetMillisecondsFromEpoch();
		
        int size=0;
        lock (m_csSession)
        {
            // Keep-alive: if this side started one, its reply gives the round trip, e.g. a span of
            // 1.25 s gives 1*1000+250 = 1250 ms; otherwise the server started it and a reply is
            // sent. Keep-alives are never queued.
            if (protocol.getProtocolType() == 20002)   //处理心跳检测包
            {
                if(mPingCalc)
                {
                    TimeSpan span = DateTime.Now - mPingSend;
                    mPingTime = span.Seconds * 1000 + span.Milliseconds;
                    mPingCalc = false;
                }
                else
                    SendKeepAlive(true);
            }
            else
                NewPrtcList.AddLast(protocol);	//新协议到尾
			// Counted after the branch, so a keep-alive returns the current length without adding
			// to it.
			size = NewPrtcList.Count;
        }
        return size;//返回队列长度，用于判断空跑逻辑
    }
	
	//获取新消息协议，丢弃非消息聊天协议（外部调用）
	public List<ZMSMessage> GetProtocols()
	{
		// Drains the whole queue; only type 20003 entries are returned as ZMSMessage, and
		// everything else, nulls included, is discarded.
		List<ZMSMessage> newlist = new List<ZMSMessage>();
		lock(m_csSession)
		{
			while(NewPrtcList.Count>0 )
			{
				GNET.IO.Protocol p = NewPrtcList.First.Value;
                if (p != null)
                {
                    if (p.getProtocolType() == 20003)
                    {
                        ZMSMessage m = (ZMSMessage)p;
                        newlist.Add(m);
                    }
               }

                NewPrtcList.RemoveFirst();
            }
		}
		return newlist;
	}
	//清除未勒令的协议
	void ClearOldProtocols()
	{
		lock(m_csSession)
		{
			NewPrtcList.Clear();
		}
	}
	
	//连接线程（阻塞式）
	void ConnectThread ()
    {
        // IsConnected is set by IOCallBack on EVENT_ADDSESSION; the loop below polls it.
        RoomSessionTcp ms = roomsessiontcp;
	    ms.NetMan.Connect(this.IP,this.Port);               //连接聊天服务器

        e_OT    eOtType = e_OT.OT_Invalid;
        float   fTTL = 0f;
        float   fLifeTime = 0f;
        // An already running timeout is kept rather than restarted; otherwise the handshake gets 5
        // seconds.
        if (!ms.GetOvertimeCnt(ref eOtType, ref fTTL, ref fLifeTime))
        {
            ms.DoOvertimeCheck(true, e_OT.OT_Challenge, 5f);		//连接超时检测
        }

        // Polls every 100 ms until connected or told to exit by Connect, Close or the challenge
        // timeout.
        while (!ms.IsConnected && !ms.IsExitConnect)
        {
            Thread.Sleep(100);
        }

        // Recorded whether the wait ended by connecting or by exit.
        ms.ConnectTime = (uint)Environment.TickCount;

        ms.DoOvertimeCheck(false, e_OT.OT_Challenge, 0f);
	}

    //---------------------------------------------------------------------
    // 超时反外挂时间处理
    //---------------------------------------------------------------------
    void OnOvertimeHappen()
    {
        switch (Overtime.Type)
        {
            
            // IsExitConnect releases ConnectThread; IsLinkBroken is set so LinkBroken(false)
            // records code 2 even though no session was up.
            case e_OT.OT_Challenge:        //握手协议连接超时
                IsExitConnect = true;
                IsLinkBroken = true;
                LinkBroken(false);
                break;
            case e_OT.OT_SelectRole:       //选择角色超时
            case e_OT.OT_SelfDefInfo:      //自定义协议超时
            case e_OT.OT_EnterGame:        //进入游戏超时
            case e_OT.OT_LagOffLine:       //掉线超时
            case e_OT.OT_SelfAllData:      //自己的全部信息超时
            case e_OT.OT_GetClientData:    //获取客户端数据超时
                // The other listed timeouts report code 1.
                IsLinkBroken = true;
                LinkBroken(true);
                break;
            case e_OT.OT_Lag:               //掉线次数
                m_iLagTime++;
                break;
            // Unlisted types return without logging or notifying Lua.
            default:
                return;
        }

        Debug.Log("room session tcp:" + string.Format("OnOvertimeHappen: {0} ", Overtime.Type));

        // Lua receives the timeout type as an integer.
        LuaDLL.lua_getglobal(wLua.L.L, "OnConnectOverTimeZMSTcp");
        LuaDLL.lua_pushinteger(wLua.L.L, (int)Overtime.Type);
        wLua.L.Call(1);

    }
    //外部的逻辑帧
	public void Tick(float dt)
    {
        Update();
    }
	
    //主线程不定时地循环调用
    public bool Update()
    {
        bool ret = true;

        // Uses Time.time differences clamped to 0.2 s, so a 1.5 s stall adds only 0.2 s to the
        // timeout and the first Update adds 0.
        float realtimeSinceStartup = Time.time;
        float gameTime = m_fLastRealtimeSinceStartup != 0 ? (realtimeSinceStartup - m_fLastRealtimeSinceStartup) : 0;
        if (gameTime > 0.2f) gameTime = 0.2f;

        bool isConnected = this.IsConnected;
        // Rising edge: OnConnectZMSTcp fires once per connection.
        if (!this.m_bLastIsConnected && isConnected)
        {
            LuaDLL.lua_getglobal(wLua.L.L, "OnConnectZMSTcp");
            wLua.L.Call(0);
        }

        // Picks up drops flagged without a LinkBroken call (normal disconnect) and reports them as
        // code 1.
        if (this.IsLinkBroken)
        {
            this.LinkBroken(true);
        }

        if (this.LinkBrokenEvent != 0)
        {
            int code = this.LinkBrokenEvent;
            this.LinkBrokenEvent = 0;
            if (wLua.L != null)
            {
                LuaDLL.lua_getglobal(wLua.L.L, "OnDisConnectZMSTcp");
                LuaDLL.lua_pushnumber(wLua.L.L, code);
                wLua.L.Call(1);
            }
        }

        if (Overtime.Check)
        {
            // Because of the clamp a 5 s TTL needs at least 25 Update calls; Check is cleared
            // before the handler so it fires once.
            Overtime.LifeTime += gameTime;
            if (Overtime.LifeTime >= Overtime.TTL)
            {
                Overtime.Check = false;
                OnOvertimeHappen();
            }
        }
        this.m_fLastRealtimeSinceStartup = realtimeSinceStartup;
        this.m_bLastIsConnected = isConnected;
        // Reset before reconnecting so a failed attempt is not retried every frame; the stored
        // fields are used as they stand after Close.
        if (this.reconnState == 2)
        {
            this.reconnState = 0;
            this.ConnectToServer(this.IP, this.Port, this.UserName, this.Password);
        }
        return ret;
    }

    //打开连接
    public void ConnectToServer(string addr, int port, string username, string password)
    {
        IP = addr;
        this.Port = port;
        this.UserName = username;
        this.Password = password;
        // Starts the connect thread, then initialises PollIO.
        this.Open();
        GNET.IO.PollIO.Init();
    }
    // 重新连接 
    public void ReConnectToServer(string addr, int port, string username, string password)
    {
        // While connected, only store the target and close; the reconnect runs from Update once a
        // disconnect event moves reconnState to 2.
        if (this.IsConnected)
        {
            IP = addr;
            this.Port = port;
            this.UserName = username;
            this.Password = password;
            this.reconnState = 1;
            this.Close();
        }
        else
        {
            this.ConnectToServer(addr, port, username, password);
        }
    }
    #region 废弃的

    /// <summary>
    /// Returns true on every path without reading the stream.
    /// </summary>
    public bool OnPrtc_Challenge(OctetsStream os)
    {
        try
        {
            return true;

        }
        catch (Exception ex)
        {
            Debug.Log("room session tcp:" + ex.ToString());
        }
        return true;

    }

    /// <summary>
    /// 握手密钥交换
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public bool OnPrtc_KeyExchange(OctetsStream os)
    {
        // Reads the key exchange and logs it; nothing from it is kept.
        KeyExchange rpc = new KeyExchange();
        rpc.unmarshal(os);

        Debug.Log("room session tcp:" + string.Format("On protocol using C#: {0}", NetProtocolType.PROTOCOL_KEYEXCHANGE));

        return true;
    }

    /// <summary>
    /// 依据客户端与服务器的密钥生成通讯密钥
    /// </summary>
    /// <param name="password">客户端与服务器的密钥</param>
    /// <param name="nonce">握手Nonce值</param>
    /// <param name="key">临时密钥</param>
    /// <returns>生成的通讯密钥</returns>
    Octets GenerateKey(Octets password, Octets nonce, Octets key)
    {
        GNET.Common.Security.HMAC_MD5Hash OHash = new GNET.Common.Security.HMAC_MD5Hash();

        //设置服务器配置的客户端的Toke
        OHash.SetParameter(password);

        //更新Nonce值
        OHash.Update(nonce);

        //返回的通讯密钥
        return OHash.Final(key);
    }
	
    public int GetPintTime()
    {
        // Milliseconds of the last measured keep-alive round trip; 0 until one completes.
        return mPingTime;
    }
	#endregion
}
