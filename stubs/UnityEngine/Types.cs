// Stand-in for the Unity engine (not Unity): values, assets and the static services the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public enum KeyCode { Escape }

	/// <summary>A blank placeholder: only its name.</summary>
	public class Sprite : Object { }

	/// <summary>A blank placeholder: only its name.</summary>
	public class AudioClip : Object { }

	/// <summary>Prints each clip it plays, as the player would hear it.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Host.Print(clip == null ? "PlayOneShot was called with a null AudioClip." : "[sound] " + clip.name);
		}
	}

	/// <summary>Keeps the pixels SetPixels gives it, row 0 at the bottom as in Unity.</summary>
	public class Texture2D : Object
	{
		Color[] pixels;
		public int width { get; }
		public int height { get; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void Apply(bool updateMipmaps) { }
	}

	/// <summary>Evaluates linearly between its keys, and holds the end values outside them.</summary>
	public class AnimationCurve
	{
		readonly SortedList<float, float> keys = new SortedList<float, float>();

		public int AddKey(float time, float value)
		{
			keys[time] = value;
			return keys.IndexOfKey(time);
		}

		public float Evaluate(float time)
		{
			if (keys.Count == 0) return 0f;
			if (time <= keys.Keys[0]) return keys.Values[0];
			for (int i = 1; i < keys.Count; i++)
			{
				if (time <= keys.Keys[i])
				{
					float t0 = keys.Keys[i - 1], t1 = keys.Keys[i];
					return keys.Values[i - 1] + (keys.Values[i] - keys.Values[i - 1]) * (time - t0) / (t1 - t0);
				}
			}
			return keys.Values[keys.Count - 1];
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>The top is left out, as in Unity's int Range.</summary>
		public static int Range(int min, int max) { return min >= max ? min : random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 768;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Input
	{
		/// <summary>True in the frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
	}

	/// <summary>Kept in a file, so a later start sees the keys an earlier one set.</summary>
	public static class PlayerPrefs
	{
		public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameClient", "PlayerPrefs.txt");

		static Dictionary<string, string> Load()
		{
			if (!File.Exists(FilePath)) return new Dictionary<string, string>();
			return File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		public static bool HasKey(string key) { return Load().ContainsKey(key); }

		public static void SetString(string key, string value)
		{
			var prefs = Load();
			prefs[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		/// <summary>The scene is built at the end of this frame.</summary>
		public static void LoadLevel(string name) { Host.RequestLoad(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Host.RequestLoad(name, op);
			return op;
		}

		/// <summary>At the end of the frame OnApplicationQuit runs everywhere; a CancelQuit there keeps running.</summary>
		public static void Quit() { Host.quitRequested = true; }
		public static void CancelQuit() { Host.quitCancelled = true; }
	}

	public class GUIStyle
	{
		public string name;
	}

	public class GUISkin : Object
	{
		public GUIStyle FindStyle(string styleName) { return new GUIStyle { name = styleName }; }
	}

	/// <summary>Immediate-mode GUI: what is drawn is printed when it first shows; a button returns
	/// true once after the host clicked its label.</summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static int depth;

		public static void Box(Rect position, string text) { Host.Draw("Box", text); }
		public static void Label(Rect position, string text) { Host.Draw("Label", text); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.Draw("Label", text); }
		public static bool Button(Rect position, string text) { return Host.DrawButton(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Host.DrawButton(text); }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Host.Draw("Window", text);
			func(id);
			return clientRect;
		}
	}
}
