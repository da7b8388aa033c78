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
        public delegate int callback_t(object data, Session session, int protocolid);
        public void Attach(callback_t funptr)
        {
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
}
