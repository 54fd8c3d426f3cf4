// Stand-in for the Unity engine (not Unity): what a coroutine can wait for, and WWW, a real HTTP GET.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeAt;
		internal int frame;
		internal bool done;

		/// <summary>Resumes in a later frame once what it waits for is over.</summary>
		internal bool Ready()
		{
			if (Time.frameCount <= frame) return false;
			if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
			if (waitFor is WWW www) return www.isDone;
			if (waitFor is AsyncOperation op) return op.isDone;
			if (waitFor is Coroutine c) return c.done;
			return true;
		}
	}

	/// <summary>
	/// Unity's AsyncOperation also has progress, priority and allowSceneActivation, but this stub
	/// has only isDone.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;

		public string error { get; private set; }
		public string text { get; private set; } = string.Empty;
		public bool isDone { get { return done; } }

		public WWW(string url)
		{
			Task.Run(async () =>
			{
				try
				{
					using (var response = await client.GetAsync(url))
					{
						string body = await response.Content.ReadAsStringAsync();
						if (response.IsSuccessStatusCode) text = body;
						else error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e) { error = e.Message; }
				done = true;
			});
		}
	}
}
