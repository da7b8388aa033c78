/*
 * Drives three network sessions end to end from Lua against in-process test servers, and drives
 * the RUDP client directly from C#. The Lua tests share two helpers. Collect ticks a session and
 * appends its pending protocols to a table. Until polls a Lua condition across engine frames. The
 * Room helper builds a RoomSession whose private NetMan is replaced by a RoomServerClient, so the
 * C# tests can tick the client and read its protocols without Lua.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using GameServer;
using GNET;
using GNET.Common;
using Xunit;

public class SessionTests
{
	/// <summary>
	/// collect ticks by 0.03 and appends each GetProtocols entry. Entries come in pairs of protocol
	/// id then payload, so each protocol adds two, as the counts 2, 4 and 8 below assume.
	/// </summary>
	const string Collect = "function collect(s, got) s:Tick(0.03) local list = s:GetProtocols() for i = 1, #list do got[#got + 1] = list[i] end return got end\n";

	static void Lua(string chunk)
	{
		Assert.True(TestGame.Lua().DoString(chunk));
	}

	static bool Until(string luaCondition, Func<bool> done = null)
	{
		// Sleeps 4 ms per frame so socket threads can make progress, for at most 500 frames. The
		// optional done check lets a test also wait for server-side state.
		return TestGame.TickUntil(() => { Thread.Sleep(4); return TestGame.LuaString(luaCondition) == "true" && (done == null || done()); }, 500);
	}

	[Fact]
	public void GameSessionFromLuaConnectsExchangesProtocolsThroughTickAndReportsTheDroppedLink()
	{
		using (ZpsServer server = new ZpsServer(0))
		{
			BlockingCollection<Tuple<int, int>> received = new BlockingCollection<Tuple<int, int>>();
			// Records each protocol's type and the first int of its payload.
			server.Received += (l, t, d) => received.Add(Tuple.Create(t, d.unmarshal_int()));
			Lua(Collect + "zpsLog, zpsGot = {}, {}\n" +
				"function OnConnect() zpsLog[#zpsLog + 1] = 'connect' end\n" +
				"function OnDisConnect(code) zpsLog[#zpsLog + 1] = 'disconnect ' .. code end\n" +
				"zps = ECGameSession.Instance() zps:ConnectToServer('127.0.0.1', " + server.Port + ", 'captain', 'pw')");
			// After connecting, the session receives one protocol (id 1) before the test sends
			// anything, so the first two entries are that id and its payload.
			Assert.True(Until("#collect(zps, zpsGot) == 2 and zpsLog[1] == 'connect'"));
			Lua("local os = OctetsStream.OctetsStream() os:marshal_int(42) os:marshal_Octets(Octets.fromString('ahoy')) zps:SendLuaProtocol(5000, os)");
			Tuple<int, int> r;
			Assert.True(received.TryTake(out r, 5000));
			Assert.Equal(Tuple.Create(5000, 42), r);
			// Protocol 5000 comes back carrying the same 42 and 'ahoy', as entries 3 and 4 show
			// below.
			Assert.True(Until("#collect(zps, zpsGot) == 4"));
			Assert.Equal("1 userdata 5000 userdata", TestGame.LuaString("zpsGot[1] .. ' ' .. type(zpsGot[2]) .. ' ' .. zpsGot[3] .. ' ' .. type(zpsGot[4])"));
			Assert.Equal("42 ahoy", TestGame.LuaString("(function() local os = OctetsStream.wrap(zpsGot[4]) return os:unmarshal_int() .. ' ' .. os:unmarshal_Octets():getBytes() end)()"));

			server.DropAll();
			// Dropping every link on the server reaches Lua as OnDisConnect with code 2.
			Assert.True(Until("collect(zps, zpsGot) and zpsLog[2] == 'disconnect 2'"));
		}
	}

	[Fact]
	public void RoomSessionTcpFromLuaDeliversOnlyMessagesAndReconnects()
	{
		// Both server directions use ARCFOURSECURITY, matching the two RoomSessionTcp flags the
		// Lua chunk sets before connecting.
		using (ZmsServer server = new ZmsServer(0) { InSecurity = "ARCFOURSECURITY", OutSecurity = "ARCFOURSECURITY" })
		{
			string connect = "'127.0.0.1', " + server.Port + ", 'captain', 'pw')";
			// OnConnectZMSTcp sends 'aboard' as soon as the link opens. spin ticks the session in
			// a tight Lua loop, without engine frames, until the log reaches n entries or 5
			// seconds pass.
			Lua(Collect + "zmsLog, zmsGot = {}, {}\n" +
				"function OnConnectZMSTcp() zmsLog[#zmsLog + 1] = 'connect' zms:SendLuaProtocol(0, Octets.fromString('aboard'), 76) end\n" +
				"function OnDisConnectZMSTcp(code) zmsLog[#zmsLog + 1] = 'disconnect ' .. code end\n" +
				"function spin(n) local t = os.clock() while #zmsLog < n and os.clock() - t < 5 do zms:Tick(0) end end\n" +
				"RoomSessionTcp.siRoomTcpSecurity = true RoomSessionTcp.soRoomTcpSecurity = true\n" +
				"zms = RoomSessionTcp.Instance() zms:ConnectToServer(" + connect + " spin(1)");
			Assert.True(Until("collect(zms, zmsGot) and zmsLog[1] == 'connect'"));
			Lua("zms:SendKeepAlive(false) zms:SendLuaProtocol(0, Octets.fromString('hello'), 77)");
			// The keepalive adds nothing to GetProtocols. The four entries are ids 76 and 77, each
			// followed by its payload.
			Assert.True(Until("#collect(zms, zmsGot) >= 4"));
			Assert.Equal("4 76 aboard 77 hello", TestGame.LuaString("#zmsGot .. ' ' .. zmsGot[1] .. ' ' .. zmsGot[2]:getBytes() .. ' ' .. zmsGot[3] .. ' ' .. zmsGot[4]:getBytes()"));

			// Reconnecting runs OnConnectZMSTcp again and resends 'aboard'. With 'again' that
			// makes two more pairs, so entries 6 and 8 hold their payloads.
			Lua("zms:ReConnectToServer(" + connect + " spin(2)");
			Assert.True(Until("collect(zms, zmsGot) and #zmsLog == 2"));
			Assert.Equal("connect", TestGame.LuaString("zmsLog[2]"));
			Lua("zms:SendLuaProtocol(0, Octets.fromString('again'), 78)");
			Assert.True(Until("#collect(zms, zmsGot) == 8 and zmsGot[6]:getBytes() .. zmsGot[8]:getBytes() == 'aboardagain'"));

			server.DropAll();
			Assert.True(Until("collect(zms, zmsGot) and zmsLog[3] == 'disconnect 2'"));
		}
	}

	[Fact]
	public void RoomSessionFromLuaExchangesOverRudpAndReportsTheServersCloseAndARefusedConnect()
	{
		// The server compresses and encrypts only its outgoing traffic here.
		using (RoomServer server = new RoomServer(0) { OutSecurity = "COMPRESSARCFOURSECURITY" })
		{
			Lua(Collect + "roomLog, roomGot = {}, {}\n" +
				"function OnDisConnectRoom(code, status) roomLog[#roomLog + 1] = code .. ' ' .. status end\n" +
				"room = RoomSession.Instance() room:ConnectToServer('127.0.0.1', " + server.Port + ", 'captain', 'pw')");
			// GetPintTime falls below 99999 once a round trip has been measured, which serves as
			// the sign that the link is up.
			Assert.True(Until("collect(room, roomGot) and room:GetPintTime() < 99999"));
			Lua("room:SendLuaProtocol(0, Octets.fromString('broadside'), 5000) room:SendLuaProtocol(1, Octets.fromString('smoke'), 5001)");
			Assert.True(Until("#collect(room, roomGot) == 4"));
			// The two sends may arrive in either order, so id-payload pairs are sorted before
			// comparing.
			Assert.Equal("5000 broadside,5001 smoke", TestGame.LuaString("(function() local t = {} for i = 1, #roomGot, 2 do t[#t + 1] = roomGot[i] .. ' ' .. roomGot[i + 1]:getBytes() end table.sort(t) return table.concat(t, ',') end)()"));

			int sid = RoomSession.Instance().LinkID;
			server.Close(sid);
			// Closing from the server reaches Lua as code 1, status 65536. The test also waits
			// until the server logs the session closed.
			Assert.True(Until("collect(room, roomGot) and roomLog[1] == '1 65536'", () => server.Events.Contains("closed " + sid)));
			string[] ev = server.Events;
			// The upper bound is one below FIN's index, so FINACK must be logged, and logged
			// before FIN.
			Assert.InRange(Array.IndexOf(ev, "recv " + sid + " FINACK"), 0, Array.IndexOf(ev, "recv " + sid + " FIN") - 1);

			// Binding a UDP socket to port 0 and then closing it yields a port with nothing
			// listening, so the connect below fails.
			Socket dead = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			dead.Bind(new IPEndPoint(IPAddress.Loopback, 0));
			int deadPort = ((IPEndPoint)dead.LocalEndPoint).Port;
			dead.Close();
			Lua("room:ConnectToServer('127.0.0.1', " + deadPort + ", 'captain', 'pw')");
			Assert.True(Until("collect(room, roomGot) and #roomLog == 2"));
			Assert.StartsWith("2 ", TestGame.LuaString("roomLog[2]"));
		}
	}

	/// <summary>
	/// Test fixture owning a room server and a session wired to a RoomServerClient. Until collects
	/// each received protocol as UTF-8 text into got.
	/// </summary>
	class Room : IDisposable
	{
		public readonly RoomServer server = new RoomServer(0) { OutSecurity = "COMPRESSARCFOURSECURITY" };
		public readonly RoomSession rs = new RoomSession { UserName = "captain" };
		public readonly RoomServerClient net;
		public readonly List<string> got = new List<string>();

		public Room()
		{
			net = new RoomServerClient(rs);
			// Reflection overwrites RoomSession's private NetMan field so the session uses this
			// client. If that field is renamed, GetField returns null and this line throws.
			typeof(RoomSession).GetField("NetMan", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rs, net);
		}

		public void Connect()
		{
			// InitClient takes the user name and host as Octets plus address and port. Connect
			// then waits up to 3 seconds for IsConnected.
			net.InitClient(IOMan.Instance, new Octets(rs.UserName), new Octets("127.0.0.1"), "127.0.0.1", (ushort)server.Port);
			Assert.True(Until(() => rs.IsConnected));
		}

		public bool Until(Func<bool> condition)
		{
			Stopwatch sw = Stopwatch.StartNew();
			// Ticks every 2 ms for up to 3000 ms. The final re-check makes a timeout return false.
			while (!condition() && sw.ElapsedMilliseconds < 3000)
			{
				net.Tick();
				got.AddRange(rs.GetProtocols().Select(o => Encoding.UTF8.GetString(o.buffer(), 0, o.size())));
				Thread.Sleep(2);
			}
			return condition();
		}

		public void Dispose()
		{
			server.Dispose();
		}
	}

	[Fact]
	public void RoomServerClientKeepsReliableOrderDeliversUnreliableMeasuresRttAndRetransmitsALostDatagram()
	{
		using (Room r = new Room())
		{
			r.Connect();
			Assert.Contains("open " + r.rs.LinkID + " captain", r.server.Events);
			// 200 messages of growing size, from about 10 to 2000 characters. They must arrive
			// exactly in send order.
			string[] reliable = Enumerable.Range(0, 200).Select(i => "reliable " + i + new string('x', i * 10)).ToArray();
			foreach (string m in reliable)
				r.net.SendReliable(new Octets(m));
			Assert.True(r.Until(() => r.got.Count == reliable.Length));
			Assert.Equal(reliable, r.got);
			r.got.Clear();

			for (int i = 0; i < 5; i++)
				r.net.SendUnReliable(new Octets("unreliable " + i));
			Assert.True(r.Until(() => r.got.Count == 5));
			// Unreliable messages are compared sorted because only their delivery is checked, not
			// their order.
			Assert.Equal(Enumerable.Range(0, 5).Select(i => "unreliable " + i), r.got.OrderBy(s => s));
			Assert.InRange(r.net.GetRoundTripTime(r.rs.LinkID), 1, 1000);
			// A link id that is not open reports 99999 instead of a round-trip time.
			Assert.Equal(99999, r.net.GetRoundTripTime(r.rs.LinkID + 1000));
			r.got.Clear();

			// The server drops one reliable datagram and counts it in Dropped. The message still
			// arrives once, so the client resent it.
			r.server.DropReliable = 1;
			r.net.SendReliable(new Octets("lost once"));
			Assert.True(r.Until(() => r.got.Count == 1));
			Assert.Equal("lost once", r.got[0]);
			Assert.Equal(1, r.server.Dropped);
		}
	}

	[Fact]
	public void RoomServerClientClosesWithFinFinAckAndReconnectsUnderANewSession()
	{
		using (Room r = new Room())
		{
			r.Connect();
			int sid = r.rs.LinkID;
			r.net.Disconnect();
			Assert.True(r.Until(() => r.server.Events.Contains("closed " + sid)));
			string[] ev = r.server.Events;
			int fin = Array.IndexOf(ev, "recv " + sid + " FIN"), finack = Array.IndexOf(ev, "recv " + sid + " FINACK");
			// Order in the server log must be FIN, then FINACK, then closed. After the close, the
			// old id reports 99999.
			Assert.True(fin >= 0 && fin < finack && finack < Array.IndexOf(ev, "closed " + sid));
			Assert.Equal(99999, r.net.GetRoundTripTime(sid));

			r.Connect();
			// A reconnect opens a new session with a different LinkID.
			Assert.NotEqual(sid, r.rs.LinkID);
			r.net.SendReliable(new Octets("after reconnect"));
			Assert.True(r.Until(() => r.got.Count == 1));
			Assert.Equal("after reconnect", r.got[0]);
		}
	}
}
