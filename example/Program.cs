// The start: builds the scenes, runs frames in real time and turns typed lines into input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		const string Help = "commands: click NAME (an object or a GUI button label), key Escape, focus off, focus on, show, quit";

		public static void Main(string[] args)
		{
			string first = "Gallary";
			int gamePort = 9100;
			for (int i = 0; i < args.Length; i++)
			{
				// The ++i takes the following word as the flag's value, so that word is not also
				// taken as the first scene's name.
				if (args[i] == "--web") WWWLocated.Instance.baseUrl = args[++i];
				else if (args[i] == "--game-port") gamePort = int.Parse(args[++i]);
				else first = args[i];
			}
			// Registers each builder under the scene name that Host.LoadScene is later given, so
			// it has to run before the first scene is loaded.
			Scenes.Register(gamePort);
			Console.WriteLine(Help);
			var typed = new ConcurrentQueue<string>();
			// Console.ReadLine blocks, so a separate thread reads lines into the concurrent queue
			// while the frame loop keeps running. IsBackground lets the process end while that
			// thread is still waiting for input.
			new Thread(() => { string line; while ((line = Console.ReadLine()) != null) typed.Enqueue(line); }) { IsBackground = true }.Start();
			Host.LoadScene(first);
			var clock = Stopwatch.StartNew();
			double last = 0;
			while (!Host.HasQuit)
			{
				string line;
				while (typed.TryDequeue(out line)) Command(line.Trim());
				double now = clock.Elapsed.TotalSeconds;
				// Passes the real seconds since the previous step, about 0.02 plus the time the
				// step itself took.
				Host.Step((float)(now - last));
				last = now;
				Thread.Sleep(20);
			}
		}

		static void Command(string line)
		{
			// Splits into at most two parts, so in "click Spin Button" the argument stays "Spin
			// Button".
			string[] words = line.Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
				// An empty or blank line is ignored instead of printing the help.
				case "": break;
				case "click": Host.Click(arg); break;
				case "key":
					KeyCode key;
					// Case is ignored, so "escape" works. A number such as "27" also parses, even
					// if no named key has that value.
					if (Enum.TryParse(arg, true, out key)) Host.PressKey(key);
					else Console.WriteLine("no such key: " + arg);
					break;
				// Anything but "off", including "on" or no argument at all, gives focus.
				case "focus": Host.SetFocus(arg != "off"); break;
				case "show": Show(); break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine(Help); break;
			}
		}

		/// <summary>Prints every active Text and Image (a reel's symbols only in its window) and writes each texture to a PPM file.</summary>
		static void Show()
		{
			foreach (var go in Host.Objects.Where(o => o.activeInHierarchy))
			{
				var text = go.GetComponent<Text>();
				if (text != null && text.enabled) Console.WriteLine("[text] " + go.name + ": " + text.text);
				var image = go.GetComponent<Image>();
				if (image == null || !image.enabled || image.sprite == null) continue;
				// An image whose parent holds an STReelOneCtrl is treated as a reel symbol.
				var reel = go.transform.parent == null ? null : go.transform.parent.GetComponent<STReelOneCtrl>();
				float y = image.rectTransform.anchoredPosition.y;
				if (reel == null) Console.WriteLine("[image] " + go.name + ": " + image.sprite.name);
				else if (Math.Abs(y) < 300) Console.WriteLine("[image] " + reel.name + " y=" + Math.Round(y) + ": " + image.sprite.name);
			}
			foreach (var tex in Scenes.Textures)
			{
				string path = Path.GetFullPath(tex.name + ".ppm");
				using (var file = File.Create(path))
				{
					byte[] header = System.Text.Encoding.ASCII.GetBytes("P6\n" + tex.width + " " + tex.height + "\n255\n");
					file.Write(header, 0, header.Length);
					// Rows go from the top down, because GetPixel row 0 is the bottom while PPM
					// starts with the top row.
					for (int y = tex.height - 1; y >= 0; y--)
						for (int x = 0; x < tex.width; x++)
						{
							Color c = tex.GetPixel(x, y);
							// Each channel is scaled from 0..1 to 0..255 and rounded: 0.5 gives
							// 127.5, which rounds to 128.
							foreach (float v in new[] { c.r, c.g, c.b }) file.WriteByte((byte)Math.Round(v * 255f));
						}
				}
				Console.WriteLine("[texture] " + tex.name + " written to " + path);
			}
		}
	}
}
