/*
 * Builds the placeholder house, game UI and controllers for the level scenes, then prints a text
 * snapshot of a running level. Register points scenes 4-6 at Level, which calls Occupant,
 * UseTypeObjects and Doors and hands their lists to the components on _Controllers through the
 * init actions of Add. State later finds those controllers again by name. Object and door
 * properties carry 1-based levelId values, while the controller lists are indexed from 0 by
 * LevelsController.currentLevel. Coordinates are world units with the house at the origin: the
 * upper row spans y 0 to -16 and the lower row y -16 to -32.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// The level scenes 4-6 (sets 1-3): one blank placeholder house for every level. Six rooms 20
/// wide and 16 high (1-3 on top, 4-6 below), doors, objects of every use type, a vent, a hide
/// place, a lamp and two occupants made from the prefabs vilian1 and vilian2.
/// </summary>
public static class LevelScenes
{
	/// <summary>
	/// Number of levels per set; every per-level list built here has this many entries, less any
	/// level an item or door skips.
	/// </summary>
	const int Levels = 10;
	/// <summary>
	/// Layer given to everything that can be clicked: items, doors, the hide place and the vent
	/// exit.
	/// </summary>
	const int Objects = 11;
	/// <summary>
	/// Layer of the six room floor colliders; Vents below is the layer of the single vent floor
	/// collider.
	/// </summary>
	const int Floors = 8;
	const int Vents = 12;
	/// <summary>
	/// Subtracted from an object's x to give its path point: an item at x 4 walks to x -6.66.
	/// </summary>
	const float Walk = 10.66f;

	public static void Register()
	{
		for (int set = 1; set <= 3; set++)
		{
			// The copy gives each lambda its own value; a C# for loop shares one variable across
			// iterations, so capturing set would make all three scenes call Level(4).
			int n = set;
			Engine.Scenes[set + 3] = () => Level(n);
		}
	}

	/// <summary>
	/// x and y are the room's top-left corner, while the width and height fields hold the right and
	/// bottom edges, not sizes. Room 5: (5 - 1) % 3 * 20 = 20 and it is in the lower row, so the
	/// result is Rect(20, -16, 40, -32).
	/// </summary>
	static Rect Room(int room)
	{
		float left = (room - 1) % 3 * 20, top = room <= 3 ? 0 : -16;
		return new Rect(left, top, left + 20, top - 16);
	}

	/// <summary>
	/// Picks the walking line from the row y falls in: above -16 it is the upper row, so y -11
	/// gives -13.6 and y -27 gives -29.6.
	/// </summary>
	static float Feet(float y)
	{
		return y > -16 ? -13.6f : -29.6f;
	}

	/// <summary>
	/// Placeholder object with a SpriteRenderer whose sprite is made from the object's name, set on
	/// the given layer at local x, y.
	/// </summary>
	static GameObject Thing(string name, GameObject parent, float x, float y, int layer)
	{
		GameObject go = Obj(name, parent, x, y);
		go.layer = layer;
		Add<SpriteRenderer>(go, r => r.sprite = Sprite.Create(name, 64, 64, 45));
		return go;
	}

	/// <summary>
	/// An object with the same properties on every level but those it skips.
	/// </summary>
	static SetObject Item(GameObject parent, string name, int id, SetObject.BaseObject.UseType type, float x, float y,
		int withId = 0, int afterId = 0, string showId = "", bool spriteShown = false, params int[] skip)
	{
		GameObject go = Thing(name, parent, x, y, Objects);
		// The scale of 2 also doubles the collider, so the 1.2 box covers 2.4 units and its 0.25
		// centre sits 0.5 above the object; Centre depends on this.
		go.transform.localScale = Vector3.one * 2;
		Add<BoxCollider2D>(go, c => { c.center = new Vector2(0, 0.25f); c.size = new Vector2(1.2f, 1.2f); });
		// One BaseObject per level from 1 to Levels, leaving out skipped ones: skip 10 gives nine
		// entries for levels 1-9, so a list index need not equal level - 1. Every entry shares the
		// same id, use type, links and path point.
		return Add<SetObject>(go, s => s.levelProperties = Enumerable.Range(1, Levels).Where(l => !skip.Contains(l)).Select(l =>
			new SetObject.BaseObject(l)
			{
				id = id, useType = type, withId = withId, afterId = afterId, showId = showId, showIds = new string[0],
				spriteShown = spriteShown, pathPoint = new Vector3(x - Walk, Feet(y), 0)
			}).ToList());
	}

	/// <summary>
	/// A door in the room at x, y leading to room; absent on the skipped levels.
	/// </summary>
	static DoorObject Door(GameObject parent, int from, int to, float x, float y, bool open = true, int afterId = 0, params int[] skip)
	{
		// Named from the two rooms, e.g. door23 for the door in room 2 leading to room 3.
		GameObject go = Thing("door" + from + to, parent, x, y, Objects);
		Add<BoxCollider2D>(go, c => c.size = new Vector2(1.5f, 3f));
		return Add<DoorObject>(go, d =>
		{
			d.room = to;
			d.doorTime = 1f;
			d.pathPoint = new Vector3(x - Walk, Feet(y), 0);
			// A door that starts closed is also marked not available on every level it has, and
			// each entry gets the same afterId.
			d.levelProperties = Enumerable.Range(1, Levels).Where(l => !skip.Contains(l))
				.Select(l => new DoorObject.DoorLevel(l) { open = open, avaliable = open, afterId = afterId }).ToList();
		});
	}

	/// <summary>
	/// Links the two sides of a doorway both ways, so each door's connection is the door on the
	/// other side.
	/// </summary>
	static void Connect(DoorObject a, DoorObject b)
	{
		a.connection = b;
		b.connection = a;
	}

	/// <summary>
	/// The prefab vilianN, made once and kept as an asset across scene loads.
	/// </summary>
	static void Occupant(int id)
	{
		// Returns at once when the prefab is already registered, so later level loads reuse the
		// first one instead of building another.
		if (Resources.Assets.ContainsKey("vilian" + id)) return;
		GameObject prefab = Thing("vilian" + id, null, 0, 0, 0);
		Engine.MakeAsset(prefab);
		prefab.SetActive(false);
		Add<Animator>(prefab);
		Add<GUIController>(prefab, g => g.viliant = new GUIStyle());
		// The zzz child starts hidden, placed 2 units above the body.
		GameObject zzz = Hidden(Thing("zzz", prefab, 0, 2, 0));
		Add<Zzz>(zzz);
		Thing("body", prefab, 0, 0, 0);
		Resources.Assets["vilian" + id] = prefab;
	}

	/// <summary>
	/// Builds a whole level scene. Controllers receive their references through Add's init actions,
	/// so every object they point at is made earlier in this method.
	/// </summary>
	static void Level(int set)
	{
		Occupant(1);
		Occupant(2);
		// Obj sets local z 0; the next line moves the camera back to z -10, in front of the
		// sprites at z 0.
		GameObject camera = Obj("Main Camera", null, 14.22f, -8);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(14.22f, -8, -10);
		Add<Camera>(camera);

		GameObject house = Obj("house");
		SpriteRenderer setSprite = Add<SpriteRenderer>(Obj("set", house), r => r.sprite = Sprite.Create("set", 2700, 1440, 45));
		// One polygon per room, a band inside its walls: room 1 spans x 0.2 to 19.8 and, with the
		// parent's y of 8, y -10 to -15.5. Rooms in the lower row sit 16 lower.
		PolygonCollider2D[] floors = Enumerable.Range(1, 6).Select(room =>
		{
			GameObject floor = Obj("floor" + room, house, 0, 8);
			floor.layer = Floors;
			Rect r = Room(room);
			return Add<PolygonCollider2D>(floor, p => p.points = new[]
			{
				new Vector2(r.x + 0.2f, r.y - 10 - 8), new Vector2(r.width - 0.2f, r.y - 10 - 8),
				new Vector2(r.width - 0.2f, r.y - 15.5f - 8), new Vector2(r.x + 0.2f, r.y - 15.5f - 8)
			});
		}).ToArray();
		GameObject ventFloor = Obj("ventFloor", house);
		ventFloor.layer = Vents;
		// The vent floor is a band from x 20 to 47 and y -8 to -11.
		Add<PolygonCollider2D>(ventFloor, p => p.points = new[] { new Vector2(20, -8), new Vector2(47, -8), new Vector2(47, -11), new Vector2(20, -11) });

		GameObject things = Obj("objects", house);
		// objects goes to SetController and hints to HintController further down.
		UseTypeObjects(things, out List<SetObject> objects, out List<SetObject> hints);
		List<DoorObject> doors = Doors(Obj("doors", house));
		GameObject hide = Obj("hidePlace", house, 35, -13.6f);
		hide.layer = Objects;
		Add<BoxCollider2D>(hide, c => c.size = new Vector2(2, 3));
		GameObject ventExit = Obj("ventExit", house, 44, -6);
		ventExit.layer = Objects;
		Add<BoxCollider2D>(ventExit, c => c.size = new Vector2(2, 2));
		// One flag per level: true for levels 1-9 and false for level 10, the level the vent item
		// skips. The exit point is Walk left of the exit, 33.34, on the upper walking line.
		Add<VentingController>(ventExit, v => { v.levels = Enumerable.Range(1, Levels).Select(l => l != Levels).ToArray(); v.exitPoint = new Vector2(44 - Walk, -13.6f); });
		// One lock marker at each room's centre: room 4 gives x 10, y -24.
		GameObject[] locks = Enumerable.Range(1, 6).Select(room => Obj("lock" + room, house, Room(room).x + 10, Room(room).y - 8)).ToArray();
		Obj("vilians");

		GameObject hero = Thing("character", null, 0, 0, 0);
		hero.transform.localScale = Vector3.one * 2.3f;
		Add<Animator>(hero);
		Add<GUIController>(hero, g => g.viliant = new GUIStyle());
		Thing("shadow", hero, 0, 0, 0);
		// These hidden objects are made here only to be handed to BlinkContoller,
		// CharacterController and CustomScriptController below.
		GameObject blink = Hidden(Thing("blink", null, 0, 0, 0));
		GameObject set2Hide = Hidden(Obj("set2Hide"));
		GameObject set3Hide = Hidden(Obj("set3Hide"));
		GameObject custom23 = Hidden(Obj("custom23"));
		GameObject custom24 = Hidden(Obj("custom24"));

		GameObject ui = Obj("UI Root");
		Add<UIController>(ui);
		GameObject menu = Panel(ui, PanelType.Type.GameMenu);
		GameObject clock = Obj("Clock", menu);
		UILabel timeLabel = Add<UILabel>(clock);
		UITexture timeBar = Texture("TimeBar", menu, 400, 20);
		Add<TimeController>(clock, t => { t.timeLabel = timeLabel; t.timeTexture = timeBar; });
		Button("Hint", menu, ClickAction.ActionType.Hint);
		Button("Pause", menu, ClickAction.ActionType.Pause);
		Label("HintText", menu).tag = "Hint";
		GameObject inventory = Obj("Inventory", menu);
		// Six slots, each with a disabled TweenScale; State reports a slot as pulsing while that
		// tween is enabled.
		for (int i = 0; i < 6; i++)
		{
			GameObject slot = Obj("Slot" + i, inventory);
			Add<UITexture>(slot);
			Add<InventoryClick>(slot);
			Add<TweenScale>(slot, t => { t.duration = 0.5f; t.enabled = false; });
			Add<UI2DSprite>(Obj("Icon", slot));
		}
		Add<InventoryController>(inventory);
		GameObject shoot = Obj("Shoot", menu);
		Label("Timer", shoot);
		for (int i = 1; i <= 3; i++)
		{
			int id = i;
			UILabel count = Label("Count", Obj("Shoot" + i, shoot));
			Add<ShootAction>(count.transform.parent.gameObject, s => { s.id = id; s.count = count; });
		}
		GameObject shield = Thing("shield", null, 0, 0, 0);

		GameObject pause = Panel(ui, PanelType.Type.Pause);
		// The button strip starts at x 300 in the pause panel; when its TweenPosition finishes it
		// calls Play's TweenComplete.
		GameObject slide = Obj("Buttons", pause, 300);
		ClickAction play = Button("Play", slide, ClickAction.ActionType.Play);
		Button("Settings", slide, ClickAction.ActionType.Settings);
		Button("Shop", slide, ClickAction.ActionType.Shop);
		Button("ShopHint", slide, ClickAction.ActionType.ShopHint, 300);
		Button("Replay", slide, ClickAction.ActionType.Replay);
		Button("ReturnLevels", slide, ClickAction.ActionType.ReturnLevels);
		Add<TweenPosition>(slide, t => { t.duration = 0.4f; t.enabled = false; }).onFinished.Add(play.TweenComplete);

		GameObject complete = Panel(ui, PanelType.Type.Complete);
		Pop(complete);
		// The three star objects go to ScoreAction on the Score label.
		GameObject[] stars = Enumerable.Range(1, 3).Select(i => Obj("CompleteStar" + i, complete)).ToArray();
		Add<ScoreAction>(Label("Score", complete).gameObject, s => s.stars = stars);
		Add<DisableStar>(Obj("Sparkle", complete), d => d.time = 2f);
		Button("TWScreen", Obj("Twitter", complete), ClickAction.ActionType.TWScreen);
		Button("Next", complete, ClickAction.ActionType.Next);
		Button("Levels", complete, ClickAction.ActionType.Levels);
		Button("Replay", complete, ClickAction.ActionType.Replay);

		GameObject busted = Panel(ui, PanelType.Type.Busted);
		Pop(busted);
		Button("Replay", busted, ClickAction.ActionType.Replay);
		Button("ReturnLevels", busted, ClickAction.ActionType.ReturnLevels);

		// The game scene carries its own Settings, Shop and PopUp panels, built the same way as in
		// the menu scenes.
		MenuScenes.Settings(ui);
		MenuScenes.Shop(ui);
		GameObject tutorial = Panel(ui, PanelType.Type.PopUpTutorial);
		UILabel tip = Label("Tip", tutorial);
		Button("Ok", tutorial, ClickAction.ActionType.Ok);

		// State finds every controller through this object's name, and the arrow must stay its
		// direct child for transform.Find("arrow") to reach it.
		GameObject controllers = Obj("_Controllers");
		Hidden(Thing("arrow", controllers, 0, 0, 0));
		Add<CharacterController>(controllers, c => { c.character = hero; c.set2Hide = set2Hide; c.set3Hide = set3Hide; });
		// Ten entries indexed from 0 by LevelsController.currentLevel, each with new lists but the
		// same two occupants: occupant 1 through rooms 4, 5, 2 with waitTime 40, occupant 2
		// through rooms 6, 5 with waitTime 90.
		Add<ViliansController>(controllers, v => v.levelsVilians = Enumerable.Range(0, Levels).Select(l => new ViliansController.BaseVilian
		{
			vilians = new List<ViliansController.BaseVilian.Vilian>
			{
				new ViliansController.BaseVilian.Vilian { id = 1, rooms = new List<int> { 4, 5, 2 }, waitTime = 40 },
				new ViliansController.BaseVilian.Vilian { id = 2, rooms = new List<int> { 6, 5 }, waitTime = 90 }
			}
		}).ToList());
		// Room colliders and room rectangles are both in room order 1 to 6.
		Add<CameraController>(controllers, c => { c.set = setSprite; c.character = hero.transform; c.roomColliders = floors; c.roomsRects = Enumerable.Range(1, 6).Select(Room).ToArray(); });
		Add<InputController>(controllers);
		Add<SetController>(controllers, s =>
		{
			s.objects = objects;
			s.doorObjects = doors;
			// Every level's win id is 9, the diamond, and every level starts in room 1.
			s.winIds = Enumerable.Repeat(9, Levels).ToList();
			s.startRoom = Enumerable.Repeat(1, Levels).ToList();
		});
		Add<CustomScriptController>(controllers, c => { c.custom23 = custom23; c.custom24 = custom24; c.label = tip; });
		// All ten entries refer to the same hints list object.
		Add<HintController>(controllers, h => h.hintObjects = Enumerable.Range(0, Levels).Select(l => new HintController.HintObject { props = hints }).ToList());
		Add<ShootController>(controllers, s => { s.shoot = shoot; s.shield = shield; });
		Add<BlinkContoller>(controllers, b => b.blink = blink);
		Add<LockedRoomController>(controllers, l =>
		{
			l.locks = locks;
			// One flag per room for each level; room 6 is true only on odd levels, so level 2
			// gives true for rooms 1-5 and false for room 6.
			l.lockObjects = Enumerable.Range(1, Levels).Select(level => new LockedRoomController.LockObject { rooms = Enumerable.Range(1, 6).Select(room => room != 6 || level % 2 == 1).ToList() }).ToList();
		});
	}

	/// <summary>
	/// The walkthrough of every level: newspaper, drawer (shows the key), key, lock (opens the
	/// door to room 3), box (with the newspaper, shows the cutter), cutter, glass case (with the
	/// cutter) and the diamond, the win object. Also two pieces that merge, a vent, two lamps and
	/// a vase that is only decor.
	/// </summary>
	static void UseTypeObjects(GameObject parent, out List<SetObject> objects, out List<SetObject> hints)
	{
		// Items link by id: the lock's withId 3 is the key, the glass's withId 7 is the cutter,
		// the drawer's showId "3" is the key and the diamond's afterId 8 is the glass.
		SetObject vase = Item(parent, "vase", 10, SetObject.BaseObject.UseType.None, 56, -11);
		SetObject newspaper = Item(parent, "newspaper", 1, SetObject.BaseObject.UseType.Take, 4, -11);
		SetObject drawer = Item(parent, "drawer", 5, SetObject.BaseObject.UseType.UseShow, 7, -11, showId: "3", spriteShown: true);
		SetObject key = Item(parent, "key", 3, SetObject.BaseObject.UseType.Take, 10, -11);
		SetObject pieceA = Item(parent, "pieceA", 100, SetObject.BaseObject.UseType.Take, 13, -11);
		SetObject pieceB = Item(parent, "pieceB", 101, SetObject.BaseObject.UseType.Take, 16, -11);
		// With skip set to Levels, the vent has no entry for level 10.
		SetObject vent = Item(parent, "vent", 13, SetObject.BaseObject.UseType.Venting, 23, -5, skip: Levels);
		SetObject lampUp = Item(parent, "lamp", 11, SetObject.BaseObject.UseType.Lamp, 26, -5);
		SetObject padlock = Item(parent, "lock", 4, SetObject.BaseObject.UseType.UseWith, 29, -11, withId: 3, spriteShown: true);
		SetObject box = Item(parent, "box", 6, SetObject.BaseObject.UseType.UseWithShow, 44, -11, withId: 1, showId: "7", spriteShown: true);
		SetObject cutter = Item(parent, "cutter", 7, SetObject.BaseObject.UseType.Take, 47, -11);
		SetObject glass = Item(parent, "glass", 8, SetObject.BaseObject.UseType.TakeWith, 50, -11, withId: 7, spriteShown: true);
		SetObject diamond = Item(parent, "diamond", 9, SetObject.BaseObject.UseType.Use, 53, -11, afterId: 8, spriteShown: true);
		SetObject lampDown = Item(parent, "lampDown", 12, SetObject.BaseObject.UseType.Lamp, 26, -27);
		// The order here is the order of SetController's objects list.
		objects = new List<SetObject> { vase, newspaper, drawer, key, pieceA, pieceB, vent, lampUp, padlock, box, cutter, glass, diamond, lampDown };
		hints = new List<SetObject> { newspaper, drawer, key, padlock, box };
	}

	/// <summary>
	/// Doors named by the room they stand in and the room they lead to. The pair between rooms 1
	/// and 4 is absent on level 2 and comes first in the list; the door from room 2 to room 3 is
	/// closed until the lock (id 4) is used.
	/// </summary>
	static List<DoorObject> Doors(GameObject parent)
	{
		// Doors in a pair stand 2 units apart across a wall (x 19 and 21 between rooms 1 and 2) or
		// at the same x, one per row, for vertical links (x 1.5 at y -11 and -27).
		DoorObject d14 = Door(parent, 1, 4, 1.5f, -11, skip: 2), d41 = Door(parent, 4, 1, 1.5f, -27, skip: 2);
		DoorObject d12 = Door(parent, 1, 2, 19, -11), d21 = Door(parent, 2, 1, 21, -11);
		// Both sides of the 2-3 doorway start closed and carry afterId 4.
		DoorObject d23 = Door(parent, 2, 3, 39, -11, false, 4), d32 = Door(parent, 3, 2, 41, -11, false, 4);
		DoorObject d25 = Door(parent, 2, 5, 32, -11), d52 = Door(parent, 5, 2, 32, -27);
		DoorObject d36 = Door(parent, 3, 6, 58.5f, -11), d63 = Door(parent, 6, 3, 58.5f, -27);
		DoorObject d45 = Door(parent, 4, 5, 19, -27), d54 = Door(parent, 5, 4, 21, -27);
		DoorObject d56 = Door(parent, 5, 6, 39, -27), d65 = Door(parent, 6, 5, 41, -27);
		Connect(d14, d41); Connect(d12, d21); Connect(d23, d32); Connect(d25, d52);
		Connect(d36, d63); Connect(d45, d54); Connect(d56, d65);
		return new List<DoorObject> { d14, d41, d12, d21, d23, d32, d25, d52, d36, d63, d45, d54, d56, d65 };
	}

	/// <summary>
	/// The level's part of the state command: inventory, hero, occupants, hint arrow and what can
	/// be clicked.
	/// </summary>
	public static void State()
	{
		// With no _Controllers in the scene nothing is printed.
		GameObject controllers = GameObject.Find("_Controllers");
		if (controllers == null) return;
		SetController set = controllers.GetComponent<SetController>();
		CharacterController character = controllers.GetComponent<CharacterController>();
		CameraController camera = controllers.GetComponent<CameraController>();
		Animator animator = character.character.GetComponent<Animator>();
		GameObject ventExit = GameObject.Find("ventExit"), blink = GameObject.Find("blink");
		// Slots are found by name, so an inactive slot gives null, and the ?. with == true leaves
		// it out.
		Engine.Print("inventory: " + string.Join(" ", set.inventoryIds) + "  pulsing slots:" + string.Concat(Enumerable.Range(0, 6)
			.Where(i => GameObject.Find("Slot" + i)?.GetComponent<TweenScale>().enabled == true).Select(i => " " + i)));
		// GameObject.Find sees only active objects, so a room is listed as locked while its lock
		// marker is active.
		Engine.Print("locked rooms:" + string.Concat(Enumerable.Range(1, 6).Where(i => GameObject.Find("lock" + i) != null).Select(i => " " + i))
			+ (ventExit != null ? "  vent exit at " + (Vector2)ventExit.transform.position : "")
			+ (blink != null ? "  blink at " + (Vector2)blink.transform.position : ""));
		// The hero counts as hidden while its renderer is disabled; animation prints "-" when no
		// controller is set.
		Engine.Print(string.Format("hero: room {0} at {1}{2}{3}{4} animation {5}", camera.CharacterRoom(), (Vector2)character.Position,
			character.isVenting ? " venting" : "", character.character.GetComponent<Renderer>().enabled ? "" : " hidden",
			character.isCought ? " caught" : "", animator.runtimeAnimatorController ? animator.runtimeAnimatorController.name : "-"));
		// Indexed by the 0-based current level, matching the ten entries built in Level; entries
		// with no vilian set yet are skipped.
		foreach (var v in controllers.GetComponent<ViliansController>().levelsVilians[LevelsController.currentLevel].vilians)
			if (v.vilian)
				Engine.Print(string.Format("occupant {0}: room {1}{2}{3}{4}", v.vilian.name, camera.CharacterRoom(v.vilian.transform.position),
					v.vilian.activeSelf ? "" : " gone", v.IsCought ? " catching" : "", v.IsTime ? " asleep" : ""));
		Transform arrow = controllers.transform.Find("arrow");
		if (arrow.gameObject.activeSelf) Engine.Print("hint arrow at " + (Vector2)arrow.position);
		CustomScriptController custom = controllers.GetComponent<CustomScriptController>();
		Engine.Print("camera at " + (Vector2)Camera.main.transform.position + (custom.isVillianCamera ? " following occupant " + custom.intVillian : ""));
		// levelObjectsIds[i] picks the entry of object i's levelProperties in use. Only active
		// objects with an enabled collider print, at the collider centre in world units, the units
		// the click command takes.
		for (int i = 0; i < set.levelObjects.Count; i++)
		{
			SetObject o = set.levelObjects[i];
			SetObject.BaseObject p = o.levelProperties[set.levelObjectsIds[i]];
			if (o.gameObject.activeInHierarchy && o.collider2D.enabled)
				Engine.Print(string.Format("object {0} id {1} {2} at {3}", o.name, p.id, p.useType, Centre(o.collider2D as BoxCollider2D)));
		}
		// levelId is 1-based and currentLevel 0-based, hence + 1: on level 2 (currentLevel 1), d14
		// and d41 have no entry and are left out.
		foreach (DoorObject d in set.doorObjects)
			if (d.collider2D.enabled && d.levelProperties.Any(l => l.levelId == LevelsController.currentLevel + 1))
				Engine.Print(string.Format("door {0} to room {1} at {2}", d.name, d.room, Centre(d.collider2D as BoxCollider2D)));
	}

	/// <summary>
	/// World position plus the collider offset scaled by local scale: an item at (4, -11) with
	/// scale 2 and centre (0, 0.25) gives (4, -10.5).
	/// </summary>
	static Vector2 Centre(BoxCollider2D c)
	{
		return (Vector2)c.transform.position + new Vector2(c.center.x * c.transform.localScale.x, c.center.y * c.transform.localScale.y);
	}
}
