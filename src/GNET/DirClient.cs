/*
 * Singleton client that fetches one DirInfo from a directory server. ConnectTo, or RequestInfo
 * after PollIO.Init, sets Requesting and opens a client session. OnRecvProtocol takes protocol
 * type 7101, closes the session, stores the DirInfo and clears Requesting. Session loss also
 * clears Requesting, so callers poll HasGotInfo. The getters zlib-uncompress the stored fields and
 * decode them as UTF-8.
 */
using UnityEngine;
using System.Text;
using GNET.Common;
using GNET.Common.Security;
using GNET.IO;

namespace GNET
{
	class DirClient : NetClient //Singleton
	{
		public DirClient()
		{ 
		}

		private static readonly DirClient instance = new DirClient();
		
		public static DirClient GetInstance()
		{
			return instance;
		}
		
		//DirClient kept only one gamedata session.
		protected internal override void OnAddSession(Session session)
		{
			this.session = session;
		}
		protected internal override void OnDelSession(Session session)
		{
			this.session = null;
			m_requesting = false;
		}
		protected internal override void OnAbortSession(Session session)
		{
			this.session = null;
			m_requesting = false;
		}

		public override string Identification()
		{
			return "DirClient";
		}
		
		/// <summary>
		/// Session callbacks write these while other code polls Requesting, HasGotInfo and the
		/// getters.
		/// </summary>
		volatile bool m_requesting = false;
		volatile DirInfo m_dirInfo = null;
		
		public Session GetSession()
		{
			return session;			
		}

		public static Session ConnectTo(string hostname, int port)
		{
			GetInstance().HostName = hostname;
			GetInstance().Port = port;
			UnityEngine.Debug.Log("Connenting to dir server: " + hostname + ": " + port);
			GetInstance().m_requesting = true;
			return Protocol.Client(GetInstance());
		}
		
		public override void OnRecvProtocol( Session session, Protocol protocol )
		{
			UnityEngine.Debug.Log ("DirClient:OnRecvProtocol. procotol type:" + protocol.getProtocolType());
			
			if(protocol.getProtocolType() == 7101) 
			{
				DirInfo info = protocol as DirInfo;
				if(info != null) 
				{
					this.Close(session);
					m_dirInfo = info;
					m_requesting = false;
				}
			}
		}
		
		public static Session RequestInfo(string host, int port)
		{
			PollIO.Init();
			return ConnectTo(host, port);
		}

		public static void AbortRequest(Session session)
		{
			GetInstance().Close(session);
		}

		public bool Requesting
		{
			get { return m_requesting; }
		}

		/// <summary>
		/// Setting m_requesting in ConnectTo hides earlier info until a new DirInfo arrives or the
		/// session is lost.
		/// </summary>
		public bool HasGotInfo()
		{
			return !m_requesting && null != m_dirInfo;
		}
		
		public DirInfo Info
		{
			get { return m_dirInfo; }
		}
		
		static string SafeGetUtf8String(byte[] data)
		{
			return (null != data) ? Encoding.UTF8.GetString(data) : null;
		}

		/// <summary>
		/// Get server lists
		/// </summary>
		/// <returns>Unicode server list</returns>
		public string GetServerList()
		{
			// Each getter copies m_dirInfo to a local so the null check and the use see the same
			// object. It returns null before any info has arrived.
			DirInfo info = m_dirInfo;
			return (null != info) ? SafeGetUtf8String(ZlibWrapper.uncompress(info.serverList.array(), (int)info.serverListLength)) : null;
		}

		public string GetVersion()
		{
			DirInfo info = m_dirInfo;
			return (null != info) ? SafeGetUtf8String(ZlibWrapper.uncompress(info.version.array(), (int)info.versionLength)) : null;
		}

		public string GetVersionList()
		{
			DirInfo info = m_dirInfo;
			return (null != info) ? SafeGetUtf8String(ZlibWrapper.uncompress(info.versionList.array(), (int)info.versionListLength)) : null;
		}
	}
}
