/*
 * Adapts the reliable-UDP manager to a RoomSession. It remembers one active session id, forwards
 * add, delete and abort events to the RoomSession, and hands each received reliable or unreliable
 * message to it one at a time. The send and Disconnect helpers use the stored id, and an id of 0
 * means no session, in which case they only log a warning. OnDelSession resets the id to 0;
 * OnAbortSession leaves it set.
 */
using GNET.Common;
using System.Collections.Generic;

namespace GNET
{ // class RoomServerClient
    class RoomServerClient : RUDPManager
    {
        public RoomServerClient(RoomSession rs)
        {
            this.rs = rs;
        }
        public override string Identification()
        {
            return "test_rudp";
        }
        public LinkedList<Octets> NewPrtcList = new LinkedList<Octets>();
        protected override void OnAddSession(int sid)
        {
            // A newly added session replaces any id stored before.
            m_sid = sid;
            rs.OnAddSession(sid);
        }
        protected override void OnDelSession(int sid, int status)
        {
            UnityEngine.Debug.LogWarning(string.Format("OnDelSession: {0}, {1}", sid, status));
            m_sid = 0;
            rs.OnDelSession(sid, status);
        }
        protected override void OnAbortSession(int sid)
        {
            UnityEngine.Debug.LogWarning(string.Format("OnAbortSession: {0}", sid));
            rs.OnAbortSession(sid);
        }
        public override void OnRecvReliable(int sid, List<Octets> list)
        {
            // Messages are passed on in list order, one AddReliable call each.
            for (int i = 0; i < list.Count; i++)
            {
                rs.AddReliable(list[i]);
            }
        }
        public override void OnRecvUnReliable(int sid, List<Octets> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                rs.AddUnReliable(list[i]);
            }
        }
        public void SendReliable(Octets msg)
        {
            if (m_sid != 0)
            {
                // Calls the base overload that takes an explicit session id.
                SendReliable(m_sid, msg);
            }
            else
                UnityEngine.Debug.LogWarning("Send when no session");
        }
        public void SendUnReliable(Octets msg)
        {
            if (m_sid != 0)
            {
                // Every unreliable send is logged with the session id and message.
                UnityEngine.Debug.Log(string.Format("Send: {0}, {1}", m_sid, msg));
                SendUnReliable(m_sid, msg);
            }
            else
                UnityEngine.Debug.LogWarning("Send when no session");
        }
        public void Disconnect()
        {
            if (m_sid != 0)
            {
                // m_sid is not cleared here; only OnDelSession sets it back to 0.
                CloseSession(m_sid, RUDPSession.CLOSE_REASON.CLOSE_ACTIVE, 0);
            }
            else
                UnityEngine.Debug.LogWarning("DisConnect when no session");
        }
        private int m_sid;
        private RoomSession rs;
    } // end of class RoomServerClient
} // end of namespace GNET
