/*
 * Drives the game from standard input: registers the scene builders, loads the boot scene and then
 * the main menu, and turns each typed command into simulated input followed by engine frames. Run
 * maps a command to Engine calls. State prints the saved player data, open levels and visible UI,
 * adding the level snapshot from LevelScenes on scenes 4-6. A failing command is printed and the
 * loop goes on; quit, end of input or an engine quit request ends it and saves PlayerPrefs.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds scene 0, loads the main menu through
/// LevelsLoader.LoadLevel(1), then runs the frame loop on simulated time, one typed command a line.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// Invariant culture for the default and current thread, so numbers parse and print with a
		// dot whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Scenes must be registered before the first LoadScene asks for one.
		MenuScenes.Register();
		LevelScenes.Register();
		Engine.LoadScene(0);
		LevelsLoader.LoadLevel(1);
		Engine.Frame();
		Engine.Frame();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so extra spaces between words are ignored.
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			try
			{
				int loads = Engine.SceneLoads;
				Run(words);
				// A scene loaded at the end of the last frame starts on the next one, before the
				// player can see it.
				if (Engine.SceneLoads != loads) Engine.Frame();
			}
			catch (Exception e)
			{
				// A bad command, such as tap with no name or a word that is not a number, prints
				// an error here instead of ending the loop.
				Engine.Print("error: " + e.Message);
			}
		}
		PlayerPrefs.Save();
		return 0;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Run(string[] words)
	{
		// Screen centre, the starting point of a swipe.
		Vector3 middle = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		switch (words[0])
		{
			case "tap":
				// Only active objects are found by name; OnClick goes to every script on the
				// object, then one frame runs.
				GameObject target = GameObject.Find(words[1]);
				if (target == null) Engine.Print("no active object " + words[1]);
				else target.SendMessage("OnClick");
				Engine.Frame();
				break;
			case "click":
				// The camera may move between the two frames; the touch stays on the world point.
				Vector3 world = new Vector3(Number(words[1]), Number(words[2]), 0);
				Engine.MouseDown(Camera.main.WorldToScreenPoint(world));
				Engine.Frame();
				Engine.MouseUp(Camera.main.WorldToScreenPoint(world));
				Engine.Frame();
				break;
			case "swipe":
				// Drags from the screen centre by DX pixels along x, with one frame after the
				// press, the move and the release.
				Engine.MouseDown(middle);
				Engine.Frame();
				Engine.MouseMove(middle + new Vector3(Number(words[1]), 0, 0));
				Engine.Frame();
				Engine.MouseUp(middle + new Vector3(Number(words[1]), 0, 0));
				Engine.Frame();
				break;
			case "gui":
				Engine.GuiClick(Number(words[1]), Number(words[2]));
				Engine.Frame();
				break;
			case "key":
				// Names match ignoring case, so escape works like Escape.
				Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Engine.Frame();
				break;
			case "wait":
				// Unlike the other commands, no extra frame is run here.
				Engine.Wait(Number(words[1]));
				break;
			case "load":
				LevelsLoader.LoadLevel(int.Parse(words[1]));
				Engine.Frame();
				break;
			case "state":
				// One frame first, so the snapshot shows the state after pending updates.
				Engine.Frame();
				State();
				break;
			default:
				Engine.Print("commands: tap NAME, click X Y, swipe DX, gui X Y, key Escape, wait SECONDS, load N, state, quit");
				break;
		}
	}

	static void State()
	{
		string panel = UIController.current ? UIController.current.panelType.ToString() : "-";
		// The level is printed 1-based; currentLevel itself is 0-based.
		string line = string.Format("scene {0}  set {1} level {2}  panel {3}  timeScale {4}", Application.loadedLevel, LevelsController.currentLevels, LevelsController.currentLevel + 1, panel, Time.timeScale);
		if (Application.loadedLevel >= 4 && Application.loadedLevel <= 6)
			line += string.Format("  time left {0:0.0}", LevelsController.startTime - Time.timeSinceLevelLoad);
		Engine.Print(line);
		Engine.Print(string.Format("gold {0}  energy {1}/10  hints {2}  stars {3}  costumes {4} wearing {5}  power-ups {6}/{7}/{8}  language {9}  sound {10}  music {11}",
			UIController.gold, UIController.Energy, UIController.hintCount, UIController.StarsCount(), string.Join("", UIController.costumes), UIController.currentCostume,
			UIController.shootTime, UIController.shootKill, UIController.shootTeleport, Localization.language, SoundController.Enbaled() ? "on" : "off", MusicOn()));
		string open = "";
		// Entries print as set-level, both 1-based: levelOpen[0, 2] prints 1-3.
		for (int set = 0; set < UIController.levelOpen.GetLength(0); set++)
			for (int level = 0; level < UIController.levelOpen.GetLength(1); level++)
				if (UIController.levelOpen[set, level]) open += " " + (set + 1) + "-" + (level + 1);
		Engine.Print("open levels:" + open);
		if (Application.loadedLevel >= 4 && Application.loadedLevel <= 6) LevelScenes.State();
		string toggles = string.Join(" ", UnityEngine.Object.FindObjectsOfType<UIToggle>().Where(t => t.value).Select(t => t.name));
		if (toggles != string.Empty) Engine.Print("toggles on: " + toggles);
		string tweens = string.Join(" ", UnityEngine.Object.FindObjectsOfType<UITweener>().Where(t => t.enabled).Select(t => t.name + "." + t.GetType().Name));
		if (tweens != string.Empty) Engine.Print("tweens playing: " + tweens);
		Engine.Print("textures: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<UITexture>().Select(t => t.name + " " + t.width + "x" + t.height + (t.enabled ? "" : " off"))));
		foreach (var button in Engine.GuiButtons)
			Engine.Print(string.Format("gui button {0:0.##} {1:0.##} {2:0.##} {3:0.##}: {4}", button.Key.x, button.Key.y, button.Key.width, button.Key.height, button.Value.Replace("\n", " ")));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (label.text != string.Empty) Engine.Print("label " + label.name + ": " + label.text.Replace("\n", " "));
	}

	static string MusicOn()
	{
		MusicController music = UnityEngine.Object.FindObjectOfType<MusicController>();
		// Names the clip only while the music source is playing.
		return music != null && music.aus.isPlaying ? "playing " + music.aus.clip.name : "off";
	}
}
