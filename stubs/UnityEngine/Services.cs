// Stand-in for the Unity engine's services: time, input, screen, application and scene loading,
// the movie player, logging, immediate-mode GUI buttons, PlayerPrefs (kept in a file),
// Resources and render settings. What a player would see or hear happen is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		public static int frameCount;
		internal static float realtime, unscaledDeltaTime;
		internal const float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Returns deltaTime unchanged, unlike Unity, which smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Vector3 acceleration;
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
		public static int sleepTimeout;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public enum RuntimePlatform { Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Always Android here, unlike Unity, which reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Fixed at local network whatever the connection, unlike Unity.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Engine.Print("Application: open URL " + url); }
		public static void Quit() { Engine.Print("Application: quit"); Engine.quit = true; }
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Engine.Print("Movie: " + path + " plays full screen (" + controlMode + ")");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class GUI
	{
		/// <summary>True once for the button whose label the player clicked this frame.</summary>
		public static bool Button(Rect position, string text)
		{
			// Matches on the label alone and ignores position, unlike Unity, which tests the
			// pointer against the rectangle.
			if (Engine.clickedButton != text) return false;
			Engine.clickedButton = null;
			return true;
		}

		public static void Box(Rect position, string text) { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.resourceLoader(path); }
	}

	public static class RenderSettings
	{
		public static float haloStrength;
	}

	/// <summary>Entries last between runs in the file that PLAYERPREFS_FILE names, by default
	/// playerprefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> entries = new SortedDictionary<string, object>(StringComparer.Ordinal);
		internal static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static bool loaded;

		/// <summary>The entries, read from the file on first use.</summary>
		internal static SortedDictionary<string, object> Entries
		{
			get
			{
				if (!loaded && File.Exists(path))
					foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
					{
						string value = Uri.UnescapeDataString(f[2]);
						entries[Uri.UnescapeDataString(f[0])] = f[1] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
							: f[1] == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
					}
				loaded = true;
				return entries;
			}
		}

		static void Set(string key, object value)
		{
			Entries[key] = value;
			// Each change is written to the file at once, unlike Unity, which writes on
			// PlayerPrefs.Save or quit.
			Save();
		}

		static void Save()
		{
			File.WriteAllLines(path, entries.Select(e => Uri.EscapeDataString(e.Key) + "\t" + (e.Value is int ? "int" : e.Value is float ? "float" : "string")
				+ "\t" + Uri.EscapeDataString(string.Format(CultureInfo.InvariantCulture, "{0}", e.Value))));
		}

		static T Get<T>(string key, T defaultValue) { object v; return Entries.TryGetValue(key, out v) && v is T t ? t : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return Entries.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Entries.Remove(key)) Save(); }
	}
}
