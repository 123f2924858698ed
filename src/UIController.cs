/*
 * Holds the game's saved progress and settings in static fields, stores them in PlayerPrefs and
 * switches UI panels. Awake hides every child PanelType, activates the one that fits the loaded
 * scene index, then reloads all statics from PlayerPrefs, so in-memory changes that were not saved
 * are lost on a scene load. Save writes every field back; arrays go through BinaryFormatter and
 * Base64, and Load accepts only the array types its binder allows, keeping defaults for anything
 * unreadable.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class UIController : MonoBehaviour
{
	private static PanelType[] panels;
	public static PanelType current, previous;
	/// <summary>
	/// Indexed [set, level] and read elsewhere as [currentLevels - 1, currentLevel].
	/// </summary>
	public static bool[,] levelOpen = new bool[4, 10];
	public static string[] costumes = { "1", "0", "0", "0", "0", "0", "0" };
	public static int currentCostume = 0;
	public static int gold;
	public static int shootTime = 0, shootKill = 0, shootTeleport = 0, hintCount;
	public static int isSound, isMusic, language, isRate = 0;
	public static int[] stars = new int[30];
	public static bool[,] levelHint = new bool[3, 10];
	public static bool[,] levelTweet = new bool[3, 10];
	public static int prevLevel = -1;
	public static string energyTime;
	public static DateTime nextRate = DateTime.Now;
	private static int energy;

	public static int Energy
	{
		get
		{
			return energy;
		}
		// Setting clamps to 0..10 and saves at once. A decrease first raises
		// EnergyController.savedTime to now if it lies in the past, then adds 3,000,000,000 ticks
		// (300 s). Example: two quick decreases from 10 leave savedTime at about now + 600 s.
		set
		{
			if (DateTime.Now.Ticks > EnergyController.savedTime)
				EnergyController.savedTime = DateTime.Now.Ticks;
			if (value < energy)
			{
				energyTime = (3000000000 + EnergyController.savedTime).ToString();
				EnergyController.savedTime = long.Parse(energyTime);
			}
			energy = Math.Max(0, Mathf.Min(10, value));
			Save();
		}
	}

	void Awake()
	{
		System.GC.Collect(); // Destroy memory hungry mongrels
		Resources.UnloadUnusedAssets();

		panels = gameObject.GetComponentsInChildren<PanelType>();

		for (int i = 0; i < panels.Length; i++)
		{
			panels[i].gameObject.SetActive(false);
		}

		// Scene 1 shows MainMenu, 2 Sets, 3 Levels, 4 and above GameMenu; for scene 0 no panel is
		// activated here.
		if (Application.loadedLevel == 1)
		{
			current = GetPanel(PanelType.Type.MainMenu);
			current.gameObject.SetActive(true);
		}
		else if (Application.loadedLevel == 2)
		{
			current = GetPanel(PanelType.Type.Sets);
			current.gameObject.SetActive(true);
		}
		else if (Application.loadedLevel == 3)
		{
			current = GetPanel(PanelType.Type.Levels);
			current.gameObject.SetActive(true);
		}
		else if (Application.loadedLevel >= 4)
		{
			current = GetPanel(PanelType.Type.GameMenu);
			current.gameObject.SetActive(true);
		}

		Load();
	}


	/// <summary>
	/// Marks every set and level open in memory only; nothing is saved here.
	/// </summary>
	private static void OpenLevels()
	{
		for (int i = 0; i < levelOpen.GetLength(0); i++)
		{
			for (int j = 0; j < levelOpen.GetLength(1); j++)
			{
				levelOpen[i, j] = true;
			}
		}

    }
    /// <summary>
    /// returns all stars count
    /// </summary>
    public static int StarsCount()
    {
        var count = 0;
        for (int i = 0; i < stars.Length; i++)
        {
            count += stars[i];
        }
        return count;
    }

	private static void Load()
	{
		// Unreadable or missing data gives null; levelOpen then keeps its current array with the
		// first level of the first set opened.
		bool[,] opened = Deserialize(PlayerPrefs.GetString("LevelOpen")) as bool[,];

		if (opened != null)
			levelOpen = opened;
		else
			levelOpen[0, 0] = true;

		gold = PlayerPrefs.GetInt("Gold");

		string[] bought = Deserialize(PlayerPrefs.GetString("Costumes")) as string[];
		if (bought != null)
			costumes = bought;

		bool[,] hinted = Deserialize(PlayerPrefs.GetString("LevelHint")) as bool[,];
		if (hinted != null)
			levelHint = hinted;

		bool[,] tweeted = Deserialize(PlayerPrefs.GetString("LevelTweet")) as bool[,];
		if (tweeted != null)
			levelTweet = tweeted;

		currentCostume = PlayerPrefs.GetInt("Current");

		shootKill = PlayerPrefs.GetInt("ShootKill");
		shootTime = PlayerPrefs.GetInt("ShootTime");
		hintCount = PlayerPrefs.GetInt("Hint");
		shootTeleport = PlayerPrefs.GetInt("ShootTeleport");

		isSound = PlayerPrefs.GetInt("Sound");
		isMusic = PlayerPrefs.GetInt("Music");
		language = PlayerPrefs.GetInt("Lang");

		energyTime = PlayerPrefs.GetString("EnergyTime");
		energy = Mathf.Min(10, PlayerPrefs.GetInt("Energy"));
		// No stored EnergyTime counts as a first run, with full energy and savedTime at now.
		if (energyTime == string.Empty)
		{
			energyTime = DateTime.Now.Ticks.ToString();
			energy = 10;
		}
		EnergyController.savedTime = long.Parse(energyTime);

		int[] earned = Deserialize(PlayerPrefs.GetString("Stars")) as int[];
		if (earned != null)
			stars = earned;

		isRate = PlayerPrefs.GetInt("Rate");
		string nextRateString = PlayerPrefs.GetString("RateTime");
		// Without a stored time the rating popup becomes due immediately, once isRate is 1.
		if (nextRateString == string.Empty)
		{
			UIController.nextRate = DateTime.Now;
		}
		else
		{
			long nextRateLong = Convert.ToInt64(nextRateString);
			UIController.nextRate = DateTime.FromBinary(nextRateLong);
		}

	}

	public static void Save()
	{
		PlayerPrefs.SetString("LevelOpen", Serialize(levelOpen));

		PlayerPrefs.SetInt("Gold", gold);

		PlayerPrefs.SetString("Costumes", Serialize(costumes));
		PlayerPrefs.SetInt("Current", currentCostume);

		PlayerPrefs.SetInt("ShootKill", shootKill);
		PlayerPrefs.SetInt("ShootTime", shootTime);
		PlayerPrefs.SetInt("ShootTeleport", shootTeleport);

		PlayerPrefs.SetInt("Sound", isSound);
		PlayerPrefs.SetInt("Music", isMusic);
		PlayerPrefs.SetInt("Lang", language);

		PlayerPrefs.SetString("EnergyTime", energyTime);
		PlayerPrefs.SetInt("Energy", Mathf.Min(10, energy));

		PlayerPrefs.SetString("Stars", Serialize(stars));

		PlayerPrefs.SetString("LevelHint", Serialize(levelHint));
		PlayerPrefs.SetString("LevelTweet", Serialize(levelTweet));
		PlayerPrefs.SetInt("Hint", hintCount);

		PlayerPrefs.SetInt("Rate", isRate);
		// Stored via ToBinary so Load can rebuild the same DateTime with FromBinary.
		PlayerPrefs.SetString("RateTime", nextRate.ToBinary().ToString());
	}

	private static string Serialize(object obj)
	{
		IFormatter formatter = new BinaryFormatter();
		MemoryStream stream = new MemoryStream();
		formatter.Serialize(stream, obj);

		return Convert.ToBase64String(stream.GetBuffer());
	}

	private static object Deserialize(string data)
	{
		// Any failure, including a type the binder refuses, ends in null, so callers keep their
		// defaults.
		try
		{
			IFormatter formatter = new BinaryFormatter();
			formatter.Binder = new SaveDataBinder();
			MemoryStream stream = new MemoryStream(Convert.FromBase64String(data));
			return formatter.Deserialize(stream);
		}
		catch (Exception e)
		{
		}

		return null;
	}

	/// <summary>
	/// Allows only the array types kept in the saved data
	/// </summary>
	private sealed class SaveDataBinder : SerializationBinder
	{
		/// <summary>
		/// Resolves the name with its assembly first, then alone; only bool[,], string[] and int[],
		/// the types Save writes, are returned, and anything else throws.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName) ?? Type.GetType(typeName);

			if (type == typeof(bool[,]) || type == typeof(string[]) || type == typeof(int[]))
				return type;

			throw new SerializationException("Unexpected type in saved data: " + typeName);
		}
	}

	public static PanelType GetPanel(PanelType.Type type)
	{
		// Returns the first panel of that type, or null if none; it needs Awake to have filled
		// panels.
		for (int i = 0; i < panels.Length; i++)
		{
			if (panels[i].panelType == type)
			{
				return panels[i];
			}
		}
		return null;
	}

}
