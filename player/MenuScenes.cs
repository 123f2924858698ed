/*
 * Builds the boot and menu scenes from placeholders, plus the Settings and Shop panel builders
 * that the level scenes reuse. Register fills Engine.Scenes slots 0-3 and 7 with these builders.
 * Components get their references through Add's init actions, so each object is made before the
 * component that points at it. Settings returns its language labels for callers such as MainMenu
 * to wire into other components, and Also lets a caller set fields on a component right after
 * Button returns it.
 */
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// The boot scene (0), the menus (1 main menu, 2 sets, 3 levels) and the Twitter plug-in's test
/// screen (7): blank placeholders that hold what the scripts of these scenes look up.
/// </summary>
public static class MenuScenes
{
	public static void Register()
	{
		Engine.Scenes[0] = Boot;
		Engine.Scenes[1] = MainMenu;
		Engine.Scenes[2] = Sets;
		Engine.Scenes[3] = Levels;
		// Scene 7 holds nothing but one object with the test component.
		Engine.Scenes[7] = () => Add<TwitterSNSTest>(Obj("TwitterSNSTest"));
	}

	/// <summary>
	/// The persistent audio object and the Twitter listener.
	/// </summary>
	static void Boot()
	{
		// Both sources sit on one object: the first loops and goes to MusicController, the second
		// to SoundController.
		GameObject audio = Obj("Audio");
		AudioSource music = Add<AudioSource>(audio, a => a.loop = true);
		AudioSource sound = Add<AudioSource>(audio);
		// Clips are named by index: music0 to music3 and sound0 to sound12.
		Add<MusicController>(audio, m => { m.aus = music; m.clips = Enumerable.Range(0, 4).Select(i => Clip("music" + i)).ToArray(); });
		Add<SoundController>(audio, s => { s.aus = sound; s.clips = Enumerable.Range(0, 13).Select(i => Clip("sound" + i)).ToArray(); });
		Add<TwitterSNSListener>(Obj("TwitterSNS"));
	}

	static void MainMenu()
	{
		GameObject ui = Obj("UI Root");
		Add<UIController>(ui);
		GameObject main = Panel(ui, PanelType.Type.MainMenu);
		Add<SnapMainMenu>(Texture("Background", main, 1024, 768).gameObject);
		Add<Adjustment>(Texture("Title", main, 600, 200).gameObject);
		Add<LightEffect>(Texture("Light", main).gameObject);
		Button("Play", main, ClickAction.ActionType.Sets);
		Button("Settings", main, ClickAction.ActionType.Settings);
		Button("TW", main, ClickAction.ActionType.TW);
		Button("FB", main, ClickAction.ActionType.FB);
		// The main menu builds its own Settings panel and keeps the language labels it returns.
		GameObject[] languages = Settings(ui);
		Add<SMController>(Obj("SoundMusic", main), s =>
		{
			// The Settings panel is found as the first language label's parent, then each toggle
			// by the name Button gave it.
			GameObject settings = languages[0].transform.parent.gameObject;
			s.soundOn = settings.transform.Find("SoundOn").GetComponent<UIToggle>();
			s.soundOff = settings.transform.Find("SoundOff").GetComponent<UIToggle>();
			s.musicOn = settings.transform.Find("MusicOn").GetComponent<UIToggle>();
			s.musicOff = settings.transform.Find("MusicOff").GetComponent<UIToggle>();
			// Labels map in the order Settings made them: English, Russian, Deutsch, Francais,
			// Italiano, Espanol.
			s.langEng = languages[0]; s.langRu = languages[1]; s.langDe = languages[2];
			s.langFr = languages[3]; s.langIt = languages[4]; s.langSp = languages[5];
		});
	}

	/// <summary>
	/// The Settings panel; returns its six language objects, English first.
	/// </summary>
	public static GameObject[] Settings(GameObject ui)
	{
		GameObject settings = Panel(ui, PanelType.Type.Settings);
		Pop(settings);
		// Each sound or music button also gets a UIToggle in group 1 (sound) or 2 (music), apart
		// from the shop tabs in group 3.
		foreach (string name in new[] { "SoundOn", "SoundOff", "MusicOn", "MusicOff" })
		{
			Button(name, settings, name.StartsWith("Sound") ? ClickAction.ActionType.Sound : ClickAction.ActionType.Music);
			// Find reaches the button because Button has just named its object after the same
			// string.
			Add<UIToggle>(settings.transform.Find(name).gameObject, t => t.group = name.StartsWith("Sound") ? 1 : 2);
		}
		GameObject[] languages = new[] { "English", "Russian", "Deutsch", "Francais", "Italiano", "Espanol" }
			.Select(n => Label("Lang" + n, settings, n).gameObject).ToArray();
		// Also sets the Lang button's language fields on the ClickAction that Button returns.
		Button("Lang", settings, ClickAction.ActionType.Lang).Also(c =>
		{
			c.langEng = languages[0]; c.langRu = languages[1]; c.langDe = languages[2];
			c.langFr = languages[3]; c.langIt = languages[4]; c.langSp = languages[5];
		});
		Button("Close", settings, ClickAction.ActionType.Close);
		return languages;
	}

	/// <summary>
	/// The shop (tabs Tab1-Tab4 with costumes, power-ups, gold and hint packs) and the PopUp that
	/// asks to go to the shop when gold is short.
	/// </summary>
	public static void Shop(GameObject ui)
	{
		GameObject shop = Panel(ui, PanelType.Type.Shop);
		// Four tabs in toggle group 3, with only Tab1 on at first.
		for (int i = 1; i <= 4; i++)
		{
			int tab = i;
			Add<UIToggle>(Obj("Tab" + i, shop), t => { t.group = 3; t.value = tab == 1; });
		}
		GameObject content = Obj("ScrollView", shop);
		Add<UIScrollView>(content);
		GameObject costumes = Obj("Costumes", content);
		// Seven costumes with ids 0 to 6; each label shows its price followed by $, so Costume1
		// shows 2000$.
		int[] prices = { 0, 2000, 3000, 4000, 5000, 3000, 6000 };
		for (int i = 0; i < prices.Length; i++)
		{
			GameObject go = Obj("Costume" + i, costumes);
			UILabel price = Label("Costume" + i + "Price", go, prices[i] + "$");
			int id = i;
			Add<CostumesAction>(go, c => { c.id = id; c.price = price; c.priceCount = prices[id]; });
		}
		int[] powerPrices = { 0, 1000, 2000, 3000 };
		// Power-ups 1 to 3 take their price from powerPrices by id: 1000, 2000 and 3000.
		for (int i = 1; i <= 3; i++)
		{
			GameObject go = Obj("PowerUp" + i, content);
			UILabel count = Label("PowerUp" + i + "Count", go);
			int id = i;
			Add<ShootAction>(go, s => { s.id = id; s.price = powerPrices[id]; s.count = count; });
		}
		// Packs are named by amount, e.g. Gold10000 and Hints3.
		foreach (int amount in new[] { 10000, 22000, 45000, 70000 })
			Add<GoldAction>(Obj("Gold" + amount, content), g => g.amount = amount);
		foreach (int amount in new[] { 3, 7, 12, 15 })
			Add<HintAction>(Obj("Hints" + amount, content), h => h.amount = amount);
		Add<GoldLabel>(Label("GoldLabel", shop).gameObject);
		Button("Close", shop, ClickAction.ActionType.Close);

		// Second panel from Shop, built in every scene that builds the shop.
		GameObject popUp = Panel(ui, PanelType.Type.PopUp);
		Label("Message", popUp, "Not enough gold. Go to the shop?");
		Button("Yes", popUp, ClickAction.ActionType.Yes);
		Button("No", popUp, ClickAction.ActionType.No);
	}

	static void Sets()
	{
		GameObject ui = Obj("UI Root");
		Add<UIController>(ui);
		GameObject sets = Panel(ui, PanelType.Type.Sets);
		GameObject swipe = Obj("SetSwipe", sets);
		// Four set cards; the first three get a ClickAction that opens the level list, the fourth
		// gets none.
		TweenRotation[] cards = new TweenRotation[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject card = Obj("Set" + (i + 1), swipe);
			Add<UITexture>(card);
			Add<UIButton>(card);
			Add<BoxCollider>(card);
			cards[i] = Add<TweenRotation>(card, t => t.enabled = false);
			if (i < 3) Add<ClickAction>(card, c => c.action = ClickAction.ActionType.Levels);
			// StarsController fills its label when enabled, so the goal sits on the cards of sets 2
			// and 3, which are enabled as they turn in.
			if (i == 1 || i == 2)
			{
				UITexture goal = Texture("StarsGoal" + (i + 1), card);
				UILabel goalLabel = Label("StarsGoal" + (i + 1) + "Label", goal.gameObject);
				Add<StarsController>(goal.gameObject, s => s.label = goalLabel);
			}
		}
		// The lock's drop and wobble tweens and the hidden unlock effect go to SetSwipe along with
		// the four card tweens.
		GameObject lockSet = Obj("Lock", swipe);
		Caption(lockSet, "locked");
		Add<ClickAction>(lockSet, c => c.action = ClickAction.ActionType.Lock);
		TweenPosition drop = Add<TweenPosition>(lockSet, t => t.enabled = false);
		TweenRotation wobble = Add<TweenRotation>(lockSet, t => t.enabled = false);
		GameObject effect = Hidden(Obj("UnlockEffect", swipe));
		Caption(effect, "unlock effect");
		Add<DisableStar>(Label("Sparkle", effect, "*").gameObject, d => d.time = 1f);
		Add<SetSwipe>(swipe, s => { s.sets = cards; s.lockSet = drop; s.twRot = wobble; s.effect = effect; });
		Button("Shop", sets, ClickAction.ActionType.Shop);
		Button("Return", sets, ClickAction.ActionType.Return);
		// The sets scene carries the shop and its PopUp too.
		Shop(ui);
	}

	static void Levels()
	{
		GameObject ui = Obj("UI Root");
		Add<UIController>(ui);
		GameObject levels = Panel(ui, PanelType.Type.Levels);
		GameObject back = Obj("Back", levels);
		// One picture per set, Back1 to Back3, given to LevelsBackController in that order.
		UITexture[] pictures = Enumerable.Range(1, 3).Select(i => Texture("Back" + i, back)).ToArray();
		for (int i = 0; i < pictures.Length; i++) Caption(pictures[i].gameObject, "set " + (i + 1) + " picture");
		Add<LevelsBackController>(back, b => b.sets = pictures);

		GameObject starsObject = Obj("Stars", levels);
		GameObject[] stars = Enumerable.Range(1, 3).Select(i => Caption(Obj("Star" + i, starsObject), "*")).ToArray();
		Add<StarAction>(starsObject, s => s.stars = stars);

		// The card sits at y 480, and its slide tween runs from and to that same point; when it
		// finishes it calls SwipeAction.nextTween.
		GameObject card = Obj("LevelCard", levels, 0, 480);
		UILabel task = Label("Task", card);
		GameObject lockLevel = Caption(Obj("LevelLock", card), "locked");
		GameObject effect = Hidden(Caption(Obj("LevelEffect", card), "unlock effect"));
		// PingPong over 2 seconds; the only tween built in this scene that is not disabled here.
		TweenRotation lamp = Add<TweenRotation>(Obj("Lamp", levels), t => { t.style = UITweener.Style.PingPong; t.duration = 2f; });
		TweenPosition slide = Add<TweenPosition>(card, t => { t.from = new Vector3(0, 480, 0); t.to = new Vector3(0, 480, 0); t.duration = 0.35f; t.enabled = false; });
		Add<TweenRotation>(card, t => { t.duration = 0.35f; t.enabled = false; });
		Add<BoxCollider>(card);
		Add<ClickAction>(card, c => c.action = ClickAction.ActionType.Level);
		SwipeAction swipe = Add<SwipeAction>(card, s => { s.text = task; s.twLamp = lamp; s.lockLevel = lockLevel; s.effect = effect; });
		slide.onFinished.Add(swipe.nextTween);

		GameObject energy = Obj("Energy", levels);
		UILabel energyLabel = Label("EnergyLabel", energy);
		UILabel energyTime = Label("EnergyTime", energy);
		Add<EnergyController>(energy, e => { e.energyLabel = energyLabel; e.energyTime = energyTime; });
		Add<GoldLabel>(Label("GoldLabel", levels).gameObject);
		Button("Shop", levels, ClickAction.ActionType.Shop);
		Button("Return", levels, ClickAction.ActionType.Return);
		Shop(ui);

		// Rating popup, built last in the level list scene.
		GameObject rate = Panel(ui, PanelType.Type.PopUpScore);
		Label("Message", rate, "Do you like the game? Rate it!");
		Button("Rate", rate, ClickAction.ActionType.Rate);
		Button("Late", rate, ClickAction.ActionType.Late);
	}

	/// <summary>
	/// Runs action on value and returns the same value, so a chain can set fields on a builder's
	/// result without a temporary.
	/// </summary>
	public static T Also<T>(this T value, System.Action<T> action)
	{
		action(value);
		return value;
	}
}
