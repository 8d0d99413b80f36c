// A plain stand-in for the engine's API, written for these scripts: Application, PlayerPrefs and
// Debug. Levels are built by the host (Host.Levels, Host.BuildLevel); preferences live in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RuntimePlatform { OSXWebPlayer, WindowsWebPlayer, LinuxPlayer }

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Host.levelToLoad = name; }

		public static void LoadLevel(int index) { LoadLevel(Host.Levels[index]); }

		public static void Quit() { Host.Quitted = true; }

		// No browser here: the address is printed.
		public static void OpenURL(string url) { Console.WriteLine(url); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static float GetFloat(string key, float defaultValue) {
			object value;
			return prefs.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetFloat(string key, float value) { prefs[key] = value; }

		public static void SetInt(string key, int value) { prefs[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
