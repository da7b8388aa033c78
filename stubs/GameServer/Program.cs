// Stand-in launcher for the game's servers: starts the game, chat, directory and room stand-ins on 127.0.0.1 at the ports its command line gives, prints them and runs until stopped.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int zps = 0, zms = 0, dir = 0, room = 0;
            string serverList = "", version = "", versionList = "";
            bool secure = false;
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : "";
                switch (args[i])
                {
                    case "--zps": zps = int.Parse(value); i++; break;
                    case "--zms": zms = int.Parse(value); i++; break;
                    case "--dir": dir = int.Parse(value); i++; break;
                    case "--room": room = int.Parse(value); i++; break;
                    case "--serverlist": serverList = value; i++; break;
                    case "--version": version = value; i++; break;
                    case "--versionlist": versionList = value; i++; break;
                    case "--secure": secure = true; break;
                    default:
                        Console.Error.WriteLine("usage: GameServer [--zps PORT] [--zms PORT] [--dir PORT] [--room PORT] [--serverlist TEXT] [--version TEXT] [--versionlist TEXT] [--secure]");
                        return 2;
                }
            }
            ZpsServer zpsServer = new ZpsServer(zps);
            ZmsServer zmsServer = new ZmsServer(zms);
            DirServer dirServer = new DirServer(dir, serverList, version, versionList);
            RoomServer roomServer = new RoomServer(room) { OutSecurity = "COMPRESSARCFOURSECURITY" };
            if (secure)
            {
                zpsServer.InSecurity = zpsServer.OutSecurity = "ARCFOURSECURITY";
                zmsServer.InSecurity = zmsServer.OutSecurity = "ARCFOURSECURITY";
            }
            Console.WriteLine("zps 127.0.0.1:" + zpsServer.Port);
            Console.WriteLine("zms 127.0.0.1:" + zmsServer.Port);
            Console.WriteLine("dir 127.0.0.1:" + dirServer.Port);
            Console.WriteLine("room 127.0.0.1:" + roomServer.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
