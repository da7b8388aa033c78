// Stand-in for the room server: RUDP sessions over KCP on 127.0.0.1, echoes reliable and unreliable messages, closes with FIN/FINACK.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GNET.Common;
using GNET.Common.Security;

namespace GameServer
{
    public class RoomServer : IDisposable
    {
        private const byte CONNECT = 0, ACCEPT = 1, RELIABLE = 2, UNRELIABLE = 3, RESET = 4;
        private const byte PSH = 0, FIN = 1, FINACK = 2;
        private const int LINGER_MS = 1000, CLOSE_TIMEOUT_MS = 30000;

        private enum State { Established, FinWait1, FinWait2, LastAck, Closed }

        private class Peer
        {
            public int Conv;
            public EndPoint EndPoint;
            public ikcp.IKCPCB Kcp;
            public State State;
            public long Since;
            public Security OSec = new Security();
        }

        private readonly Socket socket;
        private readonly Dictionary<EndPoint, Peer> peers = new Dictionary<EndPoint, Peer>();
        private readonly List<string> events = new List<string>();
        private int lastConv;
        private volatile bool running = true;
        public string OutSecurity;
        public int DropReliable;
        public int Dropped;

        public RoomServer(int port)
        {
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(IPAddress.Loopback, port));
            new Thread(Run) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)socket.LocalEndPoint).Port; }
        }

        public string[] Events
        {
            get { lock (peers) return events.ToArray(); }
        }

        public void Close(int conv)
        {
            lock (peers)
            {
                foreach (Peer peer in peers.Values)
                {
                    if (peer.Conv == conv && peer.State == State.Established)
                    {
                        Push(peer, FIN, null);
                        Change(peer, State.FinWait1);
                    }
                }
            }
        }

        public void Dispose()
        {
            running = false;
            socket.Close();
        }

        private void Run()
        {
            byte[] buf = new byte[2048];
            while (running)
            {
                try
                {
                    if (socket.Poll(5000, SelectMode.SelectRead))
                    {
                        EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        int n = socket.ReceiveFrom(buf, ref from);
                        lock (peers)
                            Receive(buf, n, from);
                    }
                    lock (peers)
                        Update();
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            }
        }

        private void SendTo(EndPoint to, byte type, byte[] data, int off, int size)
        {
            byte[] dgram = new byte[size + 1];
            dgram[0] = type;
            Array.Copy(data, off, dgram, 1, size);
            socket.SendTo(dgram, to);
        }

        private int Output(BufferIterator data, int size, ikcp.IKCPCB kcp, object user)
        {
            SendTo(((Peer)user).EndPoint, RELIABLE, data.buffer, data.position, size);
            return size;
        }

        private void Receive(byte[] buf, int n, EndPoint from)
        {
            Peer peer;
            peers.TryGetValue(from, out peer);
            if (n < 1)
                return;
            switch (buf[0])
            {
                case CONNECT:
                    if (peer == null)
                    {
                        Octets token = new Octets(buf, 3, buf[1] << 8 | buf[2]);
                        peer = new Peer { Conv = ++lastConv, EndPoint = from };
                        peer.Kcp = ikcp.ikcp_create((uint)peer.Conv, peer);
                        peer.Kcp.output = Output;
                        ikcp.ikcp_nodelay(peer.Kcp, 1, 10, 2, 1);
                        ikcp.ikcp_wndsize(peer.Kcp, 2048, 2048);
                        ikcp.ikcp_setmtu(peer.Kcp, 1300);
                        if (OutSecurity != null)
                        {
                            peer.OSec = Security.Create(OutSecurity);
                            peer.OSec.SetParameter(token);
                        }
                        Change(peer, State.Established);
                        peers[from] = peer;
                        events.Add("open " + peer.Conv + " " + Encoding.UTF8.GetString(token.buffer(), 0, token.size()));
                    }
                    SendTo(from, ACCEPT, BitConverter.GetBytes(peer.Conv), 0, 4);
                    break;
                case RELIABLE:
                    if (peer == null)
                        SendTo(from, RESET, buf, 0, 0);
                    else if (DropReliable > 0)
                    {
                        DropReliable--;
                        Dropped++;
                    }
                    else
                        ikcp.ikcp_input(peer.Kcp, new BufferIterator(buf, 1), n - 1);
                    break;
                case UNRELIABLE:
                    if (peer != null && peer.State == State.Established)
                        SendTo(from, UNRELIABLE, buf, 1, n - 1);
                    break;
            }
        }

        private void Update()
        {
            List<EndPoint> gone = new List<EndPoint>();
            foreach (Peer peer in peers.Values)
            {
                ikcp.ikcp_update(peer.Kcp, (uint)Environment.TickCount);
                for (int size; (size = ikcp.ikcp_peeksize(peer.Kcp)) > 0; )
                {
                    byte[] data = new byte[size];
                    ikcp.ikcp_recv(peer.Kcp, new BufferIterator(data, 0), size);
                    OnCmd(peer, data[size - 1], new Octets(data, 0, size - 1));
                }
                long age = Environment.TickCount64 - peer.Since;
                if (peer.State != State.Established && peer.State != State.Closed && age > CLOSE_TIMEOUT_MS)
                    Change(peer, State.Closed);
                if (peer.State == State.Closed && age > LINGER_MS)
                    gone.Add(peer.EndPoint);
            }
            foreach (EndPoint ep in gone)
                peers.Remove(ep);
        }

        private void OnCmd(Peer peer, byte cmd, Octets data)
        {
            if (cmd == PSH)
            {
                if (peer.State == State.Established)
                    Push(peer, PSH, peer.OSec.Update(data));
                return;
            }
            events.Add("recv " + peer.Conv + (cmd == FIN ? " FIN" : " FINACK"));
            if (cmd == FIN && peer.State == State.Established)
            {
                Push(peer, FINACK, null);
                Push(peer, FIN, null);
                Change(peer, State.LastAck);
            }
            else if (cmd == FIN && (peer.State == State.FinWait1 || peer.State == State.FinWait2))
            {
                Push(peer, FINACK, null);
                Change(peer, State.Closed);
            }
            else if (cmd == FINACK && peer.State == State.FinWait1)
                Change(peer, State.FinWait2);
            else if (cmd == FINACK && peer.State == State.LastAck)
                Change(peer, State.Closed);
        }

        private void Push(Peer peer, byte cmd, Octets data)
        {
            if (data == null)
                data = new Octets();
            data.push_back(cmd);
            ikcp.ikcp_send(peer.Kcp, new BufferIterator(data.buffer(), 0), data.size());
        }

        private void Change(Peer peer, State state)
        {
            peer.State = state;
            peer.Since = Environment.TickCount64;
            if (state == State.Closed)
                events.Add("closed " + peer.Conv);
        }
    }
}
