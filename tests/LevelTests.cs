/*
 * Plays levels end to end through PlayerRun, which runs lists of text commands from the main menu:
 * taps, swipes, clicks at world positions, waits and state dumps. Most tests first seed the saved
 * preferences with Opened, so the game reads them at boot. Play then builds the menu path to a set
 * and level and appends a closing state. ToRoom3 and ToGlass are shared walkthrough prefixes that
 * tests cut with Take, Skip and Concat. Checks read the latest state through Field, the last line
 * holding a given text through Last, or search the whole Output.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Play on the placeholder house, each test driven from the main menu: the walkthrough is
/// newspaper (4), drawer (7, shows the key), key (10), door to room 2 (19), lock (29, opens the
/// door to room 3 at 39), box (44, with the newspaper, shows the cutter), cutter (47), glass case
/// (50, with the cutter) and the diamond (53), the win object.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// Written as the LevelOpen value by Opened, so tests that use it reach any level without
	/// winning the ones before.
	/// </summary>
	const string AllLevelsOpen = "AAEAAAD/////AQAAAAAAAAAHAQAAAAICAAAABAAAAAoAAAAAAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEL";

	/// <summary>
	/// Each click is paired with a wait long enough for the hero to walk over and finish. Take(2)
	/// stops after the newspaper and Take(6) after the key (newspaper, drawer, key), so tests can
	/// branch off partway.
	/// </summary>
	static readonly string[] ToRoom3 = { "click 4 -10.5", "wait 3.5", "click 7 -10.5", "wait 3", "click 10 -10.5", "wait 3", "click 19 -11", "wait 5", "click 29 -10.5", "wait 5", "click 39 -11", "wait 7" };
	/// <summary>
	/// Carries on from room 3 through the box, cutter and glass case, leaving the diamond click at
	/// x 53 to each test.
	/// </summary>
	static readonly string[] ToGlass = ToRoom3.Concat(new[] { "click 44 -10.5", "wait 3", "click 47 -10.5", "wait 3", "click 50 -10.5", "wait 3" }).ToArray();

	/// <summary>
	/// A player whose saved progress has every level open, plus the given saved keys.
	/// </summary>
	static PlayerRun Opened(params string[] keys)
	{
		PlayerRun player = new PlayerRun();
		// File.WriteAllLines replaces any earlier file, so each call starts from exactly these
		// lines. Extra keys must be given as name, tab, value, the line format PlayerPrefs reads.
		File.WriteAllLines(player.Prefs, new[] { "LevelOpen\t" + AllLevelsOpen }.Concat(keys));
		return player;
	}

	/// <summary>
	/// From the main menu to a level, as a user swipes and taps, then the given commands.
	/// </summary>
	static string[] Play(int set, int level, params string[] then)
	{
		// Each swipe -300 turns one page, and the 1.5 s wait lets it settle before the next tap.
		// Play(3, 4) gives two set swipes, tap Set3, three level swipes, then tap LevelCard.
		List<string> commands = new List<string> { "tap Play" };
		for (int i = 1; i < set; i++) commands.AddRange(new[] { "swipe -300", "wait 1.5" });
		commands.AddRange(new[] { "tap Set" + set, "wait 0.5" });
		for (int i = 1; i < level; i++) commands.AddRange(new[] { "swipe -300", "wait 1.5" });
		commands.AddRange(new[] { "tap LevelCard", "wait 0.2" });
		commands.AddRange(then);
		// The closing state lets Field read the situation after every command in then has played.
		commands.Add("state");
		return commands.ToArray();
	}

	[Fact]
	public void LevelStartsWithHeroTimerOccupantsAndLocks()
	{
		PlayerRun player = Opened();
		// The clock starts at 300 s, so after the 0.2 s and 10 s waits it has 289.8 s left, shown
		// as 04:49. Entering the level spent one of the ten energy.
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
		// The key stays out of the scene until the drawer is used.
		Assert.DoesNotContain("object key", player.Output);
	}

	[Fact]
	public void HeroWalksOnTheFloorOfHisRoomOnly()
	{
		PlayerRun player = Opened();
		player.Run(Play(1, 2, "click 15 -13", "state"));
		Assert.EndsWith("animation Hero0/CharacterWalkRight", player.Last("hero:"));
		// The second click, at x 30, lies beyond room 1, so the hero stays where the first click
		// put him, at (15, -13).
		player.Run(Play(1, 2, "click 15 -13", "wait 3", "click 30 -13", "wait 2"));
		Assert.Equal("hero: room 1 at (15.00, -13.00) animation Hero0/CharacterIdle2", player.Last("hero:"));
	}

	[Fact]
	public void TakingPutsTheItemInTheNextSlotAndPiecesMerge()
	{
		PlayerRun player = Opened();
		// The newspaper, id 1, fills the first slot and leaves the room, so no newspaper object
		// follows the last inventory line.
		player.Run(Play(1, 2, "click 4 -10.5", "wait 3.5"));
		Assert.StartsWith("inventory: 1 ", player.Last("inventory:"));
		Assert.DoesNotContain("object newspaper", player.Output.Substring(player.Output.LastIndexOf("inventory:")));

		// A click that starts no walk (an object in another room, or on level 1 one the hint does
		// not point at) leaves the take to the newspaper the hero walks to.
		player.Run(Play(1, 2, "click 4 -10.5", "wait 0.5", "click 28.5 -10.5", "wait 4"));
		Assert.DoesNotContain("Exception", player.Output);
		Assert.StartsWith("inventory: 1 ", player.Last("inventory:"));
		player.Run(Play(1, 1, "tap Ok", "click 4 -10.5", "wait 0.3", "click 7 -10.5", "wait 4"));
		Assert.StartsWith("inventory: 1 ", player.Last("inventory:"));
		Assert.Contains("object drawer", player.Output.Substring(player.Output.LastIndexOf("inventory:")));

		// On level 1-8, the two pieces taken at x 13 and x 16 merge into the single item 201 in
		// the first slot.
		player.Run(Play(1, 8, "click 13 -10.5", "wait 3", "click 16 -10.5", "wait 3"));
		Assert.StartsWith("inventory: 201 ", player.Last("inventory:"));
	}

	[Fact]
	public void UsingNeedsTheItemAndOpensWhatWaitsOnIt()
	{
		PlayerRun player = Opened();
		// With no key, using the lock shows the fail animation 2.9 s later, and the door to room 3
		// never appears.
		player.Run(Play(1, 2, "click 19 -11", "wait 5", "click 29 -10.5", "wait 2.9", "state"));
		Assert.EndsWith("animation Hero0/CharacterFail", player.Last("hero:"));
		Assert.DoesNotContain("door door23", player.Output);

		// After the newspaper, drawer and key (Take(6)), the slots hold ids 1 and 3.
		player.Run(Play(1, 2, ToRoom3.Take(6).Concat(new[] { "click 19 -11", "wait 5", "state" }).ToArray()));
		Assert.Equal("inventory: 1 3  pulsing slots: 1", player.Last("inventory:"));
		// Using the key on the lock spends it, leaving only the newspaper, and opens door23. The
		// lock object is gone from the final state.
		player.Run(Play(1, 2, ToRoom3.Take(6).Concat(new[] { "click 19 -11", "wait 5", "click 29 -10.5", "wait 5" }).ToArray()));
		Assert.StartsWith("inventory: 1 ", player.Last("inventory:"));
		Assert.Contains("door door23 to room 3", player.Output);
		Assert.DoesNotContain("object lock", player.Output.Substring(player.Output.LastIndexOf("inventory:")));
	}

	[Fact]
	public void DoorTakesTheHeroIntoTheConnectedRoom()
	{
		PlayerRun player = Opened();
		// The state taken 3.5 s after the click finds the hero hidden while he passes the door.
		// Two seconds later he is idle in room 2 at x 21.
		player.Run(Play(1, 2, "click 19 -11", "wait 3.5", "state", "wait 2"));
		Assert.Contains("hidden", player.Output);
		Assert.Equal("hero: room 2 at (21.00, -13.60) animation Hero0/CharacterIdle2", player.Last("hero:"));

		// Level 2 has no entry for the door to room 4: a click there only walks the hero.
		player.Run(Play(1, 2, "click 1.5 -11", "wait 5"));
		Assert.DoesNotContain("Exception", player.Output);
		Assert.Equal("hero: room 1 at (1.50, -11.00) animation Hero0/CharacterIdle2", player.Last("hero:"));
	}

	[Fact]
	public void VentMovesTheHeroSidewaysToItsExit()
	{
		PlayerRun player = Opened();
		// In room 2 the hero enters the vent, and the mid-run state shows him venting at (30,
		// -9.35). The click at x 44 sends him to the exit in room 3, where he stands on the floor
		// at -13.60.
		player.Run(Play(1, 2, "click 19 -11", "wait 5", "click 23 -4.5", "wait 3", "click 30 -9.5", "wait 4", "state", "click 44 -6", "wait 6"));
		Assert.Contains("hero: room 2 at (30.00, -9.35) venting", player.Output);
		Assert.Equal("hero: room 3 at (44.00, -13.60) animation Hero0/CharacterIdle2", player.Last("hero:"));
	}

	[Fact]
	public void HidePlaceHidesTheHeroAndTheLampMovesHimBetweenRooms()
	{
		PlayerRun player = Opened();
		// Ninety seconds hidden at x 35 give vilian1 time to come into room 2 without catching the
		// hero, who is still there and hidden.
		player.Run(Play(1, 2, "click 19 -11", "wait 5", "click 35 -13", "wait 90", "state"));
		Assert.Equal("occupant vilian1(Clone): room 2", player.Last("occupant vilian1"));
		Assert.Equal("hero: room 2 at (35.00, -13.60) hidden animation Hero0/CharacterIdle2", player.Last("hero:"));

		// After the lamp at (26, -4.5), the state shows the hero in room 5. The click at (26,
		// -26.5) takes him back up to room 2 beside the lamp.
		player.Run(Play(1, 2, "click 19 -11", "wait 5", "click 26 -4.5", "wait 4", "state", "click 26 -26.5", "wait 3"));
		Assert.Contains("hero: room 5 at (30.00, -29.60)", player.Output);
		Assert.StartsWith("hero: room 2 at (25.66, -6.00)", player.Last("hero:"));
	}

	[Fact]
	public void WinningPaysStarsTimeAndHintsAndOpensTheNextLevel()
	{
		PlayerRun player = new PlayerRun();
		// A fresh player has only level 1-1 open, so the path needs no swipes. The two Ok taps
		// close tutorial pop-ups, one on arrival and one after the newspaper, which is why ToRoom3
		// is split after Take(2).
		player.Run(new[] { "tap Play", "tap Set1", "wait 0.5", "tap LevelCard", "wait 0.2", "tap Ok" }
			.Concat(ToRoom3.Take(2)).Concat(new[] { "tap Ok" }).Concat(ToGlass.Skip(2)).Concat(new[] { "click 53 -10.5", "wait 3", "state" }).ToArray());
		Assert.Equal("Complete", player.Field("panel"));
		Assert.Equal("0", player.Field("timeScale"));
		Assert.Equal("3", player.Field("stars"));
		Assert.Equal("3", player.Field("hints"));
		// Gold is 1500 plus 10 for each whole second left. For example, 241.7 s left gives 1500 +
		// 2410 = 3910.
		int left = (int)float.Parse(player.Field("left"), System.Globalization.CultureInfo.InvariantCulture);
		Assert.Equal((1500 + left * 10).ToString(), player.Field("gold"));
		// Winning 1-1 opens 1-2.
		Assert.Equal("open levels: 1-1 1-2", player.Last("open levels"));
	}

	[Fact]
	public void OneStarIsLitAndPaidPerThresholdPassed()
	{
		PlayerRun player = Opened();
		// Waiting 190 s more before taking the diamond passes only one star threshold. The pay is
		// then a flat 500 with no time bonus, unlike the three-star win.
		player.Run(Play(1, 2, ToGlass.Concat(new[] { "wait 190", "click 53 -10.5", "wait 5" }).ToArray()));
		Assert.Equal("Complete", player.Field("panel"));
		Assert.Equal("1", player.Field("stars"));
		Assert.Equal("500", player.Field("gold"));
		Assert.Equal("label Score: 500$", player.Last("label Score"));
	}

	[Fact]
	public void OccupantCatchesTheHeroAndBustsHimWhenNoChoiceIsMade()
	{
		PlayerRun player = Opened();
		// On level 1-6, the door at x 1.5 leads into vilian1's room 4, and the first state is
		// taken during the catch. Seventeen seconds with no choice end in Busted with time
		// stopped.
		player.Run(Play(1, 6, "click 1.5 -11", "wait 6", "state", "wait 17"));
		Assert.Contains("GoogleAnalytics: Level 1-6 | Cought | 0", player.Output);
		Assert.Contains(" caught animation", player.Output);
		Assert.Contains("occupant vilian1(Clone): room 4 catching", player.Output);
		Assert.Equal("Busted", player.Field("panel"));
		Assert.Equal("0", player.Field("timeScale"));
	}

	[Fact]
	public void PowerUpPutsTheOccupantToSleepAndWithNoneLeftOpensTheShop()
	{
		// One saved tranquilizer (ShootTime 1): Shoot1 puts the catching occupant to sleep and
		// leaves 0/0/0. In the second run, tapping Shoot1 again once none are left opens the shop.
		PlayerRun player = Opened("ShootTime\t1");
		player.Run(Play(1, 6, "click 1.5 -11", "wait 6", "tap Shoot1", "wait 1", "state", "wait 5"));
		Assert.Contains("occupant vilian1(Clone): room 4 asleep", player.Output);
		Assert.Contains("GoogleAnalytics: Tranq 5 sec | Power Up Use | Level 1-6", player.Output);
		Assert.Equal("0/0/0", player.Field("power-ups"));
		player.Run(Play(1, 6, "click 1.5 -11", "wait 6", "tap Shoot1", "wait 7", "tap Shoot1"));
		Assert.Equal("Shop", player.Field("panel"));
	}

	[Fact]
	public void TimerBustsAtZeroAndReplayRestartsTheLevel()
	{
		PlayerRun player = Opened();
		// Waiting 301 s runs the 300 s clock out. Replay restarts it, and the one-second wait
		// after that leaves 299.0.
		player.Run(Play(1, 2, "wait 301", "state", "tap Replay", "wait 1"));
		Assert.Contains("panel Busted  timeScale 0", player.Output);
		Assert.Equal("GameMenu", player.Field("panel"));
		Assert.Equal("299.0", player.Field("left"));
		// ReturnLevels on the Busted panel goes back to the levels screen, scene 3.
		player.Run(Play(1, 2, "wait 301", "tap ReturnLevels", "wait 0.5"));
		Assert.Equal("3", player.Field("scene"));
	}

	[Fact]
	public void PauseStopsTimeAndPlayBringsTheGameMenuBack()
	{
		PlayerRun player = Opened();
		// Only the 0.2 s after the card runs before the pause, so the clock stands at 299.8 and
		// the 2 s spent paused do not count. Settings and Close happen while still paused.
		player.Run(Play(1, 2, "tap Pause", "wait 2", "tap Settings", "tap Close", "state", "tap Play", "wait 1"));
		Assert.Contains("panel Pause  timeScale 0  time left 299.8", player.Output);
		Assert.Equal("GameMenu", player.Field("panel"));
		Assert.Equal("1", player.Field("timeScale"));
	}

	[Fact]
	public void HintPointsAtTheNextObjectFreezesTimeAndEnds()
	{
		// One saved hint: the arrow points at the newspaper at (4, -10.5) and time stops while the
		// text shows. Four seconds later time runs again, the arrow is gone and the count is 0.
		PlayerRun player = Opened("Hint\t1");
		player.Run(Play(1, 2, "tap Hint", "wait 0.5", "state", "wait 4"));
		Assert.Contains("hint arrow at (4.00, -10.50)", player.Output);
		Assert.Contains("label HintText: Take the key from the table", player.Output);
		Assert.Contains("timeScale 0", player.Output);
		Assert.Equal("0", player.Field("hints"));
		Assert.Equal("1", player.Field("timeScale"));
		Assert.DoesNotContain("hint arrow", player.Output.Substring(player.Output.LastIndexOf("scene ")));

		// With the only hint spent in the run before, Hint on level 1-3 opens the shop.
		player.Run(Play(1, 3, "tap Hint"));
		Assert.Equal("Shop", player.Field("panel"));
	}

	[Fact]
	public void TutorialPopUpsWaitForOk()
	{
		PlayerRun player = Opened();
		// On level 1-4, the object at x 7 raises a tutorial pop-up that stops time. After Ok the
		// game menu is back and the power-up counts read 0/1/0.
		player.Run(Play(1, 4, "click 7 -10.5", "wait 3", "state", "tap Ok"));
		Assert.Contains("panel PopUpTutorial  timeScale 0", player.Output);
		Assert.Contains("label Tip: Take a tranquilizer", player.Output);
		Assert.Equal("GameMenu", player.Field("panel"));
		Assert.Equal("0/1/0", player.Field("power-ups"));
	}

	[Fact]
	public void OccupantScriptReleasesTheOccupantAndTheCameraFollowsIt()
	{
		PlayerRun player = Opened();
		// On level 1-5, using the drawer at x 7 releases an occupant, and within five seconds the
		// camera follows occupant 0.
		player.Run(Play(1, 5, "click 7 -10.5", "wait 3", "state", "wait 5"));
		Assert.Contains("following occupant 0", player.Output);
	}

	[Fact]
	public void ScriptedReactionReleasesItsOccupantForANewWait()
	{
		PlayerRun player = Opened();
		// On level 3-4, using the drawer ten seconds in keeps vilian1 in room 4 for the next 36 s.
		// Without that click he has reached room 5 by 49 s.
		player.Run(Play(3, 4, "wait 10", "click 7 -10.5", "wait 36"));
		Assert.Equal("occupant vilian1(Clone): room 4", player.Last("occupant vilian1"));
		player.Run(Play(3, 4, "wait 49"));
		Assert.Equal("occupant vilian1(Clone): room 5", player.Last("occupant vilian1"));

		// After the drawer (id 5), the diamond (id 9) sends the occupant to room 5.
		player.Run(Play(3, 4, ToGlass.Concat(new[] { "click 53 -10.5", "wait 3" }).ToArray()));
		Assert.Equal("Complete", player.Field("panel"));
		Assert.Equal("occupant vilian1(Clone): room 5", player.Last("occupant vilian1"));
	}

	[Fact]
	public void BlinkPulsesUsableObjectsOfTheHerosRoomInTurn()
	{
		PlayerRun player = Opened();
		// The first state shows the newspaper at (4, -11) pulsing. Eight seconds later the last
		// state shows the pulse on the drawer at (7, -11).
		player.Run(Play(1, 2, "state", "wait 8"));
		Assert.Contains("blink at (4.00, -11.00)", player.Output);
		Assert.Contains("blink at (7.00, -11.00)", player.Last("locked rooms"));
	}

	[Fact]
	public void MarkerClickFollowsTheOccupantAndTheHerosMarkerComesBack()
	{
		// The saved Costumes value is used as given. A run with no commands only collects the GUI
		// buttons; the first is the occupant's marker, and its text is replayed as a command.
		PlayerRun player = Opened("Costumes\tAAEAAAD/////AQAAAAAAAAARAQAAAAcAAAAGAgAAAAExBgMAAAABMAkDAAAACQMAAAAJAwAAAAkCAAAACQIAAAAL");
		player.Run(Play(1, 2));
		string occupant = player.GuiButtons()[0];
		player.Run(Play(1, 2, occupant, "wait 1"));
		Assert.EndsWith("following occupant 0", player.Last("camera at"));
		// While the camera follows the occupant, the first GUI button is the hero's marker, and
		// clicking it ends the follow.
		string hero = player.GuiButtons()[0];
		player.Run(Play(1, 2, occupant, "wait 1", hero, "wait 1"));
		Assert.DoesNotContain("following", player.Last("camera at"));
	}

	[Fact]
	public void ScreenshotTweetPaysAndHidesItsButton()
	{
		PlayerRun player = Opened();
		// After the win, TWScreen posts the screenshot; gold ends at 2000 and the button's label
		// is gone from the last state.
		player.Run(Play(1, 2, ToGlass.Concat(new[] { "click 53 -10.5", "wait 3", "tap TWScreen", "wait 0.5" }).ToArray()));
		Assert.Contains("TwitterSNS: posted screenshot", player.Output);
		Assert.Equal("2000", player.Field("gold"));
		Assert.DoesNotContain("TWScreenLabel", player.Output.Substring(player.Output.LastIndexOf("scene ")));
	}
}
