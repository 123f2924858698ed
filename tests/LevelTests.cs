using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The jobs of play, each driven from the main menu on the placeholder house: the walkthrough is
/// newspaper (4), drawer (7, shows the key), key (10), door to room 2 (19), lock (29, opens the
/// door to room 3 at 39), box (44, with the newspaper, shows the cutter), cutter (47), glass case
/// (50, with the cutter) and the diamond (53), the win object.
/// </summary>
public class LevelTests
{
	const string AllLevelsOpen = "AAEAAAD/////AQAAAAAAAAAHAQAAAAICAAAABAAAAAoAAAAAAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEL";

	static readonly string[] ToRoom3 = { "click 4 -10.5", "wait 3.5", "click 7 -10.5", "wait 3", "click 10 -10.5", "wait 3", "click 19 -11", "wait 5", "click 29 -10.5", "wait 5", "click 39 -11", "wait 7" };
	static readonly string[] ToGlass = ToRoom3.Concat(new[] { "click 44 -10.5", "wait 3", "click 47 -10.5", "wait 3", "click 50 -10.5", "wait 3" }).ToArray();

	/// <summary>
	/// A player whose saved progress has every level open, plus the given saved keys.
	/// </summary>
	static PlayerRun Opened(params string[] keys)
	{
		PlayerRun player = new PlayerRun();
		File.WriteAllLines(player.Prefs, new[] { "LevelOpen\t" + AllLevelsOpen }.Concat(keys));
		return player;
	}

	/// <summary>
	/// From the main menu to a level, as a user swipes and taps, then the given commands.
	/// </summary>
	static string[] Play(int set, int level, params string[] then)
	{
		List<string> commands = new List<string> { "tap Play" };
		for (int i = 1; i < set; i++) commands.AddRange(new[] { "swipe -300", "wait 1.5" });
		commands.AddRange(new[] { "tap Set" + set, "wait 0.5" });
		for (int i = 1; i < level; i++) commands.AddRange(new[] { "swipe -300", "wait 1.5" });
		commands.AddRange(new[] { "tap LevelCard", "wait 0.2" });
		commands.AddRange(then);
		commands.Add("state");
		return commands.ToArray();
	}

	[Fact]
	public void LevelStartsWithHeroTimerOccupantsAndLocks()
	{
		PlayerRun player = Opened();
		player.Run(Play(1, 2, "wait 10"));
		Assert.Equal("4", player.Field("scene"));
		Assert.Equal("2", player.Field("level"));
		Assert.Equal("GameMenu", player.Field("panel"));
		Assert.Equal("9/10", player.Field("energy"));
		Assert.Contains("label Clock: 04:49", player.Output);
		Assert.StartsWith("hero: room 1 at (10.00, -13.60)", player.Last("hero:"));
		Assert.Equal("occupant vilian1(Clone): room 4", player.Last("occupant vilian1"));
		Assert.Equal("occupant vilian2(Clone): room 6", player.Last("occupant vilian2"));
		Assert.StartsWith("locked rooms: 6  vent exit at", player.Last("locked rooms"));
		Assert.Contains("object newspaper id 1 Take", player.Output);
		Assert.DoesNotContain("object key", player.Output);
	}

	[Fact]
	public void HeroWalksOnTheFloorOfHisRoomOnly()
	{
		PlayerRun player = Opened();
		player.Run(Play(1, 2, "click 15 -13", "state"));
		Assert.EndsWith("animation Hero0/CharacterWalkRight", player.Last("hero:"));
		player.Run(Play(1, 2, "click 15 -13", "wait 3", "click 30 -13", "wait 2"));
		Assert.Equal("hero: room 1 at (15.00, -13.00) animation Hero0/CharacterIdle2", player.Last("hero:"));
	}

	[Fact]
	public void TakingPutsTheItemInTheNextSlotAndPiecesMerge()
	{
		PlayerRun player = Opened();
		player.Run(Play(1, 2, "click 4 -10.5", "wait 3.5"));
		Assert.StartsWith("inventory: 1 ", player.Last("inventory:"));
		Assert.DoesNotContain("object newspaper", player.Output.Substring(player.Output.LastIndexOf("inventory:")));

		player.Run(Play(1, 8, "click 13 -10.5", "wait 3", "click 16 -10.5", "wait 3"));
		Assert.StartsWith("inventory: 201 ", player.Last("inventory:"));
	}

	[Fact]
	public void UsingNeedsTheItemAndOpensWhatWaitsOnIt()
	{
		PlayerRun player = Opened();
		player.Run(Play(1, 2, "click 19 -11", "wait 5", "click 29 -10.5", "wait 2.9", "state"));
		Assert.EndsWith("animation Hero0/CharacterFail", player.Last("hero:"));
		Assert.DoesNotContain("door door23", player.Output);

		player.Run(Play(1, 2, ToRoom3.Take(6).Concat(new[] { "click 19 -11", "wait 5", "state" }).ToArray()));
		Assert.Equal("inventory: 1 3  pulsing slots: 1", player.Last("inventory:"));
		player.Run(Play(1, 2, ToRoom3.Take(6).Concat(new[] { "click 19 -11", "wait 5", "click 29 -10.5", "wait 5" }).ToArray()));
		Assert.StartsWith("inventory: 1 ", player.Last("inventory:"));
		Assert.Contains("door door23 to room 3", player.Output);
		Assert.DoesNotContain("object lock", player.Output.Substring(player.Output.LastIndexOf("inventory:")));
	}

	[Fact]
	public void DoorTakesTheHeroIntoTheConnectedRoom()
	{
		PlayerRun player = Opened();
		player.Run(Play(1, 2, "click 19 -11", "wait 3.5", "state", "wait 2"));
		Assert.Contains("hidden", player.Output);
		Assert.Equal("hero: room 2 at (21.00, -13.60) animation Hero0/CharacterIdle2", player.Last("hero:"));
	}

	[Fact]
	public void VentMovesTheHeroSidewaysToItsExit()
	{
		PlayerRun player = Opened();
		player.Run(Play(1, 2, "click 19 -11", "wait 5", "click 23 -4.5", "wait 3", "click 30 -9.5", "wait 4", "state", "click 44 -6", "wait 6"));
		Assert.Contains("hero: room 2 at (30.00, -9.35) venting", player.Output);
		Assert.Equal("hero: room 3 at (44.00, -13.60) animation Hero0/CharacterIdle2", player.Last("hero:"));
	}

	[Fact]
	public void HidePlaceHidesTheHeroAndTheLampMovesHimBetweenRooms()
	{
		PlayerRun player = Opened();
		player.Run(Play(1, 2, "click 19 -11", "wait 5", "click 35 -13", "wait 90", "state"));
		Assert.Equal("occupant vilian1(Clone): room 2", player.Last("occupant vilian1"));
		Assert.Equal("hero: room 2 at (35.00, -13.60) hidden animation Hero0/CharacterIdle2", player.Last("hero:"));

		player.Run(Play(1, 2, "click 19 -11", "wait 5", "click 26 -4.5", "wait 4", "state", "click 26 -26.5", "wait 3"));
		Assert.Contains("hero: room 5 at (30.00, -29.60)", player.Output);
		Assert.StartsWith("hero: room 2 at (25.66, -6.00)", player.Last("hero:"));
	}
}
