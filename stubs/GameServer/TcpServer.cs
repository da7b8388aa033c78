// Stand-in for the GNET TCP server side: accepts links on 127.0.0.1, reads and writes GNET frames, RC4 on request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GNET.Common;
using GNET.Common.Security;
using GNET.IO;

namespace GameServer
{
    public class Link
    {
        private readonly Socket socket;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();
        private Security isec = new Security();
        private Security osec = new Security();

        internal Link(Socket socket, string inSecurity, string outSecurity, Octets key)
        {
            this.socket = socket;
            stream = new NetworkStream(socket);
            if (inSecurity != null)
            {
                isec = Security.Create(inSecurity);
                isec.SetParameter(key);
            }
            if (outSecurity != null)
            {
                osec = Security.Create(outSecurity);
                osec.SetParameter(key);
            }
        }

        public void Send(Protocol p)
        {
            OctetsStream os = new OctetsStream();
            p.Encode(os);
            lock (sendLock)
            {
                osec.Update(os);
                socket.Send(os.buffer(), 0, os.size(), SocketFlags.None);
            }
        }

        public void Close()
        {
            socket.Close();
        }

        private byte[] Read(int n)
        {
            Octets o = new Octets(n).resize(n);
            stream.ReadExactly(o.buffer(), 0, n);
            return isec.Update(o).buffer();
        }

        private uint ReadCompact()
        {
            byte b = Read(1)[0];
            if ((b & 0xe0) == 0xe0)
            {
                byte[] v = Read(4);
                return (uint)(v[0] << 24 | v[1] << 16 | v[2] << 8 | v[3]);
            }
            if ((b & 0xc0) == 0xc0)
            {
                byte[] v = Read(3);
                return (uint)((b & 0x1f) << 24 | v[0] << 16 | v[1] << 8 | v[2]);
            }
            if ((b & 0x80) == 0x80)
                return (uint)((b & 0x3f) << 8 | Read(1)[0]);
            return b;
        }

        internal bool ReadFrame(out int type, out OctetsStream data)
        {
            try
            {
                type = (int)ReadCompact();
                int size = (int)ReadCompact();
                data = new OctetsStream(new Octets(Read(size), 0, size));
                return true;
            }
            catch (Exception)
            {
                type = 0;
                data = null;
                return false;
            }
        }
    }

    public abstract class TcpServer : IDisposable
    {
        private readonly Socket listener;
        private readonly List<Link> links = new List<Link>();
        public string InSecurity;
        public string OutSecurity;
        public Octets Key = new Octets("root");
        public event Action<Link, int, OctetsStream> Received;

        protected TcpServer(int port)
        {
            listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            listener.Bind(new IPEndPoint(IPAddress.Loopback, port));
            listener.Listen(16);
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndPoint).Port; }
        }

        public Link[] Links
        {
            get { lock (links) return links.ToArray(); }
        }

        public void Broadcast(Protocol p)
        {
            foreach (Link link in Links)
                link.Send(p);
        }

        public void DropAll()
        {
            foreach (Link link in Links)
                link.Close();
        }

        public void Dispose()
        {
            listener.Close();
            DropAll();
        }

        protected virtual void OnAccept(Link link)
        {
        }

        protected abstract void OnProtocol(Link link, int type, OctetsStream data);

        private void Accept()
        {
            while (true)
            {
                Socket s;
                try
                {
                    s = listener.Accept();
                }
                catch (Exception)
                {
                    return;
                }
                s.NoDelay = true;
                Link link = new Link(s, InSecurity, OutSecurity, Key);
                lock (links)
                    links.Add(link);
                new Thread(() => Serve(link)) { IsBackground = true }.Start();
            }
        }

        private void Serve(Link link)
        {
            try
            {
                OnAccept(link);
                int type;
                OctetsStream data;
                while (link.ReadFrame(out type, out data))
                {
                    Action<Link, int, OctetsStream> received = Received;
                    if (received != null)
                        received(link, type, data);
                    OnProtocol(link, type, data);
                }
            }
            catch (Exception)
            {
            }
            lock (links)
                links.Remove(link);
            link.Close();
        }
    }
}
