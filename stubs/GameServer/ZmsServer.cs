// Stand-in for the chat server ("ZMS"): echoes keep-alives and delivers each message to every link.
using GNET;
using GNET.Common;

namespace GameServer
{
    public class ZmsServer : TcpServer
    {
        public ZmsServer(int port) : base(port)
        {
        }

        protected override void OnProtocol(Link link, int type, OctetsStream data)
        {
            if (type == ZMSKeepAlive.PROTOCOL_TYPE_ZMSKEEPALIVE)
                link.Send(new CommonData(type, data));
            else if (type == ZMSMessage.PROTOCOL_TYPE_ZMSMESSAGE)
                Broadcast(new CommonData(type, data));
        }
    }
}
