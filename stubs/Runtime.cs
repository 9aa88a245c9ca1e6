// Stand-in for the game engine's Time, Screen, Input, Application, AsyncOperation, PlayerPrefs,
// Random and Gizmos. The host in example/ sets the time, the keys and touches, and does the loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 854;
		public static int height = 480;
	}

	public static class Input
	{
		// [set by the host] the key pressed in this frame
		public static KeyCode keyDown;
		public static bool multiTouchEnabled;
		public static Touch[] touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;

		// [for the host] the scene to load at the end of the frame: its index or its name
		public static object requested;

		public static void LoadLevel(int index)
		{
			requested = index;
		}

		public static void LoadLevel(string name)
		{
			requested = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			requested = name;
			return new AsyncOperation();
		}
	}

	public class AsyncOperation
	{
	}

	// Values are kept in a plain text file, a "key=value" line each, so progress outlives the
	// program. The environment variable PLAYERPREFS_FILE names it; playerprefs.txt otherwise.
	public static class PlayerPrefs
	{
		private static string loaded;
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values()
		{
			string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
			if (file != loaded)
			{
				loaded = file;
				values = new Dictionary<string, string>();
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						int i = line.IndexOf('=');
						values[line.Substring(0, i)] = line.Substring(i + 1);
					}
				}
			}
			return values;
		}

		private static void Set(string key, string value)
		{
			Values()[key] = value;
			File.WriteAllLines(loaded, values.Select(p => p.Key + "=" + p.Value));
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}

		public static string GetString(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString());
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		// The upper bound is left out.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Gizmos
	{
		// [readable] the icons drawn, with their places
		public static List<KeyValuePair<Vector3, string>> icons = new List<KeyValuePair<Vector3, string>>();

		public static void DrawIcon(Vector3 center, string name)
		{
			icons.Add(new KeyValuePair<Vector3, string>(center, name));
		}
	}
}
