/*
 * Measures round-trip time to a server. PingClient is one shared NetClient that opens a connection
 * and records Environment.TickCount under the session ID when the session is added. On a received
 * Challenge it computes the elapsed milliseconds and clamps the value to 5..9999. It then passes a
 * ServerStatus to the attached callback with code 4 and closes the session. A callback must be
 * attached before a Challenge arrives, because m_callback is called directly. Attr and
 * ServerStatus are the containers for the result.
 */
using GNET.IO;
using GNET.Common;
using System;
using System.Collections.Generic;

using Debug = UnityEngine.Debug;

using System.Net.Sockets;

namespace GNET
{
    internal struct Attr
    {
        private struct Mix
        {
            public byte load;
            public byte lambda;
            public byte anything;
            public byte doubleExp;
            public byte doubleMoney;
            public byte doubleObject;
            public byte doubleSP;
            public byte freeZone;
            public Mix(byte n)
            {
                // Sets all eight bytes to the same value n.
                load = lambda = anything = doubleExp = doubleMoney = doubleObject = doubleSP = freeZone = n;
            }
        }
        public uint _attr;
        private Mix _value;
    }
    internal class ServerStatus
    {
        public uint ping;
        public Attr attr;
        public ServerStatus()
        {
            // Attr is a struct, so this yields its default, all-zero value.
            attr = new Attr();
        }
    }
    internal class PingClient : NetClient
    {
        public PingClient()
        {
        }
        protected internal override void OnAddSession(Session session)
        {
            Console.WriteLine("PingClient::OnAddSession");
            this.session = session;
            lock (locker)
            {
                // Start times are keyed by session ID, so pings on different sessions keep
                // separate entries; the lock pairs with the read in OnRecvProtocol.
                pingmap[session.ID] = Environment.TickCount;
            }
        }
        protected internal override void OnDelSession(Session session)
        {
            if (this.session != null)
            {
                Console.WriteLine("PingClient::OnDelSession " + this.session.getPeerAddress().ToString());
            }
            this.session = null;
        }

        protected internal override void OnAbortSession(Session session)
        {
            if (this.session != null)
            {
                Console.WriteLine("PingClient::OnAbortSession " + this.session.getPeerAddress().ToString());
            }
            this.session = null;
        }
        public override string Identification()
        {
            // Reports the same identification string as GameClient.
            return "GameClient";
        }
        public Session GetSession()
        {
            return session;
        }

        /// <summary>
        /// Single shared instance; ConnectTo and Ping both use it, so HostName and Port hold
        /// whatever the last call set.
        /// </summary>
        private static readonly PingClient instance = new PingClient();
        public static PingClient GetInstance()
        {
            return instance;
        }
        public static Session ConnectTo(string hostname, int port)
        {
            GetInstance().HostName = hostname;
            GetInstance().Port = port;
            // Unlike GameClient.Connect, this returns the session that Protocol.Client gives back.
            return Protocol.Client(GetInstance());
        }
        public override void OnRecvProtocol(Session session, Protocol protocol)
        {
            Console.WriteLine("PingClient:OnRecvProtocol. procotol type:" + protocol.getProtocolType());
            if (protocol.getProtocolType() == Challenge.PROTOCOL_TYPE)
            {
                Challenge p = protocol as Challenge;
                if (p != null)
                {
                    ServerStatus ss = new ServerStatus();
                    lock (locker)
                    {
                        // Elapsed milliseconds since OnAddSession stored the start tick for this
                        // session ID.
                        ss.ping = (uint)(Environment.TickCount - pingmap[session.ID]);
                    }
                    // Clamps to 5..9999: a 3 ms reading becomes 5, and a 12000 ms reading becomes
                    // 9999.
                    if (ss.ping <= 5) ss.ping = 5;
                    ss.ping = (uint)((ss.ping <= 9999) ? (int)ss.ping : 9999);
                    // The ServerStatus goes as data and 4 as the code argument of the callback.
                    m_callback(ss, session, 4);
                    // One Challenge gives one measurement, after which the connection is closed.
                    Close(session);
                }
            }
        }
        public Session Ping(string host, int port)
        {
            return ConnectTo(host, port);
        }
        private Dictionary<int, int> pingmap = new Dictionary<int, int>();
        private object locker = new object();
    }
}
