// The start's scenes: the objects, components and field values that the Unity project's scenes
// would give, with blank placeholder sprites and clips.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Each scene is a builder that creates GameObjects and sets the fields their components would
	/// get from the editor. The builders are registered with Host under the names that scripts and
	/// the command line load.
	/// </summary>
	public static class Scenes
	{
		/// <summary>The textures the scenes made, for show to write out.</summary>
		public static readonly List<Texture2D> Textures = new List<Texture2D>();

		public static void Register(int gamePort)
		{
			Host.AddScene("Gallary", Gallary);
			// nextLevel "Game" must match a name registered in this method.
			Host.AddScene("TCPGetIP", () => { Obj("TCPGetIP").AddComponent<TCPIpGet>().nextLevel = "Game"; Label("Status", null, "Getting the server address..."); });
			// The lambda captures gamePort, so every load of Game gives IPList the same port.
			Host.AddScene("Game", () => Game(gamePort));
			Host.AddScene("LobbyMain", () => Label("Lobby", Obj("Canvas").transform, "Lobby"));
			Host.AddScene("NetError", () => { Obj("NetError").AddComponent<TcpNetError>(); Label("NetErrorText", null, "The connection to the server was lost."); });
			Host.AddScene("Stream", Stream);
		}

		/// <summary>
		/// Objects are parented before they are activated. Passing active false makes panels that
		/// start hidden until the code shows them.
		/// </summary>
		static GameObject Obj(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent);
			go.SetActive(active);
			return go;
		}

		static Sprite Sprite(string name) { return new Sprite { name = name }; }

		static AudioClip Clip(string name) { return new AudioClip { name = name }; }

		static Text Label(string name, Transform parent, string text)
		{
			var label = Obj(name, parent).AddComponent<Text>();
			label.text = text;
			return label;
		}

		/// <summary>
		/// The Image's sprite is named after the button. A Button component is added only when
		/// onClick is given, so callers that pass null can add their own Button or key listener
		/// instead.
		/// </summary>
		static GameObject Button(string name, Transform parent, UnityAction onClick)
		{
			var go = Obj(name, parent);
			go.AddComponent<Image>().sprite = Sprite(name);
			if (onClick != null) go.AddComponent<Button>().onClick.AddListener(onClick);
			return go;
		}

		static void Gallary()
		{
			var canvas = Obj("Canvas").transform;
			// MainPanel and DlgPanel start inactive; GallaryCtrl is given references to both and
			// switches them itself.
			var main = Obj("MainPanel", canvas, false);
			var images = Obj("Images", main.transform);
			var dlg = Obj("DlgPanel", canvas, false);
			var ctrl = Obj("Gallary").AddComponent<GallaryCtrl>();
			// Image1 to Image4 each get a Button component here, but no listener is added to it in
			// this method.
			for (int i = 1; i <= 4; i++) Button("Image" + i, images.transform, null).AddComponent<Button>();
			ctrl.mainPanel = main;
			ctrl.dlgPanel = dlg;
			ctrl.imgRoot = images.transform;
			ctrl.dlgView = Obj("DlgView", dlg.transform).AddComponent<Image>();
			Button("CloseButton", dlg.transform, ctrl.PressViewClose);
		}

		static void Game(int gamePort)
		{
			var global = Obj("Global");
			global.AddComponent<TCPMainSimple>();
			var ip = global.AddComponent<IPList>();
			ip.port = gamePort;
			// The port comes from --game-port, with a default of 9100, which is also the stub
			// server's default game port.
			ip.use = true;
			global.AddComponent<DisConnectUI>().skin = new GUISkin();
			global.AddComponent<CheckProcess>().productName = "Game";
			global.AddComponent<HeartBeatCtrl>();

			var ui = Obj("UI", Obj("Canvas").transform);
			var audio = ui.AddComponent<AudioSource>();
			Label("Score", Obj("WinPanel", ui.transform, false).transform, "0");
			var coins = Obj("Coins", ui.transform).transform;
			foreach (var name in new[] { "Gift", "Coin", "Money", "Multi", "Fev", "Room" }) Label(name, coins, string.Empty);
			Obj("SoundClipPack").AddComponent<SoundClipPack>().buttonClick = Clip("button_click");

			var games = Obj("Games").transform;
			var pack = Obj("ReelImgPack", games).AddComponent<STReelImagePack>();
			// Eleven symbol sprites, symbol0 to symbol10, indexed by their position in baseImg.
			pack.baseImg = new Sprite[11];
			for (int i = 0; i < 11; i++) pack.baseImg[i] = Sprite("symbol" + i);
			var reels = Obj("Reels", games);
			var slots = reels.AddComponent<STReelCtrl>();
			reels.AddComponent<STReelResultCode>();
			slots.backColorImg = Obj("BackColor", games).AddComponent<Image>();
			slots.resultLines = new[] { Obj("TopLine", games, false), Obj("MiddleLine", games, false), Obj("BottomLine", games, false) };
			// Index 0 is the start sprite and index 1 the stop sprite.
			slots.buttonSpr = new[] { Sprite("spin_start"), Sprite("spin_stop") };
			// The same Symbol template, with its Image, is handed to all four reels as
			// reelImgPref.
			var symbol = Host.Prefab(new GameObject("Symbol"));
			symbol.AddComponent<Image>();
			slots.reelCtrl = new STReelOneCtrl[4];
			for (int i = 0; i < 4; i++)
			{
				var reel = Obj("Reel" + i, reels.transform);
				reel.AddComponent<AudioSource>();
				slots.reelCtrl[i] = reel.AddComponent<STReelOneCtrl>();
				slots.reelCtrl[i].index = i;
				// This puts the reels at x positions 0, 236, 472 and 708.
				slots.reelCtrl[i].slotx = i * 236;
				slots.reelCtrl[i].reelImgPref = symbol;
				slots.reelCtrl[i].stopReel = Clip("reel_stop");
			}

			var exit = ui.AddComponent<UIExitPanel>();
			exit.mainPanel = Obj("ExitPanel", ui.transform, false);
			exit.networkErrorPanel = Obj("NetworkErrorPanel", ui.transform, false);
			exit.moneyLeakPanel = Obj("MoneyLeakPanel", ui.transform, false);
			slots.subMenuPanel = Obj("SubMenuPanel", ui.transform, false);
			var root = ui.AddComponent<UUIRootWindow>();
			// ResetPanel deactivates every panel listed here, so NetworkErrorOK and MoneyLeakOK
			// close all four panels, ExitPanel and SubMenuPanel included.
			root.panels = new[] { exit.mainPanel, exit.networkErrorPanel, exit.moneyLeakPanel, slots.subMenuPanel };

			var buttons = Obj("Buttons", ui.transform).transform;
			var spin = Button("SpinButton", buttons, slots.PressSpinButton);
			Label("SpinLabel", spin.transform, "Start");
			spin.AddComponent<KeyButtonListener>().audioSource = audio;
			// RunButton gets no onClick; instead its KeyButtonListener4 is given the reel
			// controller.
			var run = Button("RunButton", buttons, null).AddComponent<KeyButtonListener4>();
			run.audioSource = audio;
			run.slotCtrl = slots;
			Button("SubMenuButton", buttons, slots.PressSubMenu).AddComponent<KeyButtonListener2>().audioSource = audio;
			var open = Button("ExitButton", buttons, exit.WindowOpen).AddComponent<KeyButtonListener3>();
			open.audioSource = audio;
			open.audioClip = Clip("exit_open");

			Label("ExitText", exit.mainPanel.transform, "Leave the room?");
			Button("ExitOK", exit.mainPanel.transform, exit.PressExit).AddComponent<KeyButtonListener>().audioSource = audio;
			Button("ReservedExit", exit.mainPanel.transform, exit.PressReservedExit).AddComponent<KeyButtonListener>().audioSource = audio;
			Button("ExitCancel", exit.mainPanel.transform, exit.PressCancel).AddComponent<KeyButtonListener>().audioSource = audio;
			// The network-error and money-leak windows are opened from buttons inside the submenu.
			Button("NetworkErrorButton", slots.subMenuPanel.transform, exit.NetworkErrorWindowOpen);
			Button("MoneyLeakButton", slots.subMenuPanel.transform, exit.MoneyLeakWindowOpen);
			Label("NetworkErrorText", exit.networkErrorPanel.transform, "Network error.");
			Button("NetworkErrorOK", exit.networkErrorPanel.transform, root.ResetPanel);
			Label("MoneyLeakText", exit.moneyLeakPanel.transform, "Not enough money.");
			Button("MoneyLeakOK", exit.moneyLeakPanel.transform, root.ResetPanel);

			var bet = Obj("BetSlot", ui.transform).AddComponent<BetSlotCtrl>();
			bet.betSlot = bet.gameObject.AddComponent<Image>();
			bet.betSlotImg = new[] { Sprite("bet1"), Sprite("bet2"), Sprite("bet3"), Sprite("bet4"), Sprite("bet5") };
			var insert = Label("InsertCoin", ui.transform, "INSERT COIN").gameObject.AddComponent<CrBaseOnOff>();
			insert.limitTime = 1f;
			insert.action = true;
			var bonus = Label("BonusTime", ui.transform, "BONUS TIME").gameObject.AddComponent<CrBaseOnOff2>();
			bonus.limitTime = 1f;
			// Unlike InsertCoin, BonusTime also gets a limitCounter of 3.
			bonus.limitCounter = 3;
			bonus.action = true;
		}

		static void Stream()
		{
			var go = Obj("Stream");
			var cam = go.AddComponent<WebcamTex>();
			// This is the same 176x144 size that the stub stream server has ffmpeg encode. The
			// texture is added to Textures, so show writes it out as webcam.ppm.
			cam.tex = new Texture2D(176, 144) { name = "webcam" };
			Textures.Add(cam.tex);
			go.AddComponent<StreamMain>().webTex = cam;
		}
	}
}
