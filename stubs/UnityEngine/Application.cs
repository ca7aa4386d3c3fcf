// Stand-in for the Unity engine (the host, not rebuilt): Application, PlayerPrefs kept in a file, and
// Debug. The host's browser, page and console are its event log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, OSXWebPlayer, WindowsWebPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return PlayerLoop.pendingLevel != null; } }
		public static bool isEditor { get; internal set; }
		public static bool isPlaying { get; internal set; } = true;
		/// <summary>Setting UNITY_PLATFORM (a RuntimePlatform name); standalone by default.</summary>
		public static RuntimePlatform platform
		{
			get
			{
				RuntimePlatform p;
				return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out p) ? p : RuntimePlatform.LinuxPlayer;
			}
		}
		public static bool isWebPlayer
		{
			get { return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer; }
		}
		/// <summary>Setting UNITY_ABSOLUTE_URL: the web player's page address.</summary>
		public static string absoluteURL { get { return Environment.GetEnvironmentVariable("UNITY_ABSOLUTE_URL") ?? ""; } }

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(string name) { PlayerLoop.pendingLevel = name; }
		public static void OpenURL(string url) { PlayerLoop.Log("url: " + url); }
		public static void ExternalEval(string script) { PlayerLoop.Log("eval: " + script); }
		public static void Quit()
		{
			PlayerLoop.HasQuit = true;
			PlayerLoop.Log("quit");
		}
	}

	/// <summary>Saved values, kept in the file named by the setting PLAYERPREFS_FILE
	/// (playerprefs.txt by default), so that they survive between runs.</summary>
	public static class PlayerPrefs
	{
		static string loadedFrom;
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static SortedDictionary<string, object> Values
		{
			get
			{
				if (loadedFrom == Path) return values;
				loadedFrom = Path;
				values.Clear();
				if (File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						string[] f = line.Split('\t');
						if (f.Length == 3) values[f[0]] = f[1] == "int" ? (object)int.Parse(f[2]) : f[2];
					}
				return values;
			}
		}

		static void Save()
		{
			File.WriteAllLines(Path, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		/// <summary>Host: the saved values as "key = value" lines.</summary>
		public static string[] Saved() { return Values.Select(v => v.Key + " = " + v.Value).ToArray(); }
	}

	public static class Debug
	{
		public static void Log(object message) { PlayerLoop.Log("log: " + message); }
	}
}
