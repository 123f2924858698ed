/*
 * Checks that what the player saves to its prefs file comes back in a fresh process, and that
 * damaged or missing entries fall back to defaults while readable ones are kept. Both tests write
 * the prefs file directly between runs.
 */
using System.IO;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void SavedProgressComesBackAfterARestart()
	{
		PlayerRun player = new PlayerRun { Language = "Japanese" };
		player.Run("tap Settings", "tap Lang", "tap SoundOff", "tap Close", "state");
		Assert.Equal("Russian", player.Field("language"));

		// A new process reads the same prefs file, so these values can only come from what the
		// first run saved.
		player.Run("state");
		Assert.Equal("Russian", player.Field("language"));
		Assert.Equal("off", player.Field("sound"));
		Assert.Equal("10/10", player.Field("energy"));
		Assert.Equal("open levels: 1-1", player.Last("open levels"));

		// Adds tab-separated key and value lines straight to the prefs file before the next run
		// loads it.
		File.AppendAllText(player.Prefs, "Gold\t5000\nHint\t2\n");
		player.Run("tap Play", "tap Shop", "tap Costume1", "tap PowerUp1", "tap Close", "tap Set1", "tap LevelCard");
		player.Run("state");
		Assert.Equal("2000", player.Field("gold"));
		Assert.Equal("1100000", player.Field("costumes"));
		Assert.Equal("1", player.Field("wearing"));
		Assert.Equal("1/0/0", player.Field("power-ups"));
		Assert.Equal("2", player.Field("hints"));
		Assert.Equal("9/10", player.Field("energy"));
	}

	[Fact]
	public void MissingOrDamagedDataGivesTheDefaults()
	{
		PlayerRun player = new PlayerRun();
		File.WriteAllText(player.Prefs, "LevelOpen\tnot-base64!\nStars\tAAAA\nEnergy\t3\nGold\t70\n");
		// Run replaces Output, so Field and Last see only this run's printout.
		player.Run("state");
		Assert.Equal("open levels: 1-1", player.Last("open levels"));
		Assert.Equal("10/10", player.Field("energy"));
		Assert.Equal("0", player.Field("stars"));
		Assert.Equal("70", player.Field("gold"));
	}
}
