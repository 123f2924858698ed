/*
 * Checks the menu scenes by running PlayerRun on text commands and reading the printed states and
 * log lines. Tests that need saved progress write the prefs file as tab-separated keys before Run.
 * Stars and FirstTwoLevelsOpen supply saved values in the form the game reads, and SavedRateTime
 * reads back what a run wrote. One PlayerRun may run several times, and each run starts from
 * whatever the run before saved.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The menus (scenes 0-3 and 7), grouped by screen.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Levels 1-1 and 1-2 open, as UIController saves LevelOpen (bool[4,10]).
	/// </summary>
	const string FirstTwoLevelsOpen = "AAEAAAD/////AQAAAAAAAAAHAQAAAAICAAAABAAAAAoAAAAAAQEBAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAL";

	/// <summary>
	/// Stars (int[30]) as UIController saves them: the stream header and array record, the counts
	/// of the first levels, the end record.
	/// </summary>
	static string Stars(params int[] counts)
	{
		// Count i is written to byte 27 + 4i, so Stars(3, 3, 2) sets bytes 27, 31 and 35. Only the
		// low byte is written, so a count above 255 wraps. The thirty slots end at byte 146,
		// leaving 147 for the closing byte.
		byte[] data = new byte[148];
		Convert.FromBase64String("AAEAAAD/////AQAAAAAAAAAPAQAAAB4AAAAI").CopyTo(data, 0);
		for (int i = 0; i < counts.Length; i++) data[27 + 4 * i] = (byte)counts[i];
		data[147] = 11;
		return Convert.ToBase64String(data);
	}

	static DateTime SavedRateTime(PlayerRun player)
	{
		// Single throws unless exactly one RateTime line exists. Substring(9) skips the eight
		// letters of the key and its tab, and the rest is a DateTime written with ToBinary.
		string line = File.ReadAllLines(player.Prefs).Single(l => l.StartsWith("RateTime\t"));
		return DateTime.FromBinary(long.Parse(line.Substring(9)));
	}

	// Boot

	[Fact]
	public void BootOpensTheMainMenuWithMusicAndKeepsAudio()
	{
		// The first state is the boot screen. Last("gold ") takes the final state line, printed
		// after leaving and re-entering the main menu with music0 still playing.
		PlayerRun player = new PlayerRun();
		player.Run("state", "tap Play", "tap Return", "state");
		Assert.StartsWith("scene 1  set 1 level 1  panel MainMenu", player.States()[0]);
		Assert.EndsWith("music playing music0", player.Last("gold "));
	}

	[Fact]
	public void MusicSavedOffStaysOffAtBoot()
	{
		PlayerRun player = new PlayerRun();
		// A saved Music 1 means music off; sound has no saved value and stays on.
		File.WriteAllText(player.Prefs, "Music\t1\n");
		player.Run("state");
		Assert.Equal("off", player.Field("music"));
		Assert.Equal("on", player.Field("sound"));
	}

	// Settings

	[Fact]
	public void SettingsToggleSoundAndMusicAndCycleTheSixLanguages()
	{
		PlayerRun player = new PlayerRun();
		// Five Lang taps go from English to Spanish and the sixth wraps back, so six languages
		// cycle. Close returns to the main menu.
		player.Run("tap Settings", "state", "tap SoundOff", "tap MusicOff", "tap Lang", "tap Lang", "tap Lang", "tap Lang", "tap Lang", "state", "tap Lang", "tap Close", "state");
		string[] states = player.States();
		Assert.Contains("panel Settings", states[0]);
		Assert.Contains("tweens playing: Settings.TweenScale", states[0]);
		Assert.Contains("language SP  sound off  music off", states[1]);
		Assert.Contains("label LangEspanol: Espanol", states[1]);
		Assert.DoesNotContain("label LangEnglish", states[1]);
		Assert.Equal("MainMenu", player.Field("panel"));
		Assert.Equal("English", player.Field("language"));

		// A second run reads back the saved settings: the sound and music choices and English are
		// kept.
		player.Run("state");
		Assert.Contains("language English  sound off  music off", player.Last("gold "));
	}

	[Fact]
	public void OnlyAFirstRunTakesTheSystemLanguage()
	{
		// With no prefs file, the run takes the system language, here German, shown as DE.
		PlayerRun player = new PlayerRun { Language = "German" };
		player.Run("tap Settings", "state");
		Assert.Equal("DE", player.Field("language"));
		Assert.Contains("label LangDeutsch: Deutsch", player.Output);

		// The rewritten file, with saved progress and Lang 3, replaces what the first run saved,
		// and that saved language wins over German.
		File.WriteAllText(player.Prefs, "LevelOpen\t" + FirstTwoLevelsOpen + "\nLang\t3\n");
		player.Run("state");
		Assert.Equal("FT", player.Field("language"));
	}

	// Sets screen

	[Fact]
	public void SetsScreenTurnsBetweenSetsAndLocksThoseShortOfStars()
	{
		PlayerRun player = new PlayerRun();
		// Swipe -200 turns to set 2, shown locked at 0/20 stars. Tapping the lock wobbles it, and
		// swiping back to set 1 shows no lock or goal labels.
		player.Run("tap Play", "swipe -200", "state", "tap Lock", "state", "wait 2", "swipe 200", "wait 2", "state");
		string[] states = player.States();
		Assert.StartsWith("scene 2  set 2", states[0]);
		Assert.Contains("Lock.TweenPosition", states[0]);
		Assert.Contains("label LockLabel: locked", states[0]);
		Assert.Contains("label StarsGoal2Label: 0/20", states[0]);
		Assert.Contains("Lock.TweenRotation", states[1]);
		Assert.StartsWith("scene 2  set 1", states[2]);
		Assert.DoesNotContain("label LockLabel", states[2]);
		Assert.DoesNotContain("StarsGoal", states[2]);
	}

	[Fact]
	public void TwentyStarsUnlockSetTwoWithTheAnimationAndOpenItsLevels()
	{
		PlayerRun player = new PlayerRun();
		// Six threes and a two make exactly 20 stars, the set 2 goal. The sets screen opens on set
		// 2; the lock shows with the unlock effect at 0.6 s and is gone 0.5 s later. Set2 then
		// leads to that set's first level.
		File.WriteAllText(player.Prefs, "Stars\t" + Stars(3, 3, 3, 3, 3, 3, 2) + "\n");
		player.Run("tap Play", "state", "wait 0.6", "state", "wait 0.5", "state", "tap Set2", "wait 2", "state");
		string[] states = player.States();
		Assert.StartsWith("scene 2  set 2", states[0]);
		Assert.Contains("open levels: 1-1 2-1", states[0]);
		Assert.Contains("label StarsGoal2Label: 20/20", states[0]);
		Assert.Contains("label LockLabel: locked", states[1]);
		Assert.Contains("label UnlockEffectLabel: unlock effect", states[1]);
		Assert.DoesNotContain("label LockLabel", states[2]);
		Assert.StartsWith("scene 3  set 2 level 1  panel Levels", states[3]);
		Assert.Contains("label Back2Label: set 2 picture", states[3]);
		Assert.Contains("label Task: Steal a swan from the bathroom", states[3]);
	}

	// Levels screen

	[Fact]
	public void LevelsScreenShowsTaskStarsLockAndPictureOfTheChosenSet()
	{
		PlayerRun player = new PlayerRun();
		File.WriteAllText(player.Prefs, "Stars\t" + Stars(2) + "\n");
		// One Lang tap switches to Russian, hence the Russian task. Stars(2) gives level 1-1 two
		// stars. In a fresh run level 1-2 is closed, so it shows the lock with no task or stars,
		// and Return goes back to the sets scene.
		player.Run("tap Settings", "tap Lang", "tap Close", "tap Play", "tap Set1", "wait 2", "state", "swipe -200", "wait 1.5", "state", "tap Return", "state");
		string[] states = player.States();
		Assert.StartsWith("scene 3  set 1 level 1  panel Levels", states[0]);
		Assert.Contains("label Back1Label: set 1 picture", states[0]);
		Assert.Contains("label Star2Label: *", states[0]);
		Assert.DoesNotContain("label Star3Label", states[0]);
		Assert.Contains("label Task: Похитить бейсбольный мяч из гостинной", states[0]);
		Assert.StartsWith("scene 3  set 1 level 2", states[1]);
		Assert.Contains("label LevelLockLabel: locked", states[1]);
		Assert.DoesNotContain("label Task", states[1]);
		Assert.DoesNotContain("label Star1Label", states[1]);
		Assert.Equal("2", player.Field("scene"));
	}

	// Energy

	[Fact]
	public void StartingALevelCostsOneEnergyThatRefillsIn300Seconds()
	{
		PlayerRun player = new PlayerRun();
		player.Run("tap Play", "tap Set1", "tap LevelCard", "state");
		Assert.Equal("4", player.Field("scene"));
		Assert.Equal("9/10", player.Field("energy"));

		// Back on the levels screen the count stays 9/10, and the 300 s refill timer reads 04:5x
		// this soon after.
		player.Run("tap Play", "tap Set1", "state");
		Assert.Equal("label EnergyLabel: 9/10", player.Last("label EnergyLabel"));
		Assert.StartsWith("label EnergyTime: 04:5", player.Last("label EnergyTime"));
	}

	[Fact]
	public void NoEnergyOrAClosedLevelWobblesTheCardAndLoadsNothing()
	{
		PlayerRun player = new PlayerRun();
		// No energy, with the refill 3000 s away: the card wobbles and the scene stays 3.
		// EnergyTime is written as DateTime ticks, unlike RateTime.
		File.WriteAllText(player.Prefs, "Energy\t0\nEnergyTime\t" + DateTime.Now.AddSeconds(3000).Ticks + "\n");
		player.Run("tap Play", "tap Set1", "tap LevelCard", "state");
		Assert.Equal("3", player.Field("scene"));
		Assert.Equal("0/10", player.Field("energy"));
		Assert.Contains("LevelCard.TweenRotation", player.Last("tweens playing"));

		player = new PlayerRun();
		// A fresh run with full energy: level 1-2 is closed, so the card wobbles there too and no
		// energy is spent.
		player.Run("tap Play", "tap Set1", "swipe -200", "wait 1.5", "tap LevelCard", "state");
		Assert.StartsWith("scene 3  set 1 level 2", player.Last("scene "));
		Assert.Equal("10/10", player.Field("energy"));
		Assert.Contains("LevelCard.TweenRotation", player.Last("tweens playing"));
	}

	// Rate prompt

	[Fact]
	public void RatePromptOpensTheStoreAndComesBackAYearOn()
	{
		PlayerRun player = new PlayerRun();
		// Rate 1 makes the prompt show over the levels screen. Rate opens the store page and saves
		// a RateTime about a year ahead; the 364 to 367 day range leaves room for a leap year and
		// the run's own time.
		File.WriteAllText(player.Prefs, "Rate\t1\n");
		player.Run("tap Play", "tap Set1", "state", "tap Rate", "state");
		Assert.Contains("panel PopUpScore", player.States()[0]);
		Assert.Equal("Levels", player.Field("panel"));
		Assert.Contains("label RateLabel: Rate", player.States()[0]);
		Assert.StartsWith("OpenURL: market://details?id=", player.Last("OpenURL"));
		Assert.InRange((SavedRateTime(player) - DateTime.Now).TotalDays, 364, 367);
	}

	[Fact]
	public void LatePutsThePromptOffForADayAndItComesBackThen()
	{
		PlayerRun player = new PlayerRun();
		File.WriteAllText(player.Prefs, "Rate\t1\n");
		// Late saves a RateTime roughly a day ahead, checked as 23 to 24 hours from now, and the
		// next run shows no prompt.
		player.Run("tap Play", "tap Set1", "tap Late", "state");
		Assert.Equal("Levels", player.Field("panel"));
		Assert.InRange((SavedRateTime(player) - DateTime.Now).TotalHours, 23, 24);

		player.Run("tap Play", "tap Set1", "state");
		Assert.Equal("Levels", player.Field("panel"));

		// A day later: the saved time has passed.
		string[] lines = File.ReadAllLines(player.Prefs).Where(l => !l.StartsWith("RateTime\t")).ToArray();
		// The new line holds a time one minute past, in the ToBinary form that SavedRateTime
		// reads.
		File.WriteAllLines(player.Prefs, lines.Concat(new[] { "RateTime\t" + DateTime.Now.AddMinutes(-1).ToBinary() }));
		player.Run("tap Play", "tap Set1", "state");
		Assert.Equal("PopUpScore", player.Field("panel"));
	}

	// Shop

	[Fact]
	public void ShopSellsCostumesAndPowerUpsForGoldAndPacksThroughBilling()
	{
		PlayerRun player = new PlayerRun();
		File.WriteAllText(player.Prefs, "Gold\t50000\n");
		// Costumes 1 and 5 and power-up 2 cost 7000 gold in all (50000 down to 43000), and the
		// owned costumes read 1100010. Gold10000 and Hints3 go through billing, which answers not
		// paid, so they leave gold unchanged. Close from a shop opened on the sets screen returns
		// there.
		player.Run("tap Play", "tap Shop", "tap Costume1", "state", "tap Costume5", "tap Costume0", "tap PowerUp2", "tap Gold10000", "tap Hints3", "state", "tap Close", "state");
		string[] states = player.States();
		Assert.Contains("label Costume1Price: Select", states[0]);
		Assert.Contains("label Costume0Price: Bought", states[0]);
		Assert.Contains("gold 43000  energy 10/10  hints 0  stars 0  costumes 1100010 wearing 0  power-ups 0/1/0", states[1]);
		Assert.Contains("label Costume0Price: Select", states[1]);
		Assert.Contains("label Costume1Price: Bought", states[1]);
		Assert.Contains("label Costume5Price: Bought", states[1]);
		Assert.Contains("label PowerUp2Count: 1", states[1]);
		Assert.Contains("label GoldLabel: 43000$", states[1]);
		Assert.Contains("GoogleAnalytics: Virtual | Purchase | Costume 1", player.Output);
		Assert.Contains("GoogleAnalytics: Virtual | Purchase | PowerUp 2", player.Output);
		Assert.Contains("GoogleIAB: purchase of com.thief.10000 answered: not paid", player.Output);
		Assert.Contains("GoogleIAB: purchase of com.hint.3 answered: not paid", player.Output);
		Assert.StartsWith("scene 2  set 1 level 1  panel Sets", states[2]);
	}

	[Fact]
	public void TooLittleGoldAsksToGoToTheShop()
	{
		PlayerRun player = new PlayerRun();
		// With no gold, tapping a costume raises the go-to-shop pop-up. No stays in the shop,
		// while Yes after PowerUp3 switches to Tab2. Close returns to the levels screen, where the
		// shop was opened.
		player.Run("tap Play", "tap Set1", "tap Shop", "tap Costume1", "state", "tap No", "state", "tap PowerUp3", "tap Yes", "state", "tap Close", "state");
		string[] states = player.States();
		Assert.Contains("panel PopUp ", states[0]);
		Assert.Contains("panel Shop", states[1]);
		Assert.Contains("panel Shop", states[2]);
		Assert.Contains("toggles on: Tab2", states[2]);
		Assert.Contains("gold 0  energy 10/10  hints 0  stars 0  costumes 1000000 wearing 0  power-ups 0/0/0", states[2]);
		Assert.Contains("panel Levels", states[3]);
	}

	// Tweet

	[Fact]
	public void TweetPostsTheGameMessageThroughTwitter()
	{
		PlayerRun player = new PlayerRun();
		// Tapping TW posts the message, and the listener's callback logs that it fired.
		player.Run("tap TW");
		Assert.StartsWith("TwitterSNS: posted message: Try out this game - https://", player.Last("TwitterSNS: posted"));
		Assert.Contains("TwitterSNSListener - OnMessagePosted() Fired.", player.Output);
	}

	// The Twitter plug-in's test screen

	[Fact]
	public void TwitterTestScreenButtonsCallTheServiceAndEscapeQuits()
	{
		PlayerRun player = new PlayerRun();
		player.Run("load 7", "state");
		// The first run only lists scene 7's GUI buttons. The second taps each of them in turn,
		// then presses Escape, which quits before any state prints.
		player.Run(new[] { "load 7" }.Concat(player.GuiButtons()).Concat(new[] { "key Escape", "state" }).ToArray());
		string[] calls =
		{
			"posted message: This is a test message.", "posted message: Cool unity3d plugins here.", "posted screenshot: ScreenShot Description",
			"LoadImageFromWeb: cannot read http://", "TwitterSNS: followed ", "TwitterSNS: signed in", "TwitterSNS: signed out", "IsUserLoggedIn(): False"
		};
		int at = 0;
		foreach (string call in calls)
		{
			at = player.Output.IndexOf(call, at, StringComparison.Ordinal);
			Assert.True(at >= 0, call);
		}
		Assert.Empty(player.States());
	}

	// Effects

	[Fact]
	public void MainMenuEffectsFitTheScreenAndTheLightFlickers()
	{
		PlayerRun player = new PlayerRun();
		// The light is off by 2 s and on again 0.5 s later.
		player.Run("state", "wait 2", "state", "wait 0.5", "state");
		Assert.Contains("textures: Background 1024x384, Title 300x100, Light 100x100\n", player.States()[0]);
		Assert.Contains("Light 100x100 off", player.States()[1]);
		Assert.DoesNotContain("Light 100x100 off", player.States()[2]);
	}
}
