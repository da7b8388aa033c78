/*
 * Runs the client side of a datagram connection for an RUDPSession. The constructor resolves the
 * peer, builds the CONNECT datagram once, opens a non-blocking connected UDP socket and sends the
 * first CONNECT. Each Poll call drains the pending datagrams and dispatches them by their first
 * byte. It then ticks the session or, while no ACCEPT has arrived, resends CONNECT or gives up on
 * timeout. Once the session reports closed, Poll closes the socket and returns false.
 */
using System;
using System.Net;
using System.Net.Sockets;
using GNET.Common;

namespace GNET
{
    // datagram: one type byte, then
    // CONNECT: u16 token size, token, token data; ACCEPT: u32 conv; RELIABLE: kcp segments; UNRELIABLE: messages; RESET: nothing
    class RDgramClientIO
    {
        /// <summary>
        /// The implicit values 0 to 4 are the first byte of every datagram, so the member order is
        /// part of the wire format.
        /// </summary>
        enum TYPE : byte
        {
            CONNECT,
            ACCEPT,
            RELIABLE,
            UNRELIABLE,
            RESET,
        }
        const int CONNECT_RETRY_MS = 200;
        const int CONNECT_TIMEOUT_MS = 5000;

        Socket _sc;
        IPEndPoint _peer;
        RUDPSession _session;
        Octets _token;
        Octets _token_data;
        byte[] _connect;
        byte[] _buf = new byte[2048];
        int _start;
        int _last_connect;
        int _dolog;

        public RDgramClientIO(RUDPSession session, Octets token, Octets token_data, string ip, ushort port)
        {
            IPAddress addr;
            if (!IPAddress.TryParse(ip, out addr))
            {
                // A host name resolves to its first IPv4 address, and one with none throws
                // IndexOutOfRangeException.
                addr = Dns.GetHostAddresses(ip, AddressFamily.InterNetwork)[0];
            }
            _peer = new IPEndPoint(addr, port);
            _session = session;
            _token = token;
            _token_data = token_data;
            _connect = new byte[3 + token.size() + token_data.size()];
            _connect[0] = (byte)TYPE.CONNECT;
            // The token length goes big-endian into two bytes, so 300 becomes 0x01 0x2C; only the
            // low 16 bits are kept.
            _connect[1] = (byte)(token.size() >> 8);
            _connect[2] = (byte)token.size();
            Array.Copy(token.buffer(), 0, _connect, 3, token.size());
            Array.Copy(token_data.buffer(), 0, _connect, 3 + token.size(), token_data.size());
            _sc = new Socket(addr.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            _sc.Blocking = false;
            // Connecting a UDP socket only fixes the default remote end, so Send needs no address
            // and Receive takes datagrams from that peer alone.
            _sc.Connect(_peer);
            _start = Environment.TickCount;
            SendConnect(_start);
        }

        public void SetLog(int level)
        {
            _dolog = level;
            if (_session.socket != null)
            {
                _session.socket.SetLog(level);
            }
        }

        void SendConnect(int now)
        {
            _last_connect = now;
            _sc.Send(_connect, 0, _connect.Length, SocketFlags.None, out _);
        }

        void OnAccept(int xid)
        {
            RUDPSocket socket = new RUDPSocket(_sc, _peer, xid, new kcp_option(), true);
            // Each reliable and unreliable payload the new socket sends starts with its type byte,
            // which is what the switch in Poll dispatches on.
            socket.SetHeader(new BufferIterator(new byte[] { (byte)TYPE.RELIABLE }, 0), 1);
            socket.SetUnReliableHeader(new BufferIterator(new byte[] { (byte)TYPE.UNRELIABLE }, 0), 1);
            socket.SetLog(_dolog);
            _session.socket = socket;
            if (_dolog > 0) UnityEngine.Debug.Log(string.Format("{0}:rdgram:open:{1}", xid, _peer));
            _session.OnOpen((IPEndPoint)_sc.LocalEndPoint, _peer, _token, _token_data);
        }

        void OnReset()
        {
            if (_session.socket != null)
            {
                // After ACCEPT, a reset goes to the reliable socket as CLOSE_ONRESET. Before
                // ACCEPT, the session is aborted unless it is already closed.
                _session.socket.InputRstMsg((int)RUDPSession.CLOSE_REASON.CLOSE_ONRESET);
            }
            else if (!_session.IsClosed())
            {
                if (_dolog > 0) UnityEngine.Debug.LogWarning(string.Format("rdgram:abort:{0}", _peer));
                _session.OnAbort(_peer, _token, _token_data);
            }
        }

        // returns false once the session is closed and the socket released
        public bool Poll()
        {
            int now = Environment.TickCount;
            while (!_session.IsClosed())
            {
                SocketError err;
                // The loop stops at WouldBlock, at any other error (which counts as a reset) or
                // once the session closes.
                int n = _sc.Receive(_buf, 0, _buf.Length, SocketFlags.None, out err);
                if (err == SocketError.WouldBlock)
                {
                    break;
                }
                if (err != SocketError.Success)
                {
                    OnReset();
                    break;
                }
                if (n < 1)
                {
                    continue;
                }
                // Other type bytes, CONNECT among them, are dropped.
                switch ((TYPE)_buf[0])
                {
                    case TYPE.ACCEPT:
                        // A repeated ACCEPT, or one shorter than 5 bytes, is ignored.
                        if (_session.socket == null && n >= 5)
                        {
                            // Conv is little-endian, so the bytes 05 00 00 00 give 5.
                            OnAccept(_buf[1] | _buf[2] << 8 | _buf[3] << 16 | _buf[4] << 24);
                        }
                        break;
                    case TYPE.RELIABLE:
                        _session.Input(new BufferIterator(_buf, 1), n - 1);
                        break;
                    case TYPE.UNRELIABLE:
                        _session.InputUnReliable(new BufferIterator(_buf, 1), n - 1);
                        break;
                    case TYPE.RESET:
                        OnReset();
                        break;
                }
            }

            if (_session.socket != null)
            {
                _session.Tick(now);
            }
            else if (!_session.IsClosed())
            {
                // TickCount differences stay correct across its wraparound under unchecked int
                // arithmetic. Without ACCEPT, CONNECT is resent every 200 ms, and after 5000 ms
                // from construction the session is aborted.
                if (now - _start > CONNECT_TIMEOUT_MS)
                {
                    OnReset();
                }
                else if (now - _last_connect >= CONNECT_RETRY_MS)
                {
                    SendConnect(now);
                }
            }

            if (!_session.IsClosed())
            {
                return true;
            }
            if (_session.socket != null)
            {
                // This tells the runtime not to run the reliable socket's finalizer; the UDP
                // socket it shares is closed next.
                GC.SuppressFinalize(_session.socket);
            }
            _sc.Close();
            return false;
        }
    }
}
