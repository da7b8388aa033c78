/*
 * Tracks reliable-UDP sessions by integer id. InitClient wraps a new session bound to this manager
 * in a client IO and registers it with the given IOMan, which Tick then polls. AddSession and
 * DelSession keep the id map and fire empty virtual hooks. Sending, closing, security and
 * round-trip queries look the session up by id; for unknown ids they do nothing or return false or
 * 99999.
 */
using System.Net;
using System.Collections.Generic;
using GNET.Common;
using GNET.Common.Security;

namespace GNET
{
    class RUDPManager
    {
        /// <summary>
        /// Guards _sessions only; hooks run after the lock is released, so a slow hook does not
        /// stall lookups on other threads.
        /// </summary>
        object _locker = new object();
        Dictionary<int, RUDPSession> _sessions = new Dictionary<int, RUDPSession>();
        IOMan _ioman;

        public virtual string Identification()
        {
            return "rudp";
        }

        protected virtual void OnAddSession(int sid)
        {
        }

        protected virtual void OnDelSession(int sid, int status)
        {
        }

        protected virtual void OnAbortSession(int sid)
        {
        }

        public virtual void OnRecvReliable(int sid, List<Octets> list)
        {
        }

        public virtual void OnRecvUnReliable(int sid, List<Octets> list)
        {
        }

        public void OnSetTransport(int sid, IPEndPoint local, IPEndPoint peer)
        {
        }

        public RDgramClientIO InitClient(IOMan ioman, Octets token, Octets token_data, string ip, ushort port)
        {
            // Only the most recent IOMan is kept; until InitClient runs, Tick polls nothing.
            _ioman = ioman;
            RDgramClientIO io = new RDgramClientIO(new RUDPSession(this), token, token_data, ip, port);
            ioman.Add(io);
            return io;
        }

        public void Tick()
        {
            if (_ioman != null)
            {
                _ioman.Poll();
            }
        }

        public void AddSession(int sid, RUDPSession session, Octets token, Octets token_data)
        {
            lock (_locker)
            {
                // An existing session with the same id is replaced.
                _sessions[sid] = session;
            }
            OnAddSession(sid);
        }

        public void DelSession(int sid, int status)
        {
            lock (_locker)
            {
                _sessions.Remove(sid);
            }
            // The hook fires even if the id was not in the map.
            OnDelSession(sid, status);
        }

        public void AbortSession(IPEndPoint sa, RUDPSession session, Octets token, Octets token_data)
        {
            // Only the session's XID reaches the hook; the session stays in the map.
            OnAbortSession(session.GetXID());
        }

        RUDPSession Find(int sid)
        {
            RUDPSession session;
            lock (_locker)
            {
                _sessions.TryGetValue(sid, out session);
            }
            return session;
        }

        public bool SendReliable(int sid, Octets data)
        {
            RUDPSession session = Find(sid);
            return session != null && session.SendReliable(data);
        }

        public bool SendUnReliable(int sid, Octets data)
        {
            RUDPSession session = Find(sid);
            return session != null && session.SendUnReliable(data);
        }

        public void CloseSession(int sid, RUDPSession.CLOSE_REASON reason, int delay_sec)
        {
            RUDPSession session = Find(sid);
            if (session != null)
            {
                session.Close(reason, delay_sec);
            }
        }

        public void SetISecurity(int sid, string name, Octets key)
        {
            RUDPSession session = Find(sid);
            if (session != null)
            {
                // Each call builds a fresh transform keyed before it is attached, so cipher and
                // compression state start over; an unknown name attaches the pass-through base.
                Security s = Security.Create(name);
                s.SetParameter(key);
                session.SetISecurity(s);
            }
        }

        public void SetOSecurity(int sid, string name, Octets key)
        {
            RUDPSession session = Find(sid);
            if (session != null)
            {
                Security s = Security.Create(name);
                s.SetParameter(key);
                session.SetOSecurity(s);
            }
        }

        public int GetRoundTripTime(int sid)
        {
            RUDPSession session = Find(sid);
            // An unknown id yields the fixed value 99999.
            return session == null ? 99999 : session.GetRoundTripTime();
        }
    }
}
