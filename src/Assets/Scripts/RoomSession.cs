/*
 * Keeps one shared connection to a room server through a RoomServerClient and passes its lifecycle
 * on to Lua. Session callbacks (OnAddSession, OnDelSession, OnAbortSession) only record volatile
 * flags. Update, run from Tick after NetMan.Tick, turns those flags into an OnDisConnectRoom Lua
 * call and carries out a pending reconnect. Incoming packets are appended by
 * AddReliable/AddUnReliable and drained by GetProtocols, both under the static m_csSession lock. A
 * reconnect runs in order: ReConnectToServer sets reconnState to 1 and calls Close, OnDelSession
 * moves it to 2, then the next Update calls ConnectToServer with the stored address and
 * credentials.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using UnityEngine;
using GNET;
using GNET.Common;
using LuaInterface;

public class RoomSession
{
    /// <summary>
    /// Static lock object guarding NewPrtcList; every enqueue, drain and clear of the queue takes
    /// it.
    /// </summary>
    private static System.Object m_csSession = new System.Object();//同步通信包队列
    private static RoomSession roomsession = null;
    public string userdata;
    public string address;
    public int port;
    public string IP { get; set; }
    public int Port { get; set; }
    private RoomServerClient NetMan;

    public static bool siRoomSecurity = true;
    public static bool soRoomSecurity = false;
    public int LinkID;
    /// <summary>
    /// 0 means no reconnect pending, 1 means ReConnectToServer closed the link on purpose, 2 means
    /// the next Update should call ConnectToServer.
    /// </summary>
    private int reconnState;							//重连状态
	public volatile bool IsConnected;  //是否已经连接通讯服务器
	/// <summary>
	/// 0 means nothing to report; LinkBroken stores 1 for a dropped session and 2 for a failed
	/// connect, and Update resets it to 0 after notifying Lua.
	/// </summary>
	private volatile int  LinkBrokenEvent;		//连接被断开事件（1是主动，2是异常）
    private volatile int status;
	public string UserName;
	public string Password;
	public string RegionName;
	public string ServerName;
	public LinkedList<Octets> NewPrtcList = new LinkedList<Octets>();  //新收到的协议队列
	private Thread m_connectThread = null;			//连接线程

    //单例
    public static RoomSession Instance()
    {
        if (roomsession == null)
        {
            roomsession = new RoomSession();
            roomsession.init();
        }
        return roomsession;
    }

    void init()
    {
        NetMan = new RoomServerClient(this);
    }
	
	//连接建立成功
    public void OnAddSession(int sid)
    {
        LinkID = sid;
        IsConnected = true;
        // With the default flags only input security keyed by UserName is installed, so UserName
        // must be set before the session opens.
        if (siRoomSecurity)
        {
            NetMan.SetISecurity(sid, "DECOMPRESSARCFOURSECURITY", new Octets(UserName));
        }
        if (soRoomSecurity)
        {
            NetMan.SetOSecurity(sid, "COMPRESSARCFOURSECURITY", new Octets(UserName));
        }

        Debug.Log("OnAddSession Room");
    }
	
	
	//连接被断开
	public void OnDelSession(int sid, int status)
    {
        // Only a session still marked connected raises a broken-link event, so one closed by Close
        // (which clears IsConnected first) does not notify Lua.
        if (this.IsConnected)
        {
            this.IsConnected = false;
			LinkBroken(true);				//处理连接断开事件，触发重连
		}
        // Promotes a deliberate close (state 1) to a pending reconnect (state 2) for Update to act
        // on.
        if (this.reconnState > 0)
        {
            this.reconnState = 2;
        }
        this.status = status;
        Debug.Log("OnDelSession Room" + status.ToString());
    }
	
	//连接不成功
    public void OnAbortSession(int sid)
    {
        if (this.IsConnected)
        {
            this.IsConnected = false;
        }
		// Unlike OnDelSession this always raises the event, with code 2, even if the session never
		// connected.
		LinkBroken(false);
        Debug.Log("OnAbortSession Room");
    }

    //通知主线程，连接被断开
    void LinkBroken(bool bDisconnect)
    {
        this.LinkBrokenEvent = bDisconnect ? 1 : 2;
    }
// 重新连接 
     public void ReConnectToServer(string addr, int port, string username, string password)
    {
        // While connected, only store the target and close; the connect itself happens later from
        // Update once OnDelSession moves reconnState to 2.
        if (IsConnected)
        {
            IP = addr;
            Port = port;
            UserName = username;
            Password = password;
            reconnState = 1;
            Close();
        }
        else
        {
            ConnectToServer(addr, port, username, password);
        }
    }

     public void ConnectToServer(string addr, int port, string username, string password)
     {
         IP = addr;
         Port = port;
         UserName = username;
         Password = password;
         try
         {
             RDgramClientIO io = NetMan.InitClient(
               IOMan.Instance,
               new Octets(username),
               new Octets(System.Text.Encoding.UTF8.GetBytes(addr)),
               IP,
               (ushort)port
                );

             if (io != null)
             {
                 io.SetLog(1);
             }
             else
             {
                UnityEngine.Debug.LogWarning("failed to InitClient");
             }
         }
         catch (System.Exception)
         {
             if (wLua.L != null)
             {
                 LuaDLL.lua_getglobal(wLua.L.L, "OnDisConnectRoom");
                 LuaDLL.lua_pushnumber(wLua.L.L, 3);
                 LuaDLL.lua_pushnumber(wLua.L.L, status);
                 wLua.L.Call(2);
             }
         }
     }

	
	//连接服务器
	public bool Connect()
	{
		// A previous connect thread is joined and its client disconnected before a new one starts,
		// so at most one connect attempt runs.
		if( m_connectThread != null)
		{
			m_connectThread.Join();
			m_connectThread = null;
			NetMan.Disconnect();
		}
			
		m_connectThread = new Thread(ConnectThread);	
		m_connectThread.IsBackground = true;
		m_connectThread.Priority = System.Threading.ThreadPriority.Lowest;
        m_connectThread.Start();
		return true;
	}
	
	//连接线程（阻塞式）
	void ConnectThread ()
    {
        RoomSession rs = roomsession;
            // Connects with the userdata field and the IP and Port properties, so those must be
            // set before Open or Connect.
            RDgramClientIO io = NetMan.InitClient(
                IOMan.Instance,
                new Octets("11111111"), 
                new Octets(System.Text.Encoding.UTF8.GetBytes(userdata)), 
                IP, 
                (ushort)Port
            );
            if (io != null)
            {
                 UnityEngine.Debug.LogWarning("InitClient OK"); 
				 io.SetLog(1);
            }
            else
            {
                UnityEngine.Debug.LogWarning("failed to InitClient");
            }		
	}

    public void Open()
    {
        Connect();
    }

    //关闭与游戏服务器的联系
    public void Close()
    {
        // Waits for any running connect thread to finish before tearing the link down.
        if (m_connectThread != null)
        {
            m_connectThread.Join();
            m_connectThread = null;
        }

        // IsConnected is cleared before Disconnect, so an OnDelSession that follows does not raise
        // a broken-link event.
        if (IsConnected)
        {
            IsConnected = false;
             NetMan.Disconnect();
        }
         

        ClearOldProtocols();//清除以往的消息协议

        LinkID = 0;
    }

    //清除未勒令的协议
    void ClearOldProtocols()
    {
        lock (m_csSession)
        {
            NewPrtcList.Clear();
        }
    }
    public bool SendReliable(Octets msg)
    {
        // Returns true in every case, including when not connected, so the result does not report
        // delivery.
        if (!this.IsConnected)
        {
            return true;
        }

            NetMan.SendReliable(msg);
        return true;
    }

    public bool SendUnReliable(Octets msg)
    {
        if (!this.IsConnected)
        {
            return true;
        }
            NetMan.SendReliable(msg);
        return true;
    }
    /// <summary>
    /// Routes Lua sends by channel: 0 is reliable, 1 unreliable, and any other value returns false
    /// without sending.
    /// </summary>
    public bool SendLuaProtocol(int t, Octets msg)
    {
        if (t == 0)
        {
            return SendReliable(msg);
        }
        else if (t == 1)
        {
            return SendUnReliable(msg);
        }
        else
            return false;
    }
    public void AddReliable(Octets msg)
    {
        lock (m_csSession)
        {
            NewPrtcList.AddLast(msg);	//新协议到尾
        }
    }

    public void AddUnReliable(Octets msg)
    {
        lock (m_csSession)
        {
            NewPrtcList.AddLast(msg);	//新协议到尾
        }
    }
	public void TickNet()
    {
        NetMan.Tick();
    }

	//外部的逻辑帧
	public void Tick(float dt)
    {
        TickNet();
        Update();
    }
	

	//主线程不定时地循环调用
	public void Update()
    {
        // Reads and clears the event once, so each broken link produces a single OnDisConnectRoom
        // call with the code and last status.
        if (this.LinkBrokenEvent != 0)
        {
            int code = this.LinkBrokenEvent;
            this.LinkBrokenEvent = 0;
            if (wLua.L != null)
            {
                LuaDLL.lua_getglobal(wLua.L.L, "OnDisConnectRoom");
                LuaDLL.lua_pushnumber(wLua.L.L, code);
                LuaDLL.lua_pushnumber(wLua.L.L, status);
                wLua.L.Call(2);
            }
        }

        // Reset to 0 before reconnecting so a failed attempt does not repeat every frame.
        if (this.reconnState == 2)
        {
            this.reconnState = 0;
            this.ConnectToServer(this.IP, this.Port, this.UserName, this.Password);
        }
    }

	//获取收到的协议	（外部调用）
	public List<Octets> GetProtocols()
	{
		// Moves every queued packet into a new list in arrival order and leaves the queue empty;
		// returns an empty list when nothing arrived.
		List<Octets> newlist = new List<Octets>();
		lock(m_csSession)
		{
			while(NewPrtcList.Count>0)
			{
				Octets p = NewPrtcList.First.Value;
				newlist.Add(p);
				NewPrtcList.RemoveFirst();
			}
		}
		return newlist;
	}
    public int GetPintTime()
    {
        return NetMan.GetRoundTripTime(LinkID);
    }

}
