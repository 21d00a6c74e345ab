// Stand-in for the Unity engine's static services (Input, Time, Screen, Debug, PlayerPrefs and
// UnityEngine.SceneManagement.SceneManager): only what the game's scripts call. The host (the
// example) sets the input; PlayerPrefs are kept in a file so that a choice outlives the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		/// <summary>1 while the screen is held, else 0; set by the host.</summary>
		public static int touchCount;
		/// <summary>Set by the host for the frame of a tap.</summary>
		public static bool tapped;

		public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>The file they are kept in; the host may point it elsewhere.</summary>
		public static string path = "playerprefs.txt";

		static Dictionary<string, string> read()
		{
			if (!File.Exists(path)) {
				return new Dictionary<string, string>();
			}
			return File.ReadAllLines(path).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		static void write(string key, string value)
		{
			Dictionary<string, string> prefs = read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static string GetString(string key) => read().TryGetValue(key, out string value) ? value : "";
		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
		public static void SetString(string key, string value) => write(key, value);
		public static void SetInt(string key, int value) => write(key, value.ToString());
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Swaps in the scene that the host registered under that name or index, at the end of the frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.pendingScene = sceneBuildIndex;
		}
	}
}
