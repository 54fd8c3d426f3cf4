// Stand-in for the game's servers (not the real ones): starts the web backend, the game server and
// the camera stream server on this machine, and prints what each is asked.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int web = 8080, game = 9100, stream = 3000;
			bool bb = false;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--web": web = int.Parse(args[++i]); break;
					case "--game": game = int.Parse(args[++i]); break;
					case "--stream": stream = int.Parse(args[++i]); break;
					case "--bb": bb = true; break;
					default:
						Console.WriteLine("usage: GameServer [--web PORT] [--game PORT] [--stream PORT] [--bb]");
						return;
				}
			}
			using (new Servers(web, game, stream, bb))
			{
				Console.WriteLine("web backend http://127.0.0.1:{0}/, game server 127.0.0.1:{1}, camera stream 127.0.0.1:{2}; Ctrl-C stops", web, game, stream);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
