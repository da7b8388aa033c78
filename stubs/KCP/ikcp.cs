// Stands in for KCP (ikcp): reliable, ordered ARQ over an output callback, after skywind3000's ikcp.c.
using System;
using System.Collections.Generic;
using GNET.Common;

/// <summary>
/// Implements KCP's ARQ, with all connection state held in IKCPCB. ikcp_send splits data into
/// mss-sized fragments on snd_queue. ikcp_update, called with a millisecond clock, drives
/// ikcp_flush, which does nothing until ikcp_update has run once. ikcp_flush sends queued ACKs and
/// window probes, moves segments into snd_buf within the congestion window, and sends new,
/// timed-out or fast-acked segments through the output delegate. ikcp_input decodes 24-byte
/// headers, drops acked segments, updates RTT and cwnd, and orders incoming data through rcv_buf
/// into rcv_queue, from which ikcp_recv assembles one message.
/// </summary>
public class ikcp
{
    const int IKCP_RTO_NDL = 30;
    const int IKCP_RTO_MIN = 100;
    const int IKCP_RTO_DEF = 200;
    const int IKCP_RTO_MAX = 60000;
    const uint IKCP_CMD_PUSH = 81;
    const uint IKCP_CMD_ACK = 82;
    const uint IKCP_CMD_WASK = 83;
    const uint IKCP_CMD_WINS = 84;
    const uint IKCP_ASK_SEND = 1;
    const uint IKCP_ASK_TELL = 2;
    const uint IKCP_WND_SND = 32;
    const uint IKCP_WND_RCV = 128;
    const uint IKCP_MTU_DEF = 1400;
    const uint IKCP_INTERVAL = 100;
    const int IKCP_OVERHEAD = 24;
    const uint IKCP_DEADLINK = 20;
    const uint IKCP_THRESH_INIT = 2;
    const uint IKCP_THRESH_MIN = 2;
    const uint IKCP_PROBE_INIT = 7000;
    const uint IKCP_PROBE_LIMIT = 120000;
    const int IKCP_FASTACK_LIMIT = 5;

    public delegate int OutputDelegate(BufferIterator data, int size, IKCPCB kcp, object user);

    internal class Segment
    {
        public uint conv, cmd, frg, wnd, ts, sn, una, resendts, rto, fastack, xmit;
        public byte[] data;
    }

    public class IKCPCB
    {
        public uint conv, mtu, mss, state;
        public uint snd_una, snd_nxt, rcv_nxt;
        public uint ssthresh;
        public int rx_rttval, rx_srtt, rx_rto, rx_minrto;
        public uint snd_wnd, rcv_wnd, rmt_wnd, cwnd, probe;
        public uint current, interval, ts_flush, xmit;
        public int nodelay, updated;
        public uint ts_probe, probe_wait;
        public uint dead_link, incr;
        public int fastresend, fastlimit, nocwnd;
        public object user;
        public OutputDelegate output;
        internal List<Segment> snd_queue = new List<Segment>();
        internal List<Segment> rcv_queue = new List<Segment>();
        internal List<Segment> snd_buf = new List<Segment>();
        internal List<Segment> rcv_buf = new List<Segment>();
        internal List<uint> acklist = new List<uint>();
        internal byte[] buffer;
    }

    static int _itimediff(uint later, uint earlier)
    {
        return (int)(later - earlier);
    }

    public static IKCPCB ikcp_create(uint conv, object user)
    {
        IKCPCB kcp = new IKCPCB();
        kcp.conv = conv;
        kcp.user = user;
        kcp.snd_wnd = IKCP_WND_SND;
        kcp.rcv_wnd = IKCP_WND_RCV;
        kcp.rmt_wnd = IKCP_WND_RCV;
        kcp.mtu = IKCP_MTU_DEF;
        kcp.mss = kcp.mtu - IKCP_OVERHEAD;
        kcp.buffer = new byte[(kcp.mtu + IKCP_OVERHEAD) * 3];
        kcp.rx_rto = IKCP_RTO_DEF;
        kcp.rx_minrto = IKCP_RTO_MIN;
        kcp.interval = IKCP_INTERVAL;
        kcp.ts_flush = IKCP_INTERVAL;
        kcp.ssthresh = IKCP_THRESH_INIT;
        kcp.fastlimit = IKCP_FASTACK_LIMIT;
        kcp.dead_link = IKCP_DEADLINK;
        return kcp;
    }

    public static void ikcp_release(IKCPCB kcp)
    {
        if (kcp == null) return;
        kcp.snd_queue.Clear();
        kcp.rcv_queue.Clear();
        kcp.snd_buf.Clear();
        kcp.rcv_buf.Clear();
        kcp.acklist.Clear();
    }

    /// <summary>
    /// Unlike ikcp.c, a negative len is not a peek: with data queued, ikcp_peeksize is -1 or at
    /// least 0, so the call returns -2 or -3 and reads nothing.
    /// </summary>
    public static int ikcp_recv(IKCPCB kcp, BufferIterator buf, int len)
    {
        if (kcp.rcv_queue.Count == 0) return -1;
        int peeksize = ikcp_peeksize(kcp);
        if (peeksize < 0) return -2;
        if (peeksize > len) return -3;
        bool recover = kcp.rcv_queue.Count >= kcp.rcv_wnd;

        int pos = buf.position;
        int n = 0;
        while (kcp.rcv_queue.Count > 0)
        {
            Segment seg = kcp.rcv_queue[0];
            kcp.rcv_queue.RemoveAt(0);
            Array.Copy(seg.data, 0, buf.buffer, pos + n, seg.data.Length);
            n += seg.data.Length;
            if (seg.frg == 0) break;
        }

        MoveReceived(kcp);
        if (kcp.rcv_queue.Count < kcp.rcv_wnd && recover)
        {
            kcp.probe |= IKCP_ASK_TELL;
        }
        return n;
    }

    public static int ikcp_peeksize(IKCPCB kcp)
    {
        if (kcp.rcv_queue.Count == 0) return -1;
        Segment first = kcp.rcv_queue[0];
        if (first.frg == 0) return first.data.Length;
        if (kcp.rcv_queue.Count < first.frg + 1) return -1;
        int length = 0;
        foreach (Segment seg in kcp.rcv_queue)
        {
            length += seg.data.Length;
            if (seg.frg == 0) break;
        }
        return length;
    }

    /// <summary>
    /// ikcp.c accepts a null buffer and leaves the fragments unfilled; here buf must not be null,
    /// since its position and array are read.
    /// </summary>
    public static int ikcp_send(IKCPCB kcp, BufferIterator buf, int len)
    {
        if (len < 0) return -1;
        int count = len <= (int)kcp.mss ? 1 : (int)((len + kcp.mss - 1) / kcp.mss);
        if (count >= (int)IKCP_WND_RCV) return -2;

        int pos = buf.position;
        for (int i = 0; i < count; i++)
        {
            int size = Math.Min(len, (int)kcp.mss);
            Segment seg = new Segment();
            seg.data = new byte[size];
            Array.Copy(buf.buffer, pos, seg.data, 0, size);
            seg.frg = (uint)(count - i - 1);
            kcp.snd_queue.Add(seg);
            pos += size;
            len -= size;
        }
        return 0;
    }

    static void UpdateAck(IKCPCB kcp, int rtt)
    {
        if (kcp.rx_srtt == 0)
        {
            kcp.rx_srtt = rtt;
            kcp.rx_rttval = rtt / 2;
        }
        else
        {
            int delta = Math.Abs(rtt - kcp.rx_srtt);
            kcp.rx_rttval = (3 * kcp.rx_rttval + delta) / 4;
            kcp.rx_srtt = Math.Max(1, (7 * kcp.rx_srtt + rtt) / 8);
        }
        int rto = kcp.rx_srtt + Math.Max((int)kcp.interval, 4 * kcp.rx_rttval);
        kcp.rx_rto = Math.Min(Math.Max(kcp.rx_minrto, rto), IKCP_RTO_MAX);
    }

    static void ShrinkBuf(IKCPCB kcp)
    {
        kcp.snd_una = kcp.snd_buf.Count > 0 ? kcp.snd_buf[0].sn : kcp.snd_nxt;
    }

    static void ParseAck(IKCPCB kcp, uint sn)
    {
        if (_itimediff(sn, kcp.snd_una) < 0 || _itimediff(sn, kcp.snd_nxt) >= 0) return;
        for (int i = 0; i < kcp.snd_buf.Count; i++)
        {
            Segment seg = kcp.snd_buf[i];
            if (sn == seg.sn)
            {
                kcp.snd_buf.RemoveAt(i);
                break;
            }
            if (_itimediff(sn, seg.sn) < 0) break;
        }
    }

    static void ParseUna(IKCPCB kcp, uint una)
    {
        int n = 0;
        while (n < kcp.snd_buf.Count && _itimediff(una, kcp.snd_buf[n].sn) > 0) n++;
        kcp.snd_buf.RemoveRange(0, n);
    }

    static void ParseFastack(IKCPCB kcp, uint sn)
    {
        if (_itimediff(sn, kcp.snd_una) < 0 || _itimediff(sn, kcp.snd_nxt) >= 0) return;
        foreach (Segment seg in kcp.snd_buf)
        {
            if (_itimediff(sn, seg.sn) < 0) break;
            if (sn != seg.sn) seg.fastack++;
        }
    }

    static void MoveReceived(IKCPCB kcp)
    {
        while (kcp.rcv_buf.Count > 0)
        {
            Segment seg = kcp.rcv_buf[0];
            if (seg.sn != kcp.rcv_nxt || kcp.rcv_queue.Count >= kcp.rcv_wnd) break;
            kcp.rcv_buf.RemoveAt(0);
            kcp.rcv_queue.Add(seg);
            kcp.rcv_nxt++;
        }
    }

    static void ParseData(IKCPCB kcp, Segment newseg)
    {
        uint sn = newseg.sn;
        if (_itimediff(sn, kcp.rcv_nxt + kcp.rcv_wnd) >= 0 || _itimediff(sn, kcp.rcv_nxt) < 0) return;
        int i = kcp.rcv_buf.Count - 1;
        for (; i >= 0; i--)
        {
            Segment seg = kcp.rcv_buf[i];
            if (seg.sn == sn) return;
            if (_itimediff(sn, seg.sn) > 0) break;
        }
        kcp.rcv_buf.Insert(i + 1, newseg);
        MoveReceived(kcp);
    }

    static uint Decode32(byte[] b, int p)
    {
        return (uint)(b[p] | b[p + 1] << 8 | b[p + 2] << 16 | b[p + 3] << 24);
    }

    static int Encode32(byte[] b, int p, uint v)
    {
        b[p] = (byte)v;
        b[p + 1] = (byte)(v >> 8);
        b[p + 2] = (byte)(v >> 16);
        b[p + 3] = (byte)(v >> 24);
        return p + 4;
    }

    public static int ikcp_input(IKCPCB kcp, BufferIterator data, int size)
    {
        uint prev_una = kcp.snd_una;
        uint maxack = 0;
        bool flag = false;
        if (data == null || size < IKCP_OVERHEAD) return -1;

        byte[] b = data.buffer;
        int p = data.position;
        while (size >= IKCP_OVERHEAD)
        {
            uint conv = Decode32(b, p);
            if (conv != kcp.conv) return -1;
            uint cmd = b[p + 4];
            uint frg = b[p + 5];
            uint wnd = (uint)(b[p + 6] | b[p + 7] << 8);
            uint ts = Decode32(b, p + 8);
            uint sn = Decode32(b, p + 12);
            uint una = Decode32(b, p + 16);
            uint len = Decode32(b, p + 20);
            p += IKCP_OVERHEAD;
            size -= IKCP_OVERHEAD;
            if (size < len) return -2;
            if (cmd < IKCP_CMD_PUSH || cmd > IKCP_CMD_WINS) return -3;

            kcp.rmt_wnd = wnd;
            ParseUna(kcp, una);
            ShrinkBuf(kcp);

            if (cmd == IKCP_CMD_ACK)
            {
                if (_itimediff(kcp.current, ts) >= 0)
                {
                    UpdateAck(kcp, _itimediff(kcp.current, ts));
                }
                ParseAck(kcp, sn);
                ShrinkBuf(kcp);
                if (!flag || _itimediff(sn, maxack) > 0)
                {
                    flag = true;
                    maxack = sn;
                }
            }
            else if (cmd == IKCP_CMD_PUSH)
            {
                if (_itimediff(sn, kcp.rcv_nxt + kcp.rcv_wnd) < 0)
                {
                    kcp.acklist.Add(sn);
                    kcp.acklist.Add(ts);
                    if (_itimediff(sn, kcp.rcv_nxt) >= 0)
                    {
                        Segment seg = new Segment();
                        seg.conv = conv;
                        seg.cmd = cmd;
                        seg.frg = frg;
                        seg.wnd = wnd;
                        seg.ts = ts;
                        seg.sn = sn;
                        seg.una = una;
                        seg.data = new byte[len];
                        Array.Copy(b, p, seg.data, 0, (int)len);
                        ParseData(kcp, seg);
                    }
                }
            }
            else if (cmd == IKCP_CMD_WASK)
            {
                kcp.probe |= IKCP_ASK_TELL;
            }
            p += (int)len;
            size -= (int)len;
        }

        if (flag)
        {
            ParseFastack(kcp, maxack);
        }

        if (_itimediff(kcp.snd_una, prev_una) > 0 && kcp.cwnd < kcp.rmt_wnd)
        {
            uint mss = kcp.mss;
            if (kcp.cwnd < kcp.ssthresh)
            {
                kcp.cwnd++;
                kcp.incr += mss;
            }
            else
            {
                if (kcp.incr < mss) kcp.incr = mss;
                kcp.incr += (mss * mss) / kcp.incr + (mss / 16);
                if ((kcp.cwnd + 1) * mss <= kcp.incr)
                {
                    kcp.cwnd = (kcp.incr + mss - 1) / (mss > 0 ? mss : 1);
                }
            }
            if (kcp.cwnd > kcp.rmt_wnd)
            {
                kcp.cwnd = kcp.rmt_wnd;
                kcp.incr = kcp.rmt_wnd * mss;
            }
        }
        return 0;
    }

    static int EncodeSeg(byte[] b, int p, Segment seg)
    {
        p = Encode32(b, p, seg.conv);
        b[p++] = (byte)seg.cmd;
        b[p++] = (byte)seg.frg;
        b[p++] = (byte)seg.wnd;
        b[p++] = (byte)(seg.wnd >> 8);
        p = Encode32(b, p, seg.ts);
        p = Encode32(b, p, seg.sn);
        p = Encode32(b, p, seg.una);
        return Encode32(b, p, seg.data == null ? 0u : (uint)seg.data.Length);
    }

    static int Output(IKCPCB kcp, int size)
    {
        if (size == 0 || kcp.output == null) return 0;
        return kcp.output(new BufferIterator(kcp.buffer, 0), size, kcp, kcp.user);
    }

    static int Reserve(IKCPCB kcp, int p, int need)
    {
        if (p + need > (int)kcp.mtu)
        {
            Output(kcp, p);
            return 0;
        }
        return p;
    }

    public static void ikcp_flush(IKCPCB kcp)
    {
        if (kcp == null || kcp.updated == 0) return;
        uint current = kcp.current;
        byte[] buffer = kcp.buffer;
        int p = 0;
        bool change = false;
        bool lost = false;

        Segment seg = new Segment();
        seg.conv = kcp.conv;
        seg.cmd = IKCP_CMD_ACK;
        seg.wnd = kcp.rcv_queue.Count < kcp.rcv_wnd ? kcp.rcv_wnd - (uint)kcp.rcv_queue.Count : 0;
        seg.una = kcp.rcv_nxt;

        for (int i = 0; i < kcp.acklist.Count; i += 2)
        {
            p = Reserve(kcp, p, IKCP_OVERHEAD);
            seg.sn = kcp.acklist[i];
            seg.ts = kcp.acklist[i + 1];
            p = EncodeSeg(buffer, p, seg);
        }
        kcp.acklist.Clear();

        if (kcp.rmt_wnd == 0)
        {
            if (kcp.probe_wait == 0)
            {
                kcp.probe_wait = IKCP_PROBE_INIT;
                kcp.ts_probe = kcp.current + kcp.probe_wait;
            }
            else if (_itimediff(kcp.current, kcp.ts_probe) >= 0)
            {
                if (kcp.probe_wait < IKCP_PROBE_INIT) kcp.probe_wait = IKCP_PROBE_INIT;
                kcp.probe_wait += kcp.probe_wait / 2;
                if (kcp.probe_wait > IKCP_PROBE_LIMIT) kcp.probe_wait = IKCP_PROBE_LIMIT;
                kcp.ts_probe = kcp.current + kcp.probe_wait;
                kcp.probe |= IKCP_ASK_SEND;
            }
        }
        else
        {
            kcp.ts_probe = 0;
            kcp.probe_wait = 0;
        }

        seg.sn = 0;
        seg.ts = 0;
        if ((kcp.probe & IKCP_ASK_SEND) != 0)
        {
            seg.cmd = IKCP_CMD_WASK;
            p = Reserve(kcp, p, IKCP_OVERHEAD);
            p = EncodeSeg(buffer, p, seg);
        }
        if ((kcp.probe & IKCP_ASK_TELL) != 0)
        {
            seg.cmd = IKCP_CMD_WINS;
            p = Reserve(kcp, p, IKCP_OVERHEAD);
            p = EncodeSeg(buffer, p, seg);
        }
        kcp.probe = 0;

        uint cwnd = Math.Min(kcp.snd_wnd, kcp.rmt_wnd);
        if (kcp.nocwnd == 0) cwnd = Math.Min(kcp.cwnd, cwnd);

        while (_itimediff(kcp.snd_nxt, kcp.snd_una + cwnd) < 0 && kcp.snd_queue.Count > 0)
        {
            Segment newseg = kcp.snd_queue[0];
            kcp.snd_queue.RemoveAt(0);
            kcp.snd_buf.Add(newseg);
            newseg.conv = kcp.conv;
            newseg.cmd = IKCP_CMD_PUSH;
            newseg.wnd = seg.wnd;
            newseg.ts = current;
            newseg.sn = kcp.snd_nxt++;
            newseg.una = kcp.rcv_nxt;
            newseg.resendts = current;
            newseg.rto = (uint)kcp.rx_rto;
            newseg.fastack = 0;
            newseg.xmit = 0;
        }

        uint resent = kcp.fastresend > 0 ? (uint)kcp.fastresend : 0xffffffff;
        uint rtomin = kcp.nodelay == 0 ? (uint)(kcp.rx_rto >> 3) : 0;

        foreach (Segment segment in kcp.snd_buf)
        {
            bool needsend = false;
            if (segment.xmit == 0)
            {
                needsend = true;
                segment.xmit++;
                segment.rto = (uint)kcp.rx_rto;
                segment.resendts = current + segment.rto + rtomin;
            }
            else if (_itimediff(current, segment.resendts) >= 0)
            {
                needsend = true;
                segment.xmit++;
                kcp.xmit++;
                if (kcp.nodelay == 0)
                {
                    segment.rto += Math.Max(segment.rto, (uint)kcp.rx_rto);
                }
                else
                {
                    int step = kcp.nodelay < 2 ? (int)segment.rto : kcp.rx_rto;
                    segment.rto += (uint)(step / 2);
                }
                segment.resendts = current + segment.rto;
                lost = true;
            }
            else if (segment.fastack >= resent)
            {
                if ((int)segment.xmit <= kcp.fastlimit || kcp.fastlimit <= 0)
                {
                    needsend = true;
                    segment.xmit++;
                    segment.fastack = 0;
                    segment.resendts = current + segment.rto;
                    change = true;
                }
            }

            if (needsend)
            {
                segment.ts = current;
                segment.wnd = seg.wnd;
                segment.una = kcp.rcv_nxt;
                p = Reserve(kcp, p, IKCP_OVERHEAD + segment.data.Length);
                p = EncodeSeg(buffer, p, segment);
                Array.Copy(segment.data, 0, buffer, p, segment.data.Length);
                p += segment.data.Length;
                if (segment.xmit >= kcp.dead_link)
                {
                    kcp.state = 0xffffffff;
                }
            }
        }

        Output(kcp, p);

        if (change)
        {
            uint inflight = kcp.snd_nxt - kcp.snd_una;
            kcp.ssthresh = Math.Max(inflight / 2, IKCP_THRESH_MIN);
            kcp.cwnd = kcp.ssthresh + resent;
            kcp.incr = kcp.cwnd * kcp.mss;
        }
        if (lost)
        {
            kcp.ssthresh = Math.Max(cwnd / 2, IKCP_THRESH_MIN);
            kcp.cwnd = 1;
            kcp.incr = kcp.mss;
        }
        if (kcp.cwnd < 1)
        {
            kcp.cwnd = 1;
            kcp.incr = kcp.mss;
        }
    }

    public static void ikcp_update(IKCPCB kcp, uint current)
    {
        kcp.current = current;
        if (kcp.updated == 0)
        {
            kcp.updated = 1;
            kcp.ts_flush = current;
        }
        int slap = _itimediff(current, kcp.ts_flush);
        if (slap >= 10000 || slap < -10000)
        {
            kcp.ts_flush = current;
            slap = 0;
        }
        if (slap >= 0)
        {
            kcp.ts_flush += kcp.interval;
            if (_itimediff(current, kcp.ts_flush) >= 0)
            {
                kcp.ts_flush = current + kcp.interval;
            }
            ikcp_flush(kcp);
        }
    }

    public static int ikcp_setmtu(IKCPCB kcp, int mtu)
    {
        if (mtu < 50 || mtu < IKCP_OVERHEAD) return -1;
        kcp.buffer = new byte[(mtu + IKCP_OVERHEAD) * 3];
        kcp.mtu = (uint)mtu;
        kcp.mss = kcp.mtu - IKCP_OVERHEAD;
        return 0;
    }

    public static int ikcp_wndsize(IKCPCB kcp, int sndwnd, int rcvwnd)
    {
        if (sndwnd > 0) kcp.snd_wnd = (uint)sndwnd;
        if (rcvwnd > 0) kcp.rcv_wnd = Math.Max((uint)rcvwnd, IKCP_WND_RCV);
        return 0;
    }

    public static int ikcp_nodelay(IKCPCB kcp, int nodelay, int interval, int resend, int nc)
    {
        if (nodelay >= 0)
        {
            kcp.nodelay = nodelay;
            kcp.rx_minrto = nodelay != 0 ? IKCP_RTO_NDL : IKCP_RTO_MIN;
        }
        if (interval >= 0)
        {
            kcp.interval = (uint)Math.Min(Math.Max(interval, 10), 5000);
        }
        if (resend >= 0) kcp.fastresend = resend;
        if (nc >= 0) kcp.nocwnd = nc;
        return 0;
    }
}
