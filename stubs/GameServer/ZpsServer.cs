// Stand-in for the game server ("ZPS"): sends the Challenge, answers every protocol with the same type and data as CommonData.
using GNET;
using GNET.Common;

namespace GameServer
{
    public class ZpsServer : TcpServer
    {
        public ZpsServer(int port) : base(port)
        {
        }

        protected override void OnAccept(Link link)
        {
            Challenge c = new Challenge();
            c.nonce = new Octets(new byte[16]);
            link.Send(c);
        }

        protected override void OnProtocol(Link link, int type, OctetsStream data)
        {
            link.Send(new CommonData(type, data));
        }
    }
}
