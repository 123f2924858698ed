// Stand-in for the Unity engine's static services: Time, Input, Screen, Application, PlayerPrefs,
// Resources, Debug, the immediate-mode GUI and WWW.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum SystemLanguage { English, Russian, Ukrainian, German, French, Italian, Spanish, Japanese }

	public static class Application
	{
		internal static int level;

		/// <summary>
		/// The device's language, from the GAME_LANGUAGE setting (a SystemLanguage name).
		/// </summary>
		public static SystemLanguage systemLanguage = ReadLanguage();

		public static int loadedLevel { get { return level; } }
		public static bool isLoadingLevel { get { return Engine.pendingLevel >= 0; } }

		/// <summary>
		/// The scene is built at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void OpenURL(string url)
		{
			Engine.Print("OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}

		private static SystemLanguage ReadLanguage()
		{
			SystemLanguage language;
			return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out language) ? language : SystemLanguage.English;
		}
	}

	/// <summary>
	/// Kept in the file that the GAME_PREFS setting names (by default game-prefs.txt in the current
	/// folder), written at the end of each frame that changed it, so progress survives a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string Path = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game-prefs.txt";

		private static Dictionary<string, string> values;
		private static bool dirty;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(Path))
				{
					foreach (string line in File.ReadAllLines(Path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			string s;
			int i;
			return Values.TryGetValue(key, out s) && int.TryParse(s, out i) ? i : 0;
		}

		public static string GetString(string key)
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : string.Empty;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			dirty = true;
		}

		public static void Save()
		{
			dirty = true;
			Flush();
		}

		internal static void Flush()
		{
			if (!dirty) return;
			dirty = false;
			List<string> lines = new List<string>();
			foreach (var pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(Path, lines);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// What the scenes registered by path; set by the player.
		/// </summary>
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

		/// <summary>
		/// An unregistered path is an animation controller: a blank placeholder named by its path.
		/// </summary>
		public static Object Load(string path)
		{
			Object asset;
			if (!Assets.TryGetValue(path, out asset))
			{
				asset = new RuntimeAnimatorController { name = path };
				Assets[path] = asset;
			}
			return asset;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		/// <summary>
		/// Draws the button, kept for the frame, and is true when the pending GUI click (y from the
		/// top) lies in the rect.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			Engine.GuiButtons.Add(new KeyValuePair<Rect, string>(position, text));
			return Engine.guiClick.HasValue && position.Contains(Engine.guiClick.Value);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Button(position, text);
		}
	}

	/// <summary>
	/// A download. The machine has no network, so only file:// addresses are read; any other
	/// address gives no bytes and an error.
	/// </summary>
	public class WWW
	{
		public byte[] bytes = new byte[0];
		public string error;

		public WWW(string url)
		{
			if (url.StartsWith("file://") && File.Exists(url.Substring(7)))
				bytes = File.ReadAllBytes(url.Substring(7));
			else
				error = "cannot read " + url;
		}
	}
}
