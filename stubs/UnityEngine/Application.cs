// Stand-in for the engine's (Unity's) Application, PlayerPrefs, Time, Debug and the objects a
// coroutine yields. Settings come from environment variables: PLAYER_PREFS_FILE (the saved prefs,
// default PlayerPrefs.txt in the working folder) and BUNDLE_IDENTIFIER (empty by default).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

		public static string bundleIdentifier = Environment.GetEnvironmentVariable("BUNDLE_IDENTIFIER") ?? "";

		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, true); }

		/// <summary>
		/// Only logs the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// Writes the prefs out and tells the host to stop.
		public static void Quit()
		{
			// Unlike Unity, which closes the player, this saves the prefs and only sets
			// Engine.QuitRequested; the game keeps running until the host stops stepping.
			PlayerPrefs.Save();
			Debug.Log("Application.Quit");
			Engine.RequestQuit();
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		internal static double elapsed;

		public static float timeScale = 1f;
		/// <summary>
		/// Engine.Step sets this to 0.02 times timeScale on each step, the same value in Update and
		/// FixedUpdate, unlike Unity, where it varies from frame to frame outside FixedUpdate.
		/// </summary>
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float time { get { return (float)elapsed; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }

		private static void Write(string line)
		{
			Engine.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	/// <summary>Saved settings, kept in a plain file read on first use and written by Save.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in a tab-separated text file rather than in the platform store Unity uses.
		/// </summary>
		private static Dictionary<string, string> values;

		private static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? "PlayerPrefs.txt"; }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = value; }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(Escape(pair.Key) + "\t" + Escape(pair.Value));
			File.WriteAllLines(FilePath, lines);
		}

		// Empties the prefs in memory without reading the file (the host's Reset).
		internal static void Clear() { values = new Dictionary<string, string>(); }

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		private static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}
	}
}
