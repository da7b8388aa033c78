// Stand-in for the directory server: sends a DirInfo with the zlib-compressed server list, version and version list.
using System.IO;
using System.IO.Compression;
using System.Text;
using GNET;
using GNET.Common;

namespace GameServer
{
    public class DirServer : TcpServer
    {
        private readonly DirInfo info = new DirInfo();

        public DirServer(int port, string serverList, string version, string versionList) : base(port)
        {
            info.serverListLength = Compress(serverList, out info.serverList);
            info.versionLength = Compress(version, out info.version);
            info.versionListLength = Compress(versionList, out info.versionList);
        }

        private static uint Compress(string text, out Octets o)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            MemoryStream ms = new MemoryStream();
            using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal))
                z.Write(data, 0, data.Length);
            o = new Octets(ms.ToArray());
            return (uint)data.Length;
        }

        protected override void OnAccept(Link link)
        {
            link.Send(info);
        }

        protected override void OnProtocol(Link link, int type, OctetsStream data)
        {
        }
    }
}
