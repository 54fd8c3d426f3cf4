using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start's scenes against the stand-in servers, a frame at a time.</summary>
static class Play
{
	public static readonly int WebPort = FreePort(), GamePort = FreePort();
	public static readonly Servers Servers = new Servers(WebPort, GamePort, FreePort(), false);

	public static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>A fresh engine and game state, pointed at the stand-in servers, in the named scene.</summary>
	public static void Start(string scene, int gamePort = 0)
	{
		Host.Reset();
		ClientSession.Instance.DisConnect();
		StreamClientSession.Instance.DisConnect();
		GameInfo.Instance.roomID = GameInfo.Instance.roomNum = -1;
		GameInfo.Instance.heartBeatOn = false;
		MyInfo.Instance.userID = "player1";
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		WWWLocated.Instance.baseUrl = "http://127.0.0.1:" + WebPort;
		TCPIpGet.ajaxIP = "127.0.0.1";
		Example.Scenes.Register(gamePort == 0 ? GamePort : gamePort);
		while (Servers.Printed.TryDequeue(out _)) { }
		Host.LoadScene(scene);
	}

	/// <summary>Steps 20 ms frames, pausing 4 ms each for real I/O, until done or the game time runs out.</summary>
	public static bool Until(Func<bool> done, float seconds = 10f)
	{
		for (float t = 0; t < seconds && !done(); t += 0.02f)
		{
			Host.Step(0.02f);
			Thread.Sleep(4);
		}
		return done();
	}

	public static void Frames(float seconds) { Until(() => false, seconds); }

	public static GameObject Find(string name) { return Host.Objects.First(o => o.name == name); }

	public static bool Printed(string text) { return Host.Output.Any(l => l.Contains(text)); }

	public static bool ServerPrinted(string text) { return Servers.Printed.Any(l => l.Contains(text)); }
}

/// <summary>A packet handler in the scene, as the game's own would be, that keeps what it is handed.</summary>
class PacketRecorder : TCPPacket
{
	public readonly System.Collections.Generic.List<uint> protocols = new System.Collections.Generic.List<uint>();

	public override void ReadPacket(uint protocol, byte[] packet, uint length) { protocols.Add(protocol); }
}
