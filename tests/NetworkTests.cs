using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>Packet builders, the sessions' framing and errors, and the camera stream.</summary>
public class NetworkTests
{
	/// <summary>
	/// Only the bytes written so far count, up to Position, not the whole Packets buffer.
	/// </summary>
	static byte[] Body(NStream s) { return s.Packets.Take(s.Position).ToArray(); }

	[Fact]
	public void PacketBuildersWriteTheirProtocolAndLayout()
	{
		// Each builder with the protocol number and fixed packet size it must report, whatever the
		// field contents.
		var builders = new (Func<NStream> build, uint protocol, uint size)[]
		{
			(() => WritePackets.WRITE_MSG_USERLOGIN_ANS(new S_MSG_USERLOGIN_ANS { answer = "ok" }), 6, 101),
			(() => WritePackets.WRITE_MSG_USERLOGOUT_REQ("id"), 5, 20),
			(() => WritePackets.WRITE_MSG_USERLOGOUT_ANS(1), 7, 1),
			(() => WritePackets.WRITE_MSG_GAMECHAT_ANS("hi"), 33, 128),
			(() => WritePackets.WRITE_MSG_TURNSTART_ANS(new S_MSG_TURNSTART_ANS { rell = new byte[9], eventOn = new byte[2], eventCount = new byte[4] }), 60, 46),
			(() => WritePackets.WRITE_MSG_EATCOIN_NTF(1), 65, 2),
			(() => WritePackets.WRITE_MSG_USERINFO_MONEY(new S_MSG_USERINFO_MONEY()), 64, 14),
			(() => WritePackets.WRITE_MSG_DOUBLEUP_REQ(1), 66, 2),
			(() => WritePackets.WRITE_MSG_DOUBLEUP_ANS(1), 67, 2),
			(() => WritePackets.WRITE_MSG_DOUBLEUP_RESULT(1, 1), 68, 4),
			(() => WritePackets.WRITE_MSG_CON_CHECK_REQ(0), 97, 2),
			(() => WritePackets.WRITE_MSG_CON_CHECK_ANS(1), 98, 1),
			(() => WritePackets.WRITE_MSG_ROOMIN_REQ(1), 301, 4),
			(() => WritePackets.WRITE_MSG_ROOMIN_ANS(new S_MSG_ROOMIN_ANS()), 300, 5),
			(() => WritePackets.WRITE_MSG_ROOMOUT_ANS(), 29, 0),
			(() => WritePackets.WRITE_REQUESTCHARGE_REQ("id"), 303, 20),
			(() => WritePackets.WRITE_MSG_REQUESTCHARGE_ANS(new S_MSG_REQUESTCHARGE_ANS { userid = "id" }), 302, 33),
			(() => WritePackets.WRITE_MSG_REQUESTCHARGE_NTF(1), 304, 1),
			(() => WritePackets.WRITE_MSG_GIFT2COIN_REQ(1, 2, 3, 4), 70, 16),
			(() => WritePackets.WRITE_MSG_GIFT2COIN_ANS(1), 71, 2),
			(() => WritePackets.WRITE_MSG_MONEY2COIN_REQ(1), 72, 4),
			(() => WritePackets.WRITE_MSG_MONEY2COIN_ANS(1, 2), 73, 8),
			(() => WritePackets.WRITE_MSG_PT_GAME_CHAT(new S_MSG_PT_GAME_CHAT { STR = "hi" }), 500, 130),
			(() => WritePackets.WRITE_MSG_PT_GAME_CHAT2(new S_MSG_PT_GAME_CHAT2()), 501, 200),
			(() => WritePackets.WRITE_MSG_PT_GAME_CHATALL(new S_MSG_PT_GAME_CHATALL { channel = new byte[10] }), 602, 174),
			(() => WritePackets.WRITE_MSG_PT_GAME_CHAT_USER(new S_MSG_PT_GAME_CHAT_USER()), 603, 168),
			(() => WritePackets.WRITE_MSG_PT_GAME_CHAT_P2PID(new S_MSG_PT_GAME_CHAT_P2PID()), 604, 34),
			(() => WritePackets.WRITE_MSG_PT_GAME_CHAT_USER2(new S_MSG_PT_GAME_CHAT_USER2()), 599, 166),
			(() => WritePackets.WRITE_MSG_PT_ROOM_IN_USER(new S_MSG_PT_ROOM_IN_USER()), 1602, 70),
			(() => WritePackets.WRITE_MSG_EATPOOL_NTF(1), 69, 1),
		};
		foreach (var b in builders)
		{
			var stream = b.build();
			Assert.Equal((b.protocol, b.size), (stream.Protocols, stream.PacketSize));
		}

		var login = WritePackets.WRITE_MSG_USERLOGIN_REQ("id", "pw", "ip");
		Assert.Equal((4u, 60u), (login.Protocols, login.PacketSize));
		// The id field is zero-padded, and the password begins at offset 20, so the id field is 20
		// bytes.
		Assert.Equal(new byte[] { (byte)'i', (byte)'d', 0, 0 }, Body(login).Take(4));
		Assert.Equal((byte)'p', login.Packets[20]);
		var turn = WritePackets.WRITE_MSG_TURNSTART_REQ(new S_MSG_TURNSTART_REQ { roomNo = "12", bet = 258, coin = -1, step = 3, hold = new byte[] { 1, 2, 3 }, linebet = new byte[] { 4, 5, 6, 7, 8, 9, 10, 11 } });
		Assert.Equal(59u, turn.Protocols);
		// Layout: roomNo in 5 bytes, then bet 258 as 2,1, coin -1 as 255,255, step 3 as 3,0, then
		// the 3 hold bytes and the 8 linebet bytes, 22 bytes in all.
		Assert.Equal(new byte[] { 49, 50, 0, 0, 0, 2, 1, 255, 255, 3, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, Body(turn));
		var room = WritePackets.WRITE_MSG_ROOMOUT_REQ(0x01020304);
		// Integers go out little-endian: 0x01020304 becomes 4,3,2,1.
		Assert.Equal(new byte[] { 4, 3, 2, 1 }, Body(room));
		// A 200-character chat still yields the fixed 128-byte size, so longer text is cut to the
		// field.
		var chat = WritePackets.WRITE_MSG_GAMECHAT_REQ(new string('x', 200));
		Assert.Equal((32u, 128u), (chat.Protocols, chat.PacketSize));
		var user = WritePackets.WRITE_MSG_PT_GAME_CHAT_USER("a", "b", 1, 2, 3, 4);
		Assert.Equal((603u, 168u), (user.Protocols, user.PacketSize));
		var roomIn = WritePackets.WRITE_MSG_PT_ROOM_IN_USER(1, 2, "u", "n", 3);
		Assert.Equal((1602u, 70u), (roomIn.Protocols, roomIn.PacketSize));
	}

	[Fact]
	public void SessionJoinsSplitPacketsSplitsJoinedOnesAndALostPeerSetsTheError()
	{
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		var session = new ClientSession();
		Assert.True(session.ConnectWithTimeout("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, 1000, false));
		using (var peer = server.AcceptTcpClient())
		{
			var wire = peer.GetStream();
			// Two frames back to back, each a 2-byte length and a 2-byte protocol, both
			// little-endian, then the body: length 2, protocol 98, body 7,8; then length 1,
			// protocol 29, body 9.
			byte[] two = { 2, 0, 98, 0, 7, 8, 1, 0, 29, 0, 9 };
			// Only 3 bytes arrive, less than a header, so no packet may be read yet.
			wire.Write(two, 0, 3);
			// The pause lets the bytes reach the socket before OnRead polls it.
			Thread.Sleep(50);
			session.OnRead();
			Assert.False(session.ReadPacketProtocol());
			wire.Write(two, 3, two.Length - 3);
			Thread.Sleep(50);
			session.OnRead();
			Assert.True(session.ReadPacketProtocol());
			Assert.Equal((98u, 2u), (session.outProtocol, session.outPacketLength));
			Assert.Equal(new byte[] { 7, 8 }, session.outData);
			Assert.True(session.ReadPacketProtocol());
			Assert.Equal(29u, session.outProtocol);
			Assert.Equal(new byte[] { 9 }, session.outData);
			// Both frames are consumed, and nothing is left over.
			Assert.False(session.ReadPacketProtocol());

			// Only the given length, 2, of the 3 data bytes is framed and sent.
			session.WritePacket(97, new byte[] { 0, 0, 5 }, 2);
			var sent = new byte[6];
			wire.ReadExactly(sent, 0, 6);
			Assert.Equal(new byte[] { 2, 0, 97, 0, 0, 0 }, sent);
			Assert.False(session.GetError());
		}
		// Leaving the using block closed the peer; the next read must see that and set the error.
		Thread.Sleep(50);
		session.OnRead();
		Assert.True(session.GetError());
		server.Stop();
	}

	[Fact]
	public void RefusedConnectionThrowsAndTheStreamSessionSaysFalse()
	{
		// No one listens on this port, so the connect is refused.
		int port = Play.FreePort();
		Assert.Throws<SocketException>(() => new ClientSession().ConnectWithTimeout("127.0.0.1", port, 1000, false));
		Assert.False(new StreamClientSession().ConnectToServer("127.0.0.1", port, false));
	}

	/// <summary>
	/// Channels may drift after decoding, so a colour matches when the summed difference is below
	/// 0.3.
	/// </summary>
	static bool Near(Color a, Color b) { return Math.Abs(a.r - b.r) + Math.Abs(a.g - b.g) + Math.Abs(a.b - b.b) < 0.3f; }

	[Fact]
	public void CameraStreamPicturesAreDecodedIntoTheTexture()
	{
		using (var servers = new Servers(Play.FreePort(), Play.FreePort(), 3000, false))
		{
			Play.Start("Stream");
			var tex = Play.Find("Stream").GetComponent<WebcamTex>().tex;
			var bars = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(0, 1, 1), new Color(1, 0, 1) };
			// Waits until every one of the six bars shows somewhere in the texture.
			Assert.True(Play.Until(() => { var pixels = tex.GetPixels(); return bars.All(c => pixels.Any(p => Near(p, c))); }));
			Assert.Contains("[stream] protocol 12, 2 bytes", servers.Printed);
			// The heartbeat is only checked after just over three seconds of frames.
			Play.Frames(3.1f);
			Assert.True(SpinWait.SpinUntil(() => servers.Printed.Contains("[stream] heartbeat"), 2000));
			StreamClientSession.Instance.DisConnect();
			Assert.True(SpinWait.SpinUntil(() => servers.Printed.Contains("[stream] viewer left"), 2000));
		}
	}

	[Fact]
	public void StreamWithoutAServerSaysSoAndOkQuits()
	{
		Play.Start("Stream");
		Play.Frames(0.1f);
		// With no server the scene shows this label instead of the picture.
		Assert.True(Play.Printed("[gui] Label: Not Connect To Server"));
		Host.Click("OK");
		Host.Step(0.02f);
		Assert.True(Host.HasQuit);
	}
}
