/*
 * Tests the GNET layer: OctetsStream marshaling and compact sizes, protocol frame decoding, the
 * compressing ARCFOUR security pair, and GameClient, PingClient and DirClient against a local
 * ZpsServer. The nested Client attaches a callback that queues each event code with its data, so a
 * test reads events in arrival order through Next with a 5-second timeout. When secure is set, the
 * callback installs ARCFOUR input and output security as soon as the session is added, matching a
 * server configured the same way. Each server binds port 0 and is disposed by a using block.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameServer;
using GNET;
using GNET.Common;
using GNET.Common.Security;
using GNET.IO;
using Xunit;

public class GnetTests
{
	class Client
	{
		public readonly GameClient gc = new GameClient();
		/// <summary>
		/// GameClient callbacks fill this queue, possibly on another thread; BlockingCollection
		/// lets the test wait on it.
		/// </summary>
		public readonly BlockingCollection<Tuple<int, object>> events = new BlockingCollection<Tuple<int, object>>();

		public Client(bool secure)
		{
			gc.Attach((data, s, code) =>
			{
				// Security is set before the event is queued, so everything after EVENT_ADDSESSION
				// on that session goes through ARCFOUR.
				if (code == (int)EVENT.EVENT_ADDSESSION && secure)
				{
					gc.SetISecurity(s, "ARCFOURSECURITY", new Octets("root"));
					gc.SetOSecurity(s, "ARCFOURSECURITY", new Octets("root"));
				}
				events.Add(Tuple.Create(code, data));
				return 0;
			});
		}

		public Tuple<int, object> Next()
		{
			Tuple<int, object> e;
			// Fails with a message rather than hanging when no event arrives within 5000 ms.
			Assert.True(events.TryTake(out e, 5000), "no event from GameClient");
			return e;
		}
	}

	[Fact]
	public void OctetsStreamRoundTripsEveryWidthAndStopsAtTheEnd()
	{
		OctetsStream os = new OctetsStream();
		os.marshal_byte(0xAB).marshal_sbyte(-5).marshal_boolean(true).marshal_short(-1234).marshal_ushort(65000)
			.marshal_int(int.MinValue).marshal_uint(uint.MaxValue).marshal_long(long.MinValue + 7).marshal_ulong(ulong.MaxValue - 3)
			.marshal_float(3.25f).marshal_double(-2.5e300).marshal_Octets(new Octets("héllo"));
		// The hex prefix pins the exact wire bytes of the leading fields, so a change in width or
		// byte order fails here even if the round trip below still agrees.
		Assert.StartsWith("ABFB01FB2EFDE880000000FFFFFFFF", Convert.ToHexString(os.array()));
		OctetsStream rs = OctetsStream.wrap(os);
		Assert.Equal(0xAB, rs.unmarshal_byte());
		Assert.Equal(-5, rs.unmarshal_sbyte());
		Assert.True(rs.unmarshal_boolean());
		Assert.Equal(-1234, rs.unmarshal_short());
		Assert.Equal(65000, rs.unmarshal_ushort());
		Assert.Equal(int.MinValue, rs.unmarshal_int());
		Assert.Equal(uint.MaxValue, rs.unmarshal_uint());
		Assert.Equal(long.MinValue + 7, rs.unmarshal_long());
		Assert.Equal(ulong.MaxValue - 3, rs.unmarshal_ulong());
		Assert.Equal(3.25f, rs.unmarshal_float());
		Assert.Equal(-2.5e300, rs.unmarshal_double());
		Assert.Equal("héllo", Encoding.UTF8.GetString(rs.unmarshal_Octets().getBytes()));
		// Once every field has been read, one more read must throw EndOfStreamException.
		Assert.Throws<EndOfStreamException>(() => rs.unmarshal_int());
	}

	[Fact]
	public void CompactSizesSwitchWidthAtTheirBoundaries()
	{
		// Unsigned widths by range: up to 0x7f is 1 byte, 0x80 to 0x3fff is 2, 0x4000 to
		// 0x1fffffff is 4, and from 0x20000000 it is 5. No value takes 3 bytes.
		uint[] u = { 0, 0x7f, 0x80, 0x3fff, 0x4000, 0x1fffffff, 0x20000000, uint.MaxValue };
		int[] ulen = { 1, 1, 2, 2, 4, 4, 5, 5 };
		for (int i = 0; i < u.Length; i++)
		{
			OctetsStream s = new OctetsStream().compact_uint32(u[i]);
			Assert.Equal(ulen[i], s.size());
			Assert.Equal(u[i], new OctetsStream(s).uncompact_uint32());
		}
		// Signed widths break at half those limits: 0x3f takes 1 byte but 0x40 takes 2. Negatives
		// behave the same way: -1 takes 1 byte, -0x40 takes 2, -0x2000 takes 4, and -0x10000000
		// and int.MinValue take 5.
		int[] v = { 0x3f, 0x40, 0x1fff, 0x2000, 0xfffffff, 0x10000000, int.MaxValue, -1, -0x40, -0x2000, -0x10000000, int.MinValue };
		int[] vlen = { 1, 2, 2, 4, 4, 5, 5, 1, 2, 4, 5, 5 };
		for (int i = 0; i < v.Length; i++)
		{
			OctetsStream s = new OctetsStream().compact_sint32(v[i]);
			Assert.Equal(vlen[i], s.size());
			Assert.Equal(v[i], new OctetsStream(s).uncompact_sint32());
		}
	}

	[Fact]
	public void DecodeWaitsForAWholeFrameAndRejectsBadOnes()
	{
		GNET.IO.Stream st = new GNET.IO.Stream(null);
		OctetsStream ok = new OctetsStream();
		new KeepAlive { code = 7 }.Encode(ok);
		// All but the last byte of a valid frame are inserted, so Decode returns null and waits
		// for more bytes.
		st.insert(0, ok.buffer(), 0, ok.size() - 1);
		Assert.Null(Protocol.Decode(st));
		// Appending the missing last byte completes the frame, which then decodes as the KeepAlive
		// with code 7.
		st.insert(st.size(), ok.buffer(), ok.size() - 1, 1);
		Assert.Equal(7, ((KeepAlive)Protocol.Decode(st)).code);
		// Each array is a malformed frame, which must raise ProtocolException rather than return
		// null.
		foreach (byte[] bad in new[] { new byte[] { 0x05, 0x00 }, new byte[] { 0x5A, 0x80, 0x20, 1, 2 }, new byte[] { 0x01, 0x02, 0x05, 0x00 } })
		{
			GNET.IO.Stream s = new GNET.IO.Stream(null);
			s.insert(0, bad, 0, bad.Length);
			Assert.Throws<ProtocolException>(() => Protocol.Decode(s));
		}
	}

	[Fact]
	public void CompressedArcfourKeepsItsStateAcrossMessages()
	{
		// Both ends use the same key. Each Update transforms m in place, and the 20 messages pass
		// through both sides in the same order, so their running state has to stay in step.
		Security c = Security.Create("COMPRESSARCFOURSECURITY");
		c.SetParameter(new Octets("root"));
		Security d = Security.Create("DECOMPRESSARCFOURSECURITY");
		d.SetParameter(new Octets("root"));
		int raw = 0, packed = 0;
		for (int i = 0; i < 20; i++)
		{
			// Each message repeats one short phrase 10+i times, giving the compressor plenty of
			// repetition.
			byte[] msg = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("ship " + (i % 3) + " fires; ", 10 + i)));
			Octets m = new Octets(msg);
			c.Update(m);
			packed += m.size();
			raw += msg.Length;
			d.Update(m);
			Assert.Equal(msg, m.array());
		}
		// Across all messages, the packed bytes must total less than a quarter of the raw bytes.
		Assert.True(packed < raw / 4);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void GameClientExchangesProtocolsAndReportsTheDroppedLink(bool secure)
	{
		using (ZpsServer zps = new ZpsServer(0))
		{
			if (secure)
			{
				zps.InSecurity = "ARCFOURSECURITY";
				zps.OutSecurity = "ARCFOURSECURITY";
			}
			BlockingCollection<Tuple<int, byte[]>> got = new BlockingCollection<Tuple<int, byte[]>>();
			zps.Received += (l, t, d) => got.Add(Tuple.Create(t, d.getBytes()));
			Client c = new Client(secure);
			c.gc.Connect("127.0.0.1", zps.Port);
			// The session is added first, and the server then sends a CommonData of protocol type
			// 1.
			Assert.Equal((int)EVENT.EVENT_ADDSESSION, c.Next().Item1);
			CommonData challenge = (CommonData)c.Next().Item2;
			Assert.Equal(1, challenge.getProtocolType());

			OctetsStream os = new OctetsStream();
			os.marshal_int(42).marshal_Octets(new Octets("broadside"));
			// Type 5000 carrying 42 and a string: the server must receive the same payload bytes,
			// and the echo must come back with the same type and the leading int.
			Assert.True(c.gc.SendProtocol(new CommonData(5000, os)));
			Tuple<int, byte[]> r;
			Assert.True(got.TryTake(out r, 5000));
			Assert.Equal(5000, r.Item1);
			Assert.Equal(os.array(), r.Item2);
			CommonData echo = (CommonData)c.Next().Item2;
			Assert.Equal(5000, echo.getProtocolType());
			Assert.Equal(42, echo.GetData().unmarshal_int());

			// Dropping every link on the server side surfaces on the client as EVENT_DELSESSION.
			zps.DropAll();
			Assert.Equal((int)EVENT.EVENT_DELSESSION, c.Next().Item1);
		}
	}

	[Fact]
	public void GameClientReportsDisconnectsAndARefusedConnect()
	{
		using (ZpsServer zps = new ZpsServer(0))
		{
			Client c = new Client(false);
			c.gc.Connect("127.0.0.1", zps.Port);
			// Skips the add-session event and the server's type-1 message.
			c.Next();
			c.Next();
			c.gc.Disconnect();
			Assert.Equal((int)EVENT.EVENT_DISCONNECT_ACTIVE, c.Next().Item1);
			// After an active disconnect, SendProtocol returns false.
			Assert.False(c.gc.SendProtocol(new ZMSKeepAlive()));
			// Binds and releases a free loopback port, so nothing listens there and the connect is
			// refused, giving EVENT_ABORTSESSION.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			c.gc.Connect("127.0.0.1", port);
			Assert.Equal((int)EVENT.EVENT_ABORTSESSION, c.Next().Item1);
		}
	}

	[Fact]
	public void PingClientMeasuresAPing()
	{
		using (ZpsServer zps = new ZpsServer(0))
		{
			BlockingCollection<object> got = new BlockingCollection<object>();
			PingClient.GetInstance().Attach((d, s, code) => { got.Add(d); return 0; });
			PingClient.GetInstance().Ping("127.0.0.1", zps.Port);
			object status;
			Assert.True(got.TryTake(out status, 5000));
			// The first callback payload is a ServerStatus whose ping must be within 0 to 1000.
			Assert.InRange(((ServerStatus)status).ping, 0u, 1000u);
		}
	}

	[Fact]
	public void StartFetchesAndInflatesTheDirectoryListsFromTheServerInTheSettings()
	{
		// Starting Lua runs the startup that fetches the directory lists; the version list is two
		// lines, each ending in a newline.
		TestGame.Lua();
		Assert.Equal(TestGame.DirServerList, DirClient.GetInstance().GetServerList());
		Assert.Equal("1.0.7\n1.0.6\n", DirClient.GetInstance().GetVersionList());
	}
}
