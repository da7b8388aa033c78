/*
 * NetClient holds the single current Session that the Manager gives it through its add and delete
 * hooks, and it stores one callback. GameClient builds on it to connect, send and disconnect. It
 * turns every session event and every received protocol into a call of that callback, passing an
 * EVENT or WM code. SendProtocol returns false, and Disconnect does nothing, until OnAddSession
 * has stored a session. Disconnect records which session it is closing, so the later OnDelSession
 * can report an active or passive disconnect instead of the generic delete event. Incoming types
 * other than the two ZMS protocols are decoded as CommonData.
 */
using GNET.IO;
using GNET.Common;
using Debug = UnityEngine.Debug;

namespace GNET
{
    /// <summary>
    /// NetClient
    /// </summary>
    public class NetClient : Manager
    {
        public NetClient()
        {
        }
        /// <summary>
        /// data is the received protocol or null for session events, and protocolid carries the
        /// EVENT or WM code; Notify ignores the int result.
        /// </summary>
        public delegate int callback_t(object data, Session session, int protocolid);
        public void Attach(callback_t funptr)
        {
            // Only one callback is kept, so Attach replaces any earlier one.
            m_callback = funptr;
        }
        public void Detach()
        {
            m_callback = null;
        }
        protected internal override void OnAddSession(Session session)
        {
            this.session = session;
        }
        protected internal override void OnDelSession(Session session)
        {
            this.session = null;
        }
        public override string Identification()
        {
            return "NetClient";
        }

        protected callback_t m_callback;
        protected Session session;
    }

    public class GameClient : NetClient
    {
        private Session closed;
        private EVENT closeEvent;

        public override string Identification()
        {
            return "GameClient";
        }
        internal override Protocol CreateProtocol(int type)
        {
            // ZMSKeepAlive and ZMSMessage go through the Protocol factory; every other type number
            // becomes a CommonData that keeps the raw stream.
            if (type == ZMSKeepAlive.PROTOCOL_TYPE_ZMSKEEPALIVE || type == ZMSMessage.PROTOCOL_TYPE_ZMSMESSAGE)
                return Protocol.Create(type);
            return new CommonData(type);
        }
        public void Connect(string host, int port)
        {
            HostName = host;
            Port = port;
            // The session is not kept from here; the field is set once OnAddSession runs.
            Protocol.Client(this);
        }
        public void Disconnect(bool active = true)
        {
            // Reading the field once means the null check and Close act on the same session even
            // if OnDelSession clears the field meanwhile.
            Session s = session;
            if (s == null)
                return;
            // Both fields must be set before Close, so OnDelSession can match this session and
            // pick the event.
            closed = s;
            closeEvent = active ? EVENT.EVENT_DISCONNECT_ACTIVE : EVENT.EVENT_DISCONNECT;
            Close(s);
        }
        public void SetISecurity(Session session, string name, Octets key)
        {
            session.SetISecurity(name, key);
        }
        public void SetOSecurity(Session session, string name, Octets key)
        {
            session.SetOSecurity(name, key);
        }
        public bool SendProtocol(Protocol protocol)
        {
            Session s = session;
            return s != null && s.Send(protocol);
        }
        public bool SendCommand(Command cmd)
        {
            // The command is marshalled into data here; rawCommand rides along on the object, but
            // only data is written to the wire.
            GameDataSend p = new GameDataSend();
            p.rawCommand = cmd;
            p.data = cmd.marshal(new OctetsStream());
            return SendProtocol(p);
        }
        protected internal override void OnAddSession(Session session)
        {
            base.OnAddSession(session);
            Notify(null, session, (int)EVENT.EVENT_ADDSESSION);
        }
        protected internal override void OnDelSession(Session session)
        {
            // Only the current session clears the field, so an older session closing late does not
            // wipe a newer one; Notify still fires for either.
            if (this.session == session)
                base.OnDelSession(session);
            // For example, Disconnect(false) on session S makes OnDelSession(S) report
            // EVENT_DISCONNECT, while a session not closed through Disconnect reports
            // EVENT_DELSESSION.
            Notify(null, session, (int)(session == closed ? closeEvent : EVENT.EVENT_DELSESSION));
        }
        protected internal override void OnAbortSession(Session session)
        {
            Notify(null, session, (int)EVENT.EVENT_ABORTSESSION);
        }
        public override void OnRecvProtocol(Session session, Protocol protocol)
        {
            Notify(protocol, session, (int)WM.WM_IOPROTOCOL);
        }
        private void Notify(object data, Session session, int code)
        {
            // A local copy keeps a Detach between the check and the call from causing a null
            // invocation.
            callback_t cb = m_callback;
            if (cb != null)
                cb(data, session, code);
        }
    }
}
