/*
 * Wraps one RUDPSocket as a session that the manager drives through repeated Tick calls.
 * SendReliable and SendUnReliable only queue data. The next Tick encrypts the queues, pushes them
 * into the socket, fetches what the socket received, decrypts it and hands it to the manager by
 * connection id. One lock guards the outgoing queues and send ciphers, another the receive
 * ciphers, so a cipher swap never splits a batch. Closing is staged: Close marks the session, a
 * later Tick reports it and asks the socket to close, and further Ticks wait for the socket to
 * finish.
 */
using System;
using System.Net;
using System.Net.Sockets;
using GNET.Common;
using GNET.Common.Security;
using System.Collections.Generic;

namespace GNET
{
    class RUDPSession
    {
        enum STATE
        {
            STATE_NULL,
            STATE_OPEN,
            STATE_ABORT,
            STATE_WANT_CALL_CLOSESOCKET,
            STATE_WAIT_SOCKET_CLOSED,
            STATE_CLOSED,
        }
        /// <summary>
        /// Each reason is a distinct multiple of 0x10000, so Tick classifies a socket close code by
        /// masking it with 0xf0000; for example 196608 &amp; 0xf0000 selects CLOSE_ONSEND.
        /// </summary>
        public enum CLOSE_REASON
        {
            CLOSE_ONRECV	    = 65536,	//对方发RST
            CLOSE_ONRESET       = 131072,	//连接的RST标志,这是代码内部定义
            CLOSE_ONSEND	    = 196608,	//发送时候出错
            CLOSE_ACTIVE	    = 262144,	//主动断开
            CLOSE_ONERROR	    = 327680,	//在协议栈内出现问题
            CLOSE_TIMEOUT	    = 393216,	//在协议栈内出现超时没有收到任何包
            CLOSE_EXPIRE	    = 458752,	//邻居设置的idle时间到了
            CLOSE_EXCEPTION	    = 524288,	//发生异常
            CLOSE_DETACH	    = 589824,	//detach传输层，一般移交到缓冲区
        }
        RUDPManager manager;
        /// <summary>
        /// Restarted on open and on every delivery; Tick compares its elapsed value with
        /// _idle_timeout.
        /// </summary>
        WatchDog _timer = new WatchDog();
        int _idle_timeout;
        /// <summary>
        /// Zero means no reason yet; Close and Terminate set it only while it is zero, so the first
        /// reason is the one reported.
        /// </summary>
        int _close_reason;
        int _close_delay_sec;
        int _close_state;

        // output
        object _os_locker = new object();
        /// <summary>
        /// Bytes queued in _os since the last flush, checked against the cap in SendReliable and
        /// reset to zero by Tick.
        /// </summary>
        int _os_bytes;
        List<Octets> _os = new List<Octets>();
        List<Octets> _os_un = new List<Octets>();

        // input
        object _is_locker = new object();

        // securities
        GNET.Common.Security.Security _encrypt;
        /// <summary>
        /// The reliable ciphers run over each message separately, the unreliable ones over each
        /// packed frame.
        /// </summary>
        GNET.Common.Security.Security _encrypt_un;
        GNET.Common.Security.Security _decrypt;
        GNET.Common.Security.Security _decrypt_un;

        // close
        object _close_locker = new object();
        WatchDog _close_timer = new WatchDog();

        // socket
        public RUDPSocket socket;
        public RUDPSession(RUDPManager man)
        {
            manager = man;

        }
        /// <summary>
        /// Copies only the manager and idle timeout, so Clone yields a fresh session with no
        /// socket, queues, ciphers or close state.
        /// </summary>
        public RUDPSession(RUDPSession rhs)
        {
            manager = rhs.manager;
            _idle_timeout = rhs._idle_timeout;

        }
        public RUDPSession Clone()
        {
            return new RUDPSession(this);
        }
        public int GetXID()
        {
            return (socket == null) ? 0 : socket.GetXID();
        }

        // get mtu
        public uint GetMTU()
        {
            // Falls back to 1300, the kcp_option default, so the send size checks still have a
            // limit before a socket is attached.
            return (uint)((socket == null) ? 1300 : socket.GetMTU());
        }

        public int GetRoundTripTime()
        {
            return (socket == null) ? 99999 : socket.GetRTT();
        }

        public string Identification()
        {
            return manager.Identification();
        }

        public void SetIdleTimeout(int seconds)
        {
            _idle_timeout = seconds;
        }

        // for compatible api
        public void SetISecurity(Security s)
        {
            // Same lock Tick holds while decrypting, so a received batch is never split between
            // two ciphers.
            lock (_is_locker)
            {
                _decrypt = s;
            }
        }

        // for compatible api
        public void SetOSecurity(Security s)
        {
            lock (_os_locker)
            {
                _encrypt = s;
            }
        }

        // for compatible api
        public void SetUnReliableISecurity(Security s)
        {
            lock (_is_locker)
            {
                _decrypt_un = s;
            }
        }

        // for compatible api
        public void SetUnReliableOSecurity(Security s)
        {
            lock (_os_locker)
            {
                _encrypt_un = s;
            }
        }

        // 收到可靠数据
        public void OnRecv(List<Octets> list)
        {
            _timer.Reset();
            manager.OnRecvReliable(GetXID(), list);
        }

        public void OnRecvUnReliable(List<Octets> list)
        {
            _timer.Reset();
            manager.OnRecvUnReliable(GetXID(), list);
        }

        // 打开
        public void OnOpen(IPEndPoint local, IPEndPoint peer, Octets token, Octets token_data)
        {
            _close_state = (int)STATE.STATE_OPEN;
            _timer.Reset();
            manager.AddSession(GetXID(), this, token, token_data);
            manager.OnSetTransport(GetXID(), local, peer);
        }

        // 连接尚未映射，在resolve前被reject掉
        public void OnAbort(IPEndPoint sa, Octets token, Octets token_data)
        {
            // ABORT makes IsClosed true at once, and the session goes to AbortSession instead of
            // AddSession.
            _close_state = (int)STATE.STATE_ABORT;
            manager.AbortSession(sa, this, token, token_data);
        }

        public void OnClose()
        {
            manager.DelSession(GetXID(), _close_reason);
        }

        /// <summary>
        /// Order matters: queued output is flushed before socket.Tick so it leaves in this step,
        /// then received data is fetched, delivered (unreliable before reliable) and any close code
        /// is acted on. The close stage runs even without a socket, so such a session still reaches
        /// CLOSED.
        /// </summary>
        public void Tick(int time_ms)
        {
            if (socket != null)
            {
                lock (_os_locker)
                {
                    if (_os.Count > 0)
                    {
                        // Each message is ciphered before PushMsg appends its command byte, so
                        // that byte travels unencrypted.
                        EncryptOnSend(_os);
                        for (int i = 0; i < _os.Count; i++)
                        {
                            socket.PushMsg(_os[i]);
                        }
                        _os.Clear();
                        _os_bytes = 0;
                    }

                    if (_os_un.Count != 0)
                    {
                        List<Octets> temp = new List<Octets>();
                        EncryptUnReliableOnSend(_os_un, temp);

                        for (int i = 0; i < temp.Count; ++i)
                        {
                            socket.PushUnReliableMsg(temp[i]);
                        }

                        _os_un.Clear();
                    }
                }

                socket.Tick((uint)time_ms);

                List<Octets> tempIS = new List<Octets>();
                List<Octets> tempISUN = new List<Octets>();
                List<Octets> finalISUN = new List<Octets>();
                int closeMsg = 0;
                // FetchMsg swaps lists, so this fresh list becomes the socket's next receive
                // queue; closeMsg carries any close code recorded since the last call.
                socket.FetchMsg(ref tempIS, out closeMsg);
                socket.FetchUnReliableMsg(ref tempISUN);

                if (tempIS.Count != 0 || tempISUN.Count != 0)
                {
                    lock (_is_locker)
                    {
                        DecryptOnRecv(tempIS);
                        DecryptUnReliableOnRecv(tempISUN, finalISUN);
                    }
                }

                if (finalISUN.Count != 0)
                {
                    OnRecvUnReliable(finalISUN);
                }

                // Example: closeMsg 65536 selects CLOSE_ONRECV, which delivers the remaining data
                // and starts a staged Close; CLOSE_ONRESET and CLOSE_ONSEND end the session at
                // once without delivering tempIS; CLOSE_ACTIVE is the code CloseSocket records for
                // a close begun here. Codes matching no case change nothing.
                switch (closeMsg & 0xf0000)
                {
                    case 0:
                        {
                            if (tempIS.Count != 0) OnRecv(tempIS);
                            break;
                        }
                    case (int)CLOSE_REASON.CLOSE_ONRECV:
                        {
                            if (tempIS.Count != 0) OnRecv(tempIS);
                            Close((CLOSE_REASON)closeMsg);
                            break;
                        }
                    case (int)CLOSE_REASON.CLOSE_ONRESET:
                    case (int)CLOSE_REASON.CLOSE_ONSEND:
                        {
                            Terminate(closeMsg);
                            break;
                        }
                    case (int)CLOSE_REASON.CLOSE_ACTIVE:
                        {
                            break;
                        }
                }

                // Zero disables the idle check; the reset stops Close being requested again on
                // every Tick.
                if (_idle_timeout != 0 && _timer.Elapse() > _idle_timeout)
                {
                    _timer.Reset();
                    Close(CLOSE_REASON.CLOSE_EXPIRE);
                }
            }

            lock (_close_locker)
            {
                // After the delay the manager hears of the close first, then the socket starts its
                // FIN exchange; the state change makes this run once.
                if (_close_state == (int)STATE.STATE_WANT_CALL_CLOSESOCKET
                    && _close_timer.Elapse() >= _close_delay_sec)
                {
                    OnClose();
                    if (socket != null)
                    {
                        socket.CloseSocket();
                    }
                    _close_state = (int)STATE.STATE_WAIT_SOCKET_CLOSED;
                }

                if (_close_state == (int)STATE.STATE_WAIT_SOCKET_CLOSED)
                {
                    if (socket == null || (socket != null && socket.IsClosed()))
                    {
                        _close_state = (int)STATE.STATE_CLOSED;
                    }
                }
            }
        }

        public bool IsClosed()
        {
            return _close_state == (int)STATE.STATE_CLOSED
                   || _close_state == (int)STATE.STATE_ABORT;
        }

        public void Input(BufferIterator buf, int size)
        {
            if (socket == null) return;
            // Reliable input is still accepted while waiting for the socket to close, because its
            // FIN and FINACK travel on the reliable channel; unreliable input stops at that stage.
            if (_close_state == (int)STATE.STATE_OPEN
                    || _close_state == (int)STATE.STATE_WANT_CALL_CLOSESOCKET || _close_state == (int)STATE.STATE_WAIT_SOCKET_CLOSED)
            {
                socket.Input(buf, (uint)size);
            }
        }

        public void InputUnReliable(BufferIterator buf, int size)
        {
            if (socket == null) return;
            if (_close_state == (int)STATE.STATE_OPEN
                || _close_state == (int)STATE.STATE_WANT_CALL_CLOSESOCKET)
            {
                socket.InputUnReliable(buf, (uint)size);
            }
        }

        /// <summary>
        /// Ends without the FIN exchange. OnClose runs only in OPEN and WANT_CALL_CLOSESOCKET,
        /// since Tick has already called it by WAIT_SOCKET_CLOSED. The session always ends CLOSED.
        /// </summary>
        public void Terminate(int status)
        {
            lock (_close_locker)
            {
                if (_close_reason == 0) _close_reason = status;

                switch (_close_state)
                {
                    case (int)STATE.STATE_OPEN:
                    case (int)STATE.STATE_WANT_CALL_CLOSESOCKET:
                        {
                            OnClose();
                            socket.Terminate();
                            break;
                        }
                    case (int)STATE.STATE_WAIT_SOCKET_CLOSED:
                        socket.Terminate();
                        break;
                    case (int)STATE.STATE_ABORT:
                        break;
                    case (int)STATE.STATE_CLOSED:
                        break;
                    default:
                        break;
                }
                _close_state = (int)STATE.STATE_CLOSED;
            }
        }

        // explicit close
        // status: close的原因
        // don't call OnClose
        public void Close(CLOSE_REASON status = CLOSE_REASON.CLOSE_ACTIVE, int delay_sec = 0)
        {
            // Only the first request counts; once any reason is recorded, including by Terminate,
            // this does nothing. Example: Close(CLOSE_ACTIVE, 5) leaves the session running until
            // _close_timer shows at least 5 elapsed.
            lock (_close_locker)
            {
                if (_close_reason == 0)
                {
                    _close_reason = (int)status;
                    _close_state = (int)STATE.STATE_WANT_CALL_CLOSESOCKET;
                    _close_delay_sec = delay_sec;
                    _close_timer.Reset();
                }
            }
        }

        public bool SendReliable(Octets data)
        {
            // Limit is 255 times the MTU; with the 1300 fallback that is 331500 bytes.
            if (data.size() > (255 * GetMTU()))
            {
                UnityEngine.Debug.LogWarning(string.Format("FATAL:sid {0} reliable data too big {1}", GetXID(), data.size()));
                return false;
            }
            lock (_os_locker)
            {
                if (_os_bytes + data.size() > 104857600)
                {
                    UnityEngine.Debug.LogWarning(string.Format("FATAL:sid {0} sendbuffer full\n", GetXID()));
                    return false;
                }
                // The object itself is queued: Tick later ciphers it and PushMsg appends a byte to
                // it, so its contents change after this returns.
                _os.Add(data);
                _os_bytes += data.size();
            }
            return true;
        }

        public bool SendUnReliable(Octets data)
        {
            // The 2 bytes are the length prefix EncryptUnReliableOnSend writes per message, so
            // every accepted message fits a frame; with MTU 1300 the largest payload is 1298
            // bytes.
            if ((data.size() + 2) > GetMTU())
            {
                UnityEngine.Debug.LogWarning(string.Format("FATAL:sid {0} unreliable data too big {1}\n", GetXID(), data.size()));
                return false;
            }

            lock (_os_locker)
            {
                _os_un.Add(data);
            }

            return true;
        }

        // private function
        void EncryptOnSend(List<Octets> list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (_encrypt != null)
                {
                    _encrypt.Update(list[i]);
                }
            }
        }

        void DecryptOnRecv(List<Octets> list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (_decrypt != null)
                {
                    _decrypt.Update(list[i]);
                }
            }
        }

        /// <summary>
        /// Packs messages into frames of at most MTU bytes, each as a 2-byte length from
        /// ByteOrder.byteorder_16 followed by its bytes; each finished frame is encrypted whole.
        /// Example, MTU 1300, two 700-byte messages: the first makes a 702-byte frame, adding the
        /// second would give 1404, so that frame is emitted and the second starts a new one,
        /// emitted after the loop.
        /// </summary>
        void EncryptUnReliableOnSend(List<Octets> list, List<Octets> output)
        {
            Octets temp = new Octets();

            for (int i = 0; i < list.Count; ++i)
            {
                Octets msg = list[i];

                if ((temp.size() + 2 + msg.size()) > GetMTU())
                {
                    if (_encrypt_un != null)
                    {
                        _encrypt_un.Update(temp);
                    }

                    output.Add(temp);
                    temp = new Octets();
                }

                ushort size = (ushort)msg.size();
                temp.reserve(2 + size);
                temp.insert(temp.size(), BitConverter.GetBytes(ByteOrder.byteorder_16(size)), 0, 2);
                temp.insert(temp.size(), msg.buffer(), 0, msg.size());
            }

            if (temp.size() != 0)
            {
                if (_encrypt_un != null)
                {
                    _encrypt_un.Update(temp);
                }

                output.Add(temp);
            }
        }

        /// <summary>
        /// Reverses the packing: each datagram is decrypted whole, then split at its length
        /// prefixes. A record whose length runs past the end stops parsing, dropping it and all
        /// after it; a single leftover byte fails the loop test and is ignored.
        /// </summary>
        void DecryptUnReliableOnRecv(List<Octets> list, List<Octets> output)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                Octets temp = list[i];
                if (_decrypt_un != null)
                {
                    _decrypt_un.Update(temp);
                }

                int pos = 0;
                while (pos + 2 <= temp.size())
                {
                    ushort size = BitConverter.ToUInt16(temp.buffer(), pos);
                    size = ByteOrder.byteorder_16(size);
                    pos += 2;

                    if (pos + size > temp.size())
                    {
                        break;
                    }

                    output.Add(new Octets(temp.buffer(), pos, size));
                    pos += size;
                }
            }
        }
    }
}
