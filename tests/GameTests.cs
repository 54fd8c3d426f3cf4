using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs as a player runs them from the start, scene by scene.</summary>
public class GameTests
{
	/// <summary>
	/// Checks activeSelf, so a panel under an inactive parent still counts as active.
	/// </summary>
	static bool Active(string name) { return Play.Find(name).activeSelf; }

	static bool Connected() { return Play.Until(() => Play.Printed("Connect Success!")); }

	[Fact]
	public void FirstStartShowsTheGalleryAndTheNextStartGoesStraightOn()
	{
		Play.Start("Gallary");
		Assert.True(Play.Until(() => Active("MainPanel")));
		Assert.True(Play.ServerPrinted("[web] /isbb"));
		Host.Click("Image2");
		Assert.True(Active("DlgPanel"));
		Assert.Equal("Image2", Play.Find("DlgView").GetComponent<Image>().sprite.name);
		Host.Click("CloseButton");
		Assert.False(Active("DlgPanel"));

		// Restoring the first run's prefs file makes the second start a repeat start, which must
		// skip the gallery.
		string prefs = PlayerPrefs.FilePath;
		Play.Start("Gallary");
		PlayerPrefs.FilePath = prefs;
		Assert.True(Play.Until(() => Host.Scene == "TCPGetIP"));
	}

	[Fact]
	public void BackendSayingOneSkipsTheGallery()
	{
		int web = Play.FreePort();
		using (new Servers(web, Play.FreePort(), Play.FreePort(), true))
		{
			Play.Start("Gallary");
			// Points the backend at the local server, which answers isbb with "1".
			WWWLocated.Instance.baseUrl = "http://127.0.0.1:" + web;
			Assert.True(Play.Until(() => Host.Scene == "TCPGetIP"));
		}
		Play.Start("Gallary");
		// Nothing listens on a free port, so the backend check fails and the gallery shows.
		WWWLocated.Instance.baseUrl = "http://127.0.0.1:" + Play.FreePort();
		Assert.True(Play.Until(() => Active("MainPanel")));
	}

	[Fact]
	public void AddressFetchStoresTheReplyLoadsTheGameAndConnects()
	{
		Play.Start("TCPGetIP");
		// Cleared first, so the assert proves the fetch stored the server's reply.
		TCPIpGet.ajaxIP = string.Empty;
		Assert.True(Play.Until(() => Host.Scene == "Game"));
		Assert.Equal("127.0.0.1", TCPIpGet.ajaxIP);
		Assert.True(Connected());
		Assert.True(GameInfo.Instance.heartBeatOn);
		Assert.True(Play.ServerPrinted("[game] client connected"));
	}

	[Fact]
	public void AddressFetchErrorStaysInTheScene()
	{
		Play.Start("TCPGetIP");
		WWWLocated.Instance.baseUrl = "http://127.0.0.1:" + Play.FreePort();
		// Waits for an error line that has text after the seven-character "error:?" prefix.
		Assert.True(Play.Until(() => Host.Output.Any(l => l.StartsWith("error:?") && l.Length > 7)));
		Play.Frames(0.5f);
		Assert.Equal("TCPGetIP", Host.Scene);
	}

	[Fact]
	public void ConnectFailureLoadsNetError()
	{
		// Nothing listens on this port, so the connection fails.
		Play.Start("Game", Play.FreePort());
		Assert.True(Play.Until(() => Host.Scene == "NetError"));
		Assert.True(Play.Printed("Coonection Socket Exception Error"));
		Assert.False(GameInfo.Instance.heartBeatOn);

		Play.Start("Game", Play.FreePort());
		// Adds a second IPList with the working port. The client must then connect and stay in
		// "Game".
		var working = Play.Find("Global").AddComponent<IPList>();
		working.port = Play.GamePort;
		working.use = true;
		Assert.True(Connected());
		Play.Frames(0.5f);
		Assert.Equal("Game", Host.Scene);
	}

	[Fact]
	public void HeartbeatsEveryThreeSecondsAndEachPacketReachesEveryHandler()
	{
		Play.Start("Game");
		var first = Play.Find("Global").AddComponent<PacketRecorder>();
		var second = Play.Find("Global").AddComponent<PacketRecorder>();
		Assert.True(Connected());
		// The first reply arrives within 1 s, none comes in the next 2.5 s, and the second arrives
		// within 2 s more. That is a period of about three seconds.
		Assert.True(Play.Until(() => first.protocols.Count == 1, 1f));
		Play.Frames(2.5f);
		Assert.Single(first.protocols);
		Assert.True(Play.Until(() => first.protocols.Count == 2, 2f));
		// 98 is the server's answer to connection check 97, which has a 2-byte body.
		Assert.Equal(new uint[] { 98, 98 }, first.protocols);
		Assert.Equal(first.protocols, second.protocols);
		Assert.True(Play.ServerPrinted("[game] protocol 97, 2 bytes"));
	}

	[Fact]
	public void LostConnectionLoadsNetErrorWhichQuits()
	{
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Play.Start("Game", ((IPEndPoint)server.LocalEndpoint).Port);
		Assert.True(Connected());
		// The server accepts and closes at once, which the client sees as a lost connection.
		server.AcceptTcpClient().Close();
		server.Stop();
		Assert.True(Play.Until(() => Host.Scene == "NetError"));
		// NetError must still be running after 2.5 s and quit later on its own.
		Play.Frames(2.5f);
		Assert.False(Host.HasQuit);
		Assert.True(Play.Until(() => Host.HasQuit));
	}

	[Fact]
	public void EscapeQuitsNetErrorAtOnce()
	{
		Play.Start("NetError");
		Play.Frames(0.1f);
		Host.PressKey(KeyCode.Escape);
		// One frame after Escape must be enough to quit.
		Host.Step(0.02f);
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void FocusAwayOverFiftySecondsMarksTheSessionErrored()
	{
		Play.Start("Game");
		Assert.True(Connected());
		Host.SetFocus(false);
		Host.SetFocus(true);
		Play.Frames(0.2f);
		Assert.False(ClientSession.Instance.GetError());

		Host.SetFocus(false);
		int frame = Time.frameCount;
		Play.Frames(0.2f);
		// No frame runs while focus is away.
		Assert.Equal(frame, Time.frameCount);
		var main = Play.Find("Global").GetComponent<TCPMainSimple>();
		// Moves the private startDate back 51 s, so that regaining focus counts as over fifty
		// seconds away. The string must match the field's name.
		typeof(TCPMainSimple).GetField("startDate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, DateTime.Now.AddSeconds(-51));
		Host.SetFocus(true);
		Assert.True(ClientSession.Instance.GetError());
		Assert.True(Play.Until(() => Host.Scene == "NetError"));
	}

	[Fact]
	public void QuitIsCancelledOnceToLeaveTheRoomAndLogOut()
	{
		Play.Start("Game");
		Assert.True(Connected());
		GameInfo.Instance.roomID = 7;
		// The first quit is cancelled. The app quits only after the spin log, room out and logout
		// calls.
		Application.Quit();
		Host.Step(0.02f);
		Assert.False(Host.HasQuit);
		Assert.True(Play.Until(() => Host.HasQuit));
		// A normal quit sends yeyak=0. The reserved exit below sends yeyak=1.
		Assert.True(Play.ServerPrinted("[web] /spinlog?user_id=player1&room_id=7"));
		Assert.True(Play.ServerPrinted("[web] /roomout?user_id=player1&room_id=7&yeyak=0"));
		Assert.True(Play.ServerPrinted("[web] /logout?user_id=player1"));
		Assert.Equal(-1, GameInfo.Instance.roomID);
		// The host has quit, so this waits on the server thread's log instead of stepping frames.
		Assert.True(SpinWait.SpinUntil(() => Play.ServerPrinted("[game] client left"), 2000));
	}

	[Fact]
	public void ReservedExitLeavesTheRoomAndGoesToTheLobby()
	{
		Play.Start("Game");
		var packets = Play.Find("Global").AddComponent<PacketRecorder>();
		Assert.True(Connected());
		GameInfo.Instance.roomID = 3;
		Host.Click("ExitButton");
		Assert.True(Active("ExitPanel"));
		Host.Click("ExitCancel");
		Assert.False(Active("ExitPanel"));
		Host.Click("ExitButton");
		Host.Click("ReservedExit");
		Assert.True(Play.Until(() => Host.Scene == "LobbyMain"));
		Assert.True(Play.ServerPrinted("[web] /spinlog?user_id=player1&room_id=3"));
		Assert.True(Play.ServerPrinted("[web] /roomout?user_id=player1&room_id=3&yeyak=1"));
		Assert.Equal(-1, GameInfo.Instance.roomID);
		Assert.True(Play.Until(() => packets.protocols.Contains(29u), 1f));
		// Room out goes to the game server as protocol 28 with a 4-byte body, and the server
		// replies 29.
		Assert.True(Play.ServerPrinted("[game] protocol 28, 4 bytes"));
	}

	[Fact]
	public void ExitGoesToTheLobbyAfterFiveFailedTriesWhenTheBackendIsDown()
	{
		Play.Start("Game");
		Assert.True(Connected());
		GameInfo.Instance.roomID = 3;
		// Backend on a port with no listener. The 30 s allowance covers the five failed tries
		// before the lobby loads.
		WWWLocated.Instance.baseUrl = "http://127.0.0.1:" + Play.FreePort();
		Host.Click("ExitButton");
		Host.Click("ExitOK");
		Assert.True(Play.Until(() => Host.Scene == "LobbyMain", 30f));
		Assert.Equal(-1, GameInfo.Instance.roomID);
	}

	[Fact]
	public void ErrorAndMoneyWindowsOpenAndTheRootClosesEveryPanel()
	{
		Play.Start("Game");
		Play.Frames(0.1f);
		Host.Click("SubMenuButton");
		Host.Click("NetworkErrorButton");
		Host.Click("MoneyLeakButton");
		Assert.True(Active("NetworkErrorPanel") && Active("MoneyLeakPanel"));
		Host.Click("MoneyLeakOK");
		Assert.False(Active("NetworkErrorPanel") || Active("MoneyLeakPanel") || Active("SubMenuPanel"));
	}

	[Fact]
	public void SpinKeySpinsFourReelsThatStopOnTheResultAndCharges50()
	{
		Play.Start("Game");
		Play.Frames(0.1f);
		var coin = Play.Find("Coin").GetComponent<Text>();
		var reels = Enumerable.Range(0, 4).Select(i => Play.Find("Reel" + i).GetComponent<STReelOneCtrl>()).ToArray();
		Host.Click("RunButton");
		Assert.True(Play.Printed("[sound] button_click"));
		Assert.True(reels.All(r => r.GetAction()));
		Play.Frames(0.05f);
		// The display moves toward the new total over frames: 9,996 shortly after the press, and
		// 9,950 once the reels stop.
		Assert.Equal("9,996", coin.text);

		int multi = int.Parse(Play.Find("Multi").GetComponent<Text>().text);
		var backs = new[] { Color.white, Color.green, new Color(0.1647059f, 0.1647059f, 0.9215687f), new Color(1.0f, 0.3098039f, 0.3098039f) };
		// Multipliers 1, 2, 3 and 5 map in order to white, green, blue and red backgrounds.
		Assert.Equal(backs[Array.IndexOf(new[] { 1, 2, 3, 5 }, multi)], Play.Find("BackColor").GetComponent<Image>().color);

		Assert.True(Play.Until(() => reels.All(r => !r.GetAction()), 4f));
		Assert.Equal("9,950", coin.text);
		Assert.Equal(9950, MyInfo.Instance.GetCoin());
		foreach (var reel in reels)
		{
			var symbols = reel.transform.Cast<Transform>().Select(t => t.GetComponent<Image>()).ToList();
			for (int row = 0; row < 3; row++)
			{
				// The three shown rows sit at y = -236, 0 and 236, each within 5 units.
				var shown = symbols.OrderBy(s => Math.Abs(s.rectTransform.anchoredPosition.y - (row - 1) * 236f)).First();
				Assert.InRange(shown.rectTransform.anchoredPosition.y, (row - 1) * 236f - 5f, (row - 1) * 236f + 5f);
				Assert.Equal("symbol" + reel.GetLastNumber(row), shown.sprite.name);
			}
		}
	}

	[Fact]
	public void AutoSpinChainsSpinsUntilToggledAndTheSubMenuToggles()
	{
		Play.Start("Game");
		Play.Frames(0.1f);
		Host.Click("SpinButton");
		Assert.Equal("Stop", Play.Find("SpinLabel").GetComponent<Text>().text);
		// 10,000 minus two spins of 50 gives 9,900.
		Assert.True(Play.Until(() => MyInfo.Instance.GetCoin() == 9900, 10f));
		Host.Click("SpinButton");
		Assert.Equal("Start", Play.Find("SpinLabel").GetComponent<Text>().text);
		Assert.Equal("spin_start", Play.Find("SpinButton").GetComponent<Image>().sprite.name);
		// Once auto spin is off, no further spin may start in the next 8 s.
		Play.Frames(8f);
		Assert.Equal(9900, MyInfo.Instance.GetCoin());

		Host.Click("SubMenuButton");
		Assert.True(Active("SubMenuPanel"));
		Host.Click("SubMenuButton");
		Assert.False(Active("SubMenuPanel"));
	}
}
