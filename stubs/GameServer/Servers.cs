// Stand-in for the game's servers (not the real ones). Web backend: the address fetch, isBB, room
// out, logout and the play log. Game server: answers connection check 97 with 98 and room out 28
// with 29. Camera stream: after 12, one H.263 picture a packet, about ten a second, of a moving
// test pattern that ffmpeg encodes at 176x144. Packets are [UInt16 body size][UInt16 protocol][body].
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public sealed class Servers : IDisposable
	{
		readonly HttpListener web = new HttpListener();
		readonly TcpListener game, stream;
		readonly bool bb;

		public Servers(int webPort, int gamePort, int streamPort, bool bb)
		{
			this.bb = bb;
			web.Prefixes.Add("http://127.0.0.1:" + webPort + "/");
			web.Start();
			game = new TcpListener(IPAddress.Loopback, gamePort);
			game.Start();
			stream = new TcpListener(IPAddress.Loopback, streamPort);
			stream.Start();
			Background(ServeWeb);
			Background(() => Accept(game, ServeGame));
			Background(() => Accept(stream, ServeStream));
		}

		public void Dispose()
		{
			web.Close();
			game.Stop();
			stream.Stop();
		}

		static void Background(ThreadStart work) { new Thread(work) { IsBackground = true }.Start(); }

		/// <summary>Every line printed, in order.</summary>
		public readonly ConcurrentQueue<string> Printed = new ConcurrentQueue<string>();

		void Log(string line)
		{
			Console.WriteLine(line);
			Printed.Enqueue(line);
		}

		void ServeWeb()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = web.GetContext(); }
				catch (Exception) { return; }
				string path = context.Request.Url.AbsolutePath;
				Log("[web] " + path + context.Request.Url.Query);
				string answer = null;
				if (path == "/getip") answer = "127.0.0.1";
				else if (path == "/isbb") answer = bb ? "1" : "0";
				else if (path == "/roomout" || path == "/logout" || path == "/spinlog") answer = "1";
				if (answer == null) context.Response.StatusCode = 404;
				byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		static void Accept(TcpListener listener, Action<NetworkStream> serve)
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				Background(() =>
				{
					using (client)
					{
						try { serve(client.GetStream()); }
						catch (IOException) { }
						catch (ObjectDisposedException) { }
					}
				});
			}
		}

		/// <summary>Reads one packet; false when the client has gone.</summary>
		static bool ReadPacket(Stream s, out int protocol, out byte[] body)
		{
			var header = new byte[4];
			body = null;
			protocol = 0;
			try
			{
				s.ReadExactly(header);
				protocol = BinaryPrimitives.ReadUInt16LittleEndian(header.AsSpan(2));
				body = new byte[BinaryPrimitives.ReadUInt16LittleEndian(header)];
				s.ReadExactly(body);
				return true;
			}
			catch (EndOfStreamException) { return false; }
		}

		static void WritePacket(Stream s, int protocol, byte[] body, int count)
		{
			var packet = new byte[4 + count];
			BinaryPrimitives.WriteUInt16LittleEndian(packet, (ushort)count);
			BinaryPrimitives.WriteUInt16LittleEndian(packet.AsSpan(2), (ushort)protocol);
			Array.Copy(body, 0, packet, 4, count);
			lock (s) s.Write(packet, 0, packet.Length);
		}

		void ServeGame(NetworkStream s)
		{
			Log("[game] client connected");
			int protocol;
			byte[] body;
			while (ReadPacket(s, out protocol, out body))
			{
				Log("[game] protocol " + protocol + ", " + body.Length + " bytes");
				if (protocol == 97) WritePacket(s, 98, new byte[] { 1 }, 1);
				if (protocol == 28) WritePacket(s, 29, body, 0);
			}
			Log("[game] client left");
		}

		void ServeStream(NetworkStream s)
		{
			Log("[stream] viewer connected");
			var stop = new CancellationTokenSource();
			int protocol;
			byte[] body;
			bool sending = false;
			while (ReadPacket(s, out protocol, out body))
			{
				if (protocol == 30) Log("[stream] heartbeat");
				else Log("[stream] protocol " + protocol + ", " + body.Length + " bytes");
				if (protocol == 12 && !sending)
				{
					sending = true;
					Background(() => SendPictures(s, stop.Token));
				}
			}
			stop.Cancel();
			Log("[stream] viewer left");
		}

		/// <summary>Splits ffmpeg's H.263 stream at each picture start code (0000 0000 0000 0000 1000 00)
		/// and sends one picture a packet, about ten a second.</summary>
		void SendPictures(NetworkStream s, CancellationToken stop)
		{
			var info = new ProcessStartInfo("ffmpeg", "-loglevel error -f lavfi -i testsrc=size=176x144:rate=10 -c:v h263 -f h263 -")
			{ RedirectStandardOutput = true, UseShellExecute = false };
			Process started;
			try { started = Process.Start(info); }
			catch (Exception e) { Log("[stream] can't start ffmpeg: " + e.Message); return; }
			using (var ffmpeg = started)
			{
				var pending = new List<byte>();
				var chunk = new byte[4096];
				try
				{
					while (!stop.IsCancellationRequested)
					{
						int n = ffmpeg.StandardOutput.BaseStream.Read(chunk, 0, chunk.Length);
						if (n == 0) break;
						for (int i = 0; i < n; i++) pending.Add(chunk[i]);
						int start;
						while ((start = NextPictureStart(pending)) > 0)
						{
							WritePacket(s, 13, pending.GetRange(0, start).ToArray(), start);
							pending.RemoveRange(0, start);
							Thread.Sleep(100);
						}
					}
				}
				catch (IOException) { }
				catch (ObjectDisposedException) { }
				ffmpeg.Kill();
			}
		}

		static int NextPictureStart(List<byte> data)
		{
			for (int i = 1; i + 2 < data.Count; i++)
			{
				if (data[i] == 0 && data[i + 1] == 0 && (data[i + 2] & 0xFC) == 0x80) return i;
			}
			return -1;
		}
	}
}
