/*
 * Carries one connection over a UDP socket. Reliable messages go through a KCP control block with
 * a trailing command byte: PSH for data, FIN and FINACK for closing. Unreliable datagrams bypass
 * KCP and are sent directly behind their own header. The owner queues with PushMsg or
 * PushUnReliableMsg, calls Tick to run KCP and collect complete messages, and drains them with
 * FetchMsg and FetchUnReliableMsg, while raw datagrams arrive through Input and InputUnReliable.
 * Closing is a TCP-like FIN/FINACK exchange tracked in _state, with a timeout that forces CLOSED.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using GNET.Common;

namespace GNET
{
	/// <summary>
	/// Settings the RUDPSocket constructor applies to a new control block. The constructor calls
	/// SetFast, so a fresh option has nodelay 1, resend 2 and normal_nc 0.
	/// </summary>
	class kcp_option
	{
        public static int sndwnd_default = 2048;
        public static int rcvwnd_default = 2048;

        public int	nodelay;			// 是否启用 nodelay模式，0不启用；1启用。
		public int	interval;			// 协议内部工作的 interval，单位毫秒，比如 10ms或者 20ms
		public int	resend;				// 快速重传模式，默认0关闭，可以设置2（2次ACK跨越将会直接重传）


		/// <summary>
		/// Inverted before reaching KCP: RUDPSocket passes 0 as ikcp_nodelay's last argument when
		/// this is nonzero, and 1 when it is zero.
		/// </summary>
		public int	normal_nc; 			// 是否关闭流控，默认是0代表不关闭，1代表关闭。

        /// <summary>
        /// Applied only when it differs from the control block's own MTU.
        /// </summary>
        public uint mtu;
		public int sndwnd;
	    public int rcvwnd;
			
		public kcp_option ()
		{
			interval	= 10;
			mtu = 1300;
            sndwnd = sndwnd_default;
            rcvwnd = sndwnd_default;
			SetFast ();
		}
		/// <summary>
		/// SetDefault and SetNormal differ only in normal_nc.
		/// </summary>
		public void SetDefault()
		{
			nodelay		= 0;
			resend		= 0;
			normal_nc	= 1;
		}
		public void SetNormal()
		{
			nodelay		= 0;
			resend		= 0;
			normal_nc	= 0;
		}
		public void SetFast()
		{
			nodelay		= 1;
			resend		= 2;
			normal_nc	= 0;
		}
	}
    class RUDPSocket
    {
        /// <summary>
        /// Values 0 to 2 are contiguous, which lets TryRecv reject any other trailing byte with one
        /// range check.
        /// </summary>
        enum CMD : int
        { 
            KCP_CMD_PSH,
            KCP_CMD_FIN,
            KCP_CMD_FINACK,
        }
        /// <summary>
        /// s_stateNames must list names in this order, because GetStateName indexes it by the state
        /// value.
        /// </summary>
        enum STATE : int
        {
            STATE_CLOSED,
            STATE_ESTABLISHED,
            STATE_FIN_WAIT_1,
            STATE_FIN_WAIT_2,
            STATE_CLOSE_WAIT,
            STATE_LAST_ACK,
            STATE_CLOSING,
            STATE_TIME_WAIT,
        }
        static string[] s_stateNames = new string[]
        {
            "CLOSED", "ESTABLISHED", "FIN_WAIT_1", "FIN_WAIT_2", "CLOSE_WAIT", "LAST_ACK", "CLOSING","TIME_WAIT"
        };
        static string[] s_cmdNames = new string[]
        {
            "PSH", "FIN", "FINACK"
        };

        /// <summary>
        /// Size of the scratch buffer built for each outgoing datagram; an unreliable message that
        /// would not fit with its header is refused.
        /// </summary>
        const int RUDP_MAX_PACKET = 2048;			// 包的最大尺寸
        Socket _sc;
        /// <summary>
        /// Used as the KCP conversation id and returned by GetXID.
        /// </summary>
        int _xid;
        int _state;
        /// <summary>
        /// Restarted on every state change; Tick uses it to give up on closing states.
        /// </summary>
        WatchDog _state_timer = new WatchDog();
        ikcp.IKCPCB _kcp;
        IPEndPoint _peer;
        /// <summary>
        /// _is and _is_un collect received messages until FetchMsg and FetchUnReliableMsg swap them
        /// out.
        /// </summary>
        List<Octets> _is = new List<Octets>();
        List<Octets> _is_un = new List<Octets>();
        /// <summary>
        /// Chooses Send on a connected socket, or SendTo addressed to _peer.
        /// </summary>
        bool _connected;
        /// <summary>
        /// Bytes rawoutput prepends to every KCP datagram; _un_header does the same for unreliable
        /// datagrams. Both hold at most 32 bytes.
        /// </summary>
        byte[] _header = new byte[32];
        byte _header_size;
        byte[] _un_header = new byte[32];
        byte _un_header_size;
        /// <summary>
        /// _close_status keeps the first close reason and blocks OnFin once set; _close_msg holds
        /// the latest code until FetchMsg reports it.
        /// </summary>
        int _close_status;
        int _close_msg;
        /// <summary>
        /// Above 0 logs unexpected commands; above 1 also logs state changes and traffic.
        /// </summary>
        int _dolog;

        public RUDPSocket(Socket sc, IPEndPoint peer, int xid, kcp_option opt, bool is_connected)
        {
            _sc = sc;
            _xid = xid;
            _state = (int)STATE.STATE_ESTABLISHED;
            _state_timer.Reset();
            _peer = peer;
            // Passing this as the user object lets the static rawoutput callback find the socket
            // that owns the block.
            _kcp = ikcp.ikcp_create((uint)_xid, this);
            _kcp.output = rawoutput;
            ikcp.ikcp_nodelay(_kcp, opt.nodelay, opt.interval, opt.resend, opt.normal_nc != 0 ? 0 : 1);
            ikcp.ikcp_wndsize(_kcp, opt.sndwnd, opt.rcvwnd);
            if (_kcp.mtu != opt.mtu)
            {
                ikcp.ikcp_setmtu(_kcp, (int)opt.mtu);
            }
            _connected = is_connected;
        }

        ~RUDPSocket()
        {
            ikcp.ikcp_flush(_kcp);
            ikcp.ikcp_release(_kcp);
            _kcp = null;
        }

        public void SetHeader(BufferIterator header, byte header_size)
        {
			// Copies header_size bytes from the iterator's position; more than 32 overruns
			// _header, and Array.Copy throws.
			System.Array.Copy (header.buffer, header.position, _header, 0, header_size);
            _header_size = header_size;
        }

        public void SetUnReliableHeader(BufferIterator header, byte header_size)
        {
			System.Array.Copy (header.buffer, header.position, _un_header, 0, header_size);
            _un_header_size = header_size;
        }

        public void SetLog(int level)
        {
            _dolog = level;
        }

        public static string GetStateName(int t)
        {
            // Throws for values outside the STATE range.
            return s_stateNames[t];
        }

        public static string GetCmdName(int t)
        {
            return s_cmdNames[t];
        }

        public int GetXID()
        {
            return _xid;
        }

        public bool IsClosed()
        {
            return _state == (int)STATE.STATE_CLOSED;
        }

        public int GetMTU()
        {
            return (int)_kcp.mtu;
        }

        public int GetRTT()
        {
            return _kcp.rx_srtt;
        }

        /// <summary>
        /// Appends the PSH byte to the caller's Octets, growing it by one, then hands it to KCP.
        /// CLOSE_WAIT still accepts data because this side may keep sending until it sends its own
        /// FIN. KCP results 0, -1 and -2 become 0, -2 and -3. Any other result becomes -4, and a
        /// wrong state gives -5.
        /// </summary>
        public int PushMsg(Octets data)
        {
            switch (_state)
            {
                case (int)STATE.STATE_ESTABLISHED:
                case (int)STATE.STATE_CLOSE_WAIT:
                    {
                        byte t = (byte)CMD.KCP_CMD_PSH;
                        data.push_back(t);
                        int ret = ikcp.ikcp_send(_kcp, new BufferIterator(data.buffer (), 0), data.size());
                        switch (ret)
                        {
                            case 0:
                                return 0;
                            case -1:
                                return -2;
                            case -2:
                                return -3;
                            default:
                                return -4;
                        }
                    }
                default:
                    return -5;
            }
        }

        /// <summary>
        /// Swaps lists instead of copying, so the caller's list becomes the new receive queue and
        /// should be empty. In CLOSED, ESTABLISHED and CLOSE_WAIT both data and close code are
        /// handed over. In FIN_WAIT_1, FIN_WAIT_2, TIME_WAIT and LAST_ACK only the close code is,
        /// and queued data stays. CLOSING returns -1 and reports nothing.
        /// </summary>
        public int FetchMsg(ref List<Octets> msglist, out int close_msg)
        {
            close_msg = 0;
            switch (_state)
            {
                case (int)STATE.STATE_CLOSED:
					case (int)STATE.STATE_ESTABLISHED:
                case (int)STATE.STATE_CLOSE_WAIT:
                    {
                        List<Octets> temp = msglist;
                        msglist = _is;
                        _is = temp;
                        // Clearing after handing over means each close code is reported once.
                        close_msg = _close_msg;
                        _close_msg = 0;
                        return 0;
                    }
                case (int)STATE.STATE_FIN_WAIT_1:
                case (int)STATE.STATE_FIN_WAIT_2:
                case (int)STATE.STATE_TIME_WAIT:
                case (int)STATE.STATE_LAST_ACK:
                    {
                        close_msg = _close_msg;
                        _close_msg = 0;
                        return 0;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        // 返回值小于 0 的含义
        // * -1: 数据过大
        // * -2: 发送失败
        public int PushUnReliableMsg(Octets data)
        {
            switch (_state)
            {
                case (int)STATE.STATE_ESTABLISHED:
                case (int)STATE.STATE_CLOSE_WAIT:
                    {
                        // Example: with a 4-byte header, data up to 2044 bytes fits.
                        if (_un_header_size + data.size() > RUDP_MAX_PACKET)
                        {
                            return -1;
                        }
                        byte[] temp = new byte[RUDP_MAX_PACKET];
						System.Array.Copy (_un_header, 0, temp, 0, _un_header_size);
						System.Array.Copy (data.buffer (), 0, temp, _un_header_size, data.size ());

                        int output = 0;
                        if (_connected)
                        {
                            try
                            {
								// On a would-block error the datagram is dropped and 0 returned.
								// Any other error records CLOSE_ONRESET, which the session's Tick
								// turns into Terminate, and returns -2.
								output = _sc.Send (temp, data.size () + _un_header_size, SocketFlags.None);
                            }
                            catch (SocketException e)
                            {
                                //Resource temporarily unavailable
                                //System.Net.Sockets.SocketException (10035):
                                if (e.NativeErrorCode.Equals(10035))
                                {
                                    return output;
                                }
                                // connection reset
                                InputRstMsg((int)RUDPSession.CLOSE_REASON.CLOSE_ONRESET);
                                if (_dolog > 1) UnityEngine.Debug.LogWarning(string.Format("{0}:kcp:unreliable:senderror:{1}\n", _xid, e));
                                return -2;
                            }
                        }
                        else
                        {
							output = _sc.SendTo (temp, data.size() + _un_header_size, SocketFlags.None, _peer);
                        }

                        // Success is reported whether or not bytes were sent; output only decides
                        // the log line.
                        if (output > 0)
                        {
                            if (_dolog > 1) UnityEngine.Debug.Log(string.Format("{0}:kcp:unreliable:send {1} bytes\n", _xid, output));
                            return 0;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                default:
                    return -5;
            }
        }

        /// <summary>
        /// Same swap as FetchMsg, but unreliable data is handed over in every state except CLOSING,
        /// which returns -1.
        /// </summary>
        public int FetchUnReliableMsg(ref List<Octets> msglist)
        {
            switch (_state)
            {
                case (int)STATE.STATE_ESTABLISHED:
                case (int)STATE.STATE_CLOSE_WAIT:
                    {
                        List<Octets> temp = msglist;
                        msglist = _is_un;
                        _is_un = temp;
                        return 0;
                    }
                case (int)STATE.STATE_CLOSED:
                case (int)STATE.STATE_FIN_WAIT_1:
                case (int)STATE.STATE_FIN_WAIT_2:
                case (int)STATE.STATE_LAST_ACK:
                case (int)STATE.STATE_TIME_WAIT:
                    {
                        List<Octets> temp = msglist;
                        msglist = _is_un;
                        _is_un = temp;
                        return 0;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        /// <summary>
        /// From ESTABLISHED this is the active close: it records CLOSE_ACTIVE, sends FIN and waits
        /// in FIN_WAIT_1 for FINACK. From CLOSE_WAIT the peer's FIN has already arrived, so sending
        /// ours moves to LAST_ACK. Other states are left unchanged.
        /// </summary>
        public void CloseSocket()
        {
            if (_state == (int) STATE.STATE_ESTABLISHED)
            {
                _close_status = (int)RUDPSession.CLOSE_REASON.CLOSE_ACTIVE;
                _close_msg = (int)RUDPSession.CLOSE_REASON.CLOSE_ACTIVE;
                SendFinCmd();
                ChangeState((int)STATE.STATE_FIN_WAIT_1);
            }
            else if (_state == (int)STATE.STATE_CLOSE_WAIT)
            {
                SendFinCmd();
                ChangeState((int)STATE.STATE_LAST_ACK);
            }
        }

        /// <summary>
        /// Skips the FIN exchange; once CLOSED, Tick, Input and InputUnReliable do nothing.
        /// </summary>
        public void Terminate()
        {
            ChangeState((int)STATE.STATE_CLOSED);
        }

        /// <summary>
        /// Runs KCP for time current, then drains every complete message. A closing state whose
        /// _state_timer shows more than 30 elapsed is forced to CLOSED, so a silent peer cannot
        /// hold the socket open.
        /// </summary>
        public void Tick(uint current)
        {
			if (_state == (int)STATE.STATE_CLOSED) {
				return;
			}
            ikcp.ikcp_update(_kcp, current);
            TryRecv();

            switch (_state)
            {
                case (int)STATE.STATE_ESTABLISHED:
                case (int)STATE.STATE_CLOSE_WAIT:
                    break;
                case (int)STATE.STATE_FIN_WAIT_1:
                case (int)STATE.STATE_FIN_WAIT_2:
                case (int)STATE.STATE_LAST_ACK:
                case (int)STATE.STATE_CLOSING:
                case (int)STATE.STATE_TIME_WAIT:
                    {
                        if (_state_timer.Elapse() > 30)
                        {
                            ChangeState((int)STATE.STATE_CLOSED);
                        }
                        break;
                    }
            }
        }

        public void Input (BufferIterator buf, uint size)
        {
			if (_state == (int)STATE.STATE_CLOSED) {
				return;
			}
            // A negative result from ikcp_input is ignored and the state does not change.
            int ret =ikcp.ikcp_input(_kcp, buf, (int)size);
            if (ret < 0)
            {
                return;
            }
        }

        public void InputUnReliable (BufferIterator buf, uint size)
        {
            if (_state == (int) STATE.STATE_CLOSED)
            {
                return;
            }

            _is_un.Add(new Octets(buf.buffer, buf.position, (int)size));
    
        }

        public void InputRstMsg (int status)
        {
			if (_state == (int)STATE.STATE_CLOSED) {
				return;
			}
            if (_close_status == 0)
            {
                _close_status = status;
            }
            _close_msg = status;
        }

        /// <summary>
        /// Passive close: records CLOSE_ONRECV, which makes the session call Close and later
        /// CloseSocket from CLOSE_WAIT, then acknowledges the peer's FIN. Does nothing if a reason
        /// is already recorded, for example after a reset.
        /// </summary>
        public void OnFin()
        {
            if (_close_status == 0)
            {
                _close_status = (int)RUDPSession.CLOSE_REASON.CLOSE_ONRECV;
                _close_msg = (int)RUDPSession.CLOSE_REASON.CLOSE_ONRECV;
                ChangeState((int)STATE.STATE_CLOSE_WAIT);
                SendFinAckCmd();
            }
        }

        /// <summary>
        /// Pulls whole messages from KCP until none is ready or ProcessCmd reports the socket
        /// closed; messages whose last byte is not a known command are skipped.
        /// </summary>
        private void TryRecv()
        {
            Octets data = new Octets();
            while (true)
            {
                int ret = 0;
                int fsize = ikcp.ikcp_peeksize(_kcp);
                if (fsize < 1)
                {
                    break;
                }
                data.reserve(fsize);
                ret = ikcp.ikcp_recv(_kcp, new BufferIterator(data.buffer (), 0), data.capacity());
                if (ret <= 0)
                {
                    break;
                }
                // Example: ret 101 reads byte 100 as the command, and the payload is the first 100
                // bytes.
                byte t = data.getByte(ret - 1);
                if (t < (byte) CMD.KCP_CMD_PSH || t > (byte) CMD.KCP_CMD_FINACK)
                {
                    continue;
                }
                // strip kcp command
                data.resize(ret - 1);
                if (!ProcessCmd(t, data))
                {
                    break;
                }
            }
        }

        private void ChangeState (int newstate)
        {
            if (_dolog > 1) UnityEngine.Debug.Log(string.Format("{0}:rsocket:statechange:{1}-->{2}\n", _xid, GetStateName(_state), GetStateName(newstate)));
            _state = newstate;
            _state_timer.Reset();
        }

        private void ReportWrongState(int cmdtype)
        {
            if (_dolog > 0) UnityEngine.Debug.Log(string.Format("{0}:rsocket:unexpect:cmd={1}:state={2}\n", _xid, GetCmdName(cmdtype), GetStateName(_state)));
        }

        private void SendFinCmd()
        {
            // FIN is sent as a one-byte reliable message, so it follows all data queued before it.
            byte[] t = new byte[1] { (byte)CMD.KCP_CMD_FIN };
            ikcp.ikcp_send(_kcp, new BufferIterator(t, 0), t.Length);
            if (_dolog > 1) UnityEngine.Debug.Log(string.Format("{0}:rsocket:pushbuffer:cmd=FIN\n", _xid));
        }

        private void SendFinAckCmd()
        {
            byte[] t = new byte[1] { (byte)CMD.KCP_CMD_FINACK };
            ikcp.ikcp_send(_kcp, new BufferIterator(t, 0), t.Length);
            if (_dolog > 1) UnityEngine.Debug.Log(string.Format("{0}:rsocket:pushbuffer:cmd=FINACK\n", _xid));
        }

        /// <summary>
        /// KCP's output callback. With a header set, header and segment are copied into a fresh
        /// buffer and sent as one datagram; without one, KCP's buffer is sent directly. Example: a
        /// 1300-byte segment with a 4-byte header goes out as 1304 bytes. It returns size whatever
        /// the socket reported; send errors other than would-block record CLOSE_ONRESET.
        /// </summary>
        static int rawoutput (BufferIterator data, int size, ikcp.IKCPCB kcp, object user)
        {
            RUDPSocket sock = (RUDPSocket) user;
            byte[] bigbuf = new byte[RUDP_MAX_PACKET];
            BufferIterator origin = data;
            int total = size + sock._header_size;
            if (sock._header_size != 0)
            {
                origin = new BufferIterator(bigbuf, 0);
                System.Array.Copy(sock._header, bigbuf, sock._header_size);
                System.Array.Copy(data.buffer, data.position, bigbuf, sock._header_size, size);
            }

            int output = 0;
            if (sock._connected)
            {
                try
                {
                    output = sock._sc.Send(origin.buffer, origin.position, total, SocketFlags.None);
                }
                catch (SocketException e)
                {
                    //Resource temporarily unavailable
                    //System.Net.Sockets.SocketException (10035):
                    if (e.NativeErrorCode.Equals(10035))
                    {
                        return output;
                    }

                    // connection reset
                    sock.InputRstMsg((int)RUDPSession.CLOSE_REASON.CLOSE_ONRESET);
                    if (sock._dolog > 1) UnityEngine.Debug.Log(string.Format("{0}:kcp:send:data:error={1}\n", sock._xid, e));
                    return output;
                }
            }
            else
            {
                output = sock._sc.SendTo(origin.buffer, origin.position, total, SocketFlags.None, sock._peer);
            }

            if (output > 0 && sock._dolog > 1) UnityEngine.Debug.Log(string.Format("{0}:kcp:send:data:{1} bytes\n", sock._xid, output));
            return size;
        }

        // return false if the socket is closed
        private bool ProcessCmd (byte cmdtype, Octets data)
        {
            if (_dolog > 1) UnityEngine.Debug.Log(string.Format("{0}:rsocket:recvcmd:{1}\n", _xid, GetCmdName(cmdtype)));
            // FIN_WAIT_1 moves to FIN_WAIT_2 on FINACK, or to CLOSING on a crossing FIN after
            // answering it. FIN_WAIT_2 answers FIN and enters TIME_WAIT, and CLOSING enters
            // TIME_WAIT on FINACK. Data is queued only in ESTABLISHED and FIN_WAIT_1; other
            // unexpected commands are only logged.
            switch (_state)
            {
                case (int)STATE.STATE_ESTABLISHED:
                    if (cmdtype == (byte)CMD.KCP_CMD_PSH)
                    {
                        // Copied because TryRecv reuses the same Octets for the next message.
                        _is.Add(new Octets (data));
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FIN)
                    {
                        OnFin();
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FINACK)
                    {
                        ReportWrongState(cmdtype);
                    }
                    break;
                case (int)STATE.STATE_FIN_WAIT_1:
                    if (cmdtype == (byte)CMD.KCP_CMD_PSH)
                    {
                        _is.Add(new Octets (data));
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FIN)
                    {
                        SendFinAckCmd();
                        ChangeState((int)STATE.STATE_CLOSING);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FINACK)
                    {
                        ChangeState((int)STATE.STATE_FIN_WAIT_2);
                    }
                    break;
                case (int)STATE.STATE_FIN_WAIT_2:
                    if (cmdtype == (byte)CMD.KCP_CMD_FIN)
                    {
                        SendFinAckCmd();
                        ChangeState((int)STATE.STATE_TIME_WAIT);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_PSH)
                    {
                        ReportWrongState(cmdtype);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FINACK)
                    {
                        ReportWrongState(cmdtype);
                    }
                    break;
                case (int)STATE.STATE_LAST_ACK:
                    if (cmdtype == (byte)CMD.KCP_CMD_FINACK)
                    {
                        // Flushes KCP output now, since a CLOSED socket is never ticked again;
                        // returning false stops TryRecv.
                        ikcp.ikcp_flush(_kcp);
                        ChangeState((int)STATE.STATE_CLOSED);
                        return false;
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_PSH)
                    {
                        ReportWrongState(cmdtype);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FIN)
                    {
                        ReportWrongState(cmdtype);
                    }
                    break;
                // The peer has already sent FIN here, so every command is unexpected.
                case (int)STATE.STATE_CLOSE_WAIT:
                    if (cmdtype == (byte)CMD.KCP_CMD_PSH)
                    {
                        ReportWrongState(cmdtype);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FINACK)
                    {
                        ReportWrongState(cmdtype);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FIN)
                    {
                        ReportWrongState(cmdtype);
                    }
                    break;
                case (int)STATE.STATE_CLOSING:
                    if (cmdtype == (byte)CMD.KCP_CMD_PSH)
                    {
                        ReportWrongState(cmdtype);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FIN)
                    {
                        ReportWrongState(cmdtype);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FINACK)
                    {
                        ChangeState((int)STATE.STATE_TIME_WAIT);
                    }
                    break;
                case (int)STATE.STATE_TIME_WAIT:
                    if (cmdtype == (byte)CMD.KCP_CMD_PSH)
                    {
                        ReportWrongState(cmdtype);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FINACK)
                    {
                        ReportWrongState(cmdtype);
                    }
                    else if (cmdtype == (byte)CMD.KCP_CMD_FIN)
                    {
                        ReportWrongState(cmdtype);
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
    }
}
