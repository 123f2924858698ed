/*
 * Runs one level's point-and-click interaction. Start picks from objects and doorObjects the
 * entries whose levelProperties match the current level, and sets their starting visibility and
 * colliders. Update raycasts on each left-button release, picks an ActionType and asks
 * inputController to build a walk path. Action, when called, carries out the stored action on
 * levelObjects[index] or on the door at doorindex. levelObjects/levelObjectsIds,
 * levelDoorObjects/levelDoorsIds and inventoryIds/inventoryTextures are parallel lists, and the
 * inventory pair stays index-aligned with the InventoryController slots.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SetController : OneController {

	public static SetController current;
	
	// Список id объектов
	public List<int> ids = new List<int>();

	public List<bool> foldoutLevels = new List<bool>();
	
	// Список объекту уровней
	public List<SetObject> objects = new List<SetObject>();
	// Список объекту дверей
	public List<DoorObject> doorObjects = new List<DoorObject>();

	// Список id объектов выигрыша уровня
	public List<int> winIds = new List<int>();

	/// <summary>
	/// Room number for each level, indexed by LevelsController.currentLevel and passed to
	/// inputController.StartRoom in Start, so it needs an entry for every level index.
	/// </summary>
	public List<int> startRoom = new List<int>();
	
	// Список объекты для текущего уровня
	public List<SetObject> levelObjects = new List<SetObject>();
	// Список двери для текущего уровня
	List<DoorObject> levelDoorObjects = new List<DoorObject>();

	// id объектов для текущего уровня
	public List<int> levelObjectsIds = new List<int>();
	// id дверей для текущего уровня
	List<int> levelDoorsIds = new List<int>();
	
	// id объектов в инвентаре
	public List<int> inventoryIds = new List<int>();
	// Спрайты объектов в инвентаре
	public List<Sprite> inventoryTextures = new List<Sprite>();

	// Выбраный индекс объекта
	public static int selectedIndex;

	// Текущий индекс объекта
	public int index;
	// Текущий индекс двери
	int doorindex;

	/// <summary>
	/// Set by Update and CheckAction when a click is handled, and read by Action; while it is Door,
	/// Update ignores clicks until ChangeRoomCoroutine resets it to None.
	/// </summary>
	public ActionType action;

	/// <summary>
	/// Position in levelObjects of the id 17 object in the special level branch; set in Start and
	/// used in Action to raise that object's alpha.
	/// </summary>
	int boomId;
	/// <summary>
	/// Counts UseWith actions on ids 21 and up in one level branch; the fourth one reveals ids 20,
	/// 30 and 31.
	/// </summary>
	int gemsCount;

	/// <summary>
	/// Builds the level lists before any click is handled; Update, CheckAction and Action all index
	/// into them, so the parallel order set here must be kept.
	/// </summary>
	void Start () {

		LevelsController.startTime = Time.timeSinceLevelLoad + 300;

		inputController = gameObject.GetComponent<InputController>();
		inputController.StartRoom(startRoom[LevelsController.currentLevel]);

		//Собираем и определяем какие объекты показывать, какие прятать
		for(int i = 0; i < objects.Count; i++){
			for (int level = 0; level < objects[i].levelProperties.Count; level++) {
				// levelId is 1-based while currentLevel is 0-based: for currentLevel 2, the entry
				// with levelId 3 is picked.
				if(objects[i].levelProperties[level].levelId == LevelsController.currentLevel+1) {
					if(objects[i].levelProperties[level].useType == SetObject.BaseObject.UseType.UseShow || objects[i].levelProperties[level].useType == SetObject.BaseObject.UseType.UseWithShow){
						// Only show-type entries get showIds filled by splitting showId on commas,
						// so "4,7" becomes "4" and "7"; Split does not trim, so "4, 7" would give
						// " 7", which matches no id.
						objects[i].levelProperties[level].showIds = objects[i].levelProperties[level].showId.Split(',');
					}

					// In this one level, the id 17 object starts fully transparent and
					// unclickable; boomId is read before the Add, so it equals that object's index
					// in levelObjects.
					if(LevelsController.currentLevels == 3 && LevelsController.currentLevel == 2 && objects[i].levelProperties[level].id == 17) {
						boomId = levelObjects.Count;
						objects[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
						objects[i].collider2D.enabled = false;
					}

					levelObjects.Add(objects[i]);
					// Stores the position inside levelProperties, not the id, so
					// levelObjects[k].levelProperties[levelObjectsIds[k]] is that object's entry
					// for this level.
					levelObjectsIds.Add(level);
					// Only the first matching entry per object is used; later entries with the
					// same levelId are ignored.
					break;
				}
			}
		}
		
		//Отрисовываем объекты
		for(int levelObject = 0; levelObject < levelObjects.Count; levelObject++){
			// Every level object is activated first; the checks below may then hide its renderer
			// or deactivate it again.
			levelObjects[levelObject].gameObject.SetActive(true);
			
			// Use-type objects keep their sprite hidden unless spriteShown is set; their collider
			// is left as it is.
			if(levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].useType == SetObject.BaseObject.UseType.Use 
			   || levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].useType == SetObject.BaseObject.UseType.UseShow
			   || levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].useType == SetObject.BaseObject.UseType.UseWith
			   || levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].useType == SetObject.BaseObject.UseType.UseWithShow
			   || levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].useType == SetObject.BaseObject.UseType.TakeWith){
				
				if(levelObjects[levelObject].renderer && !levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].spriteShown) {
					levelObjects[levelObject].renderer.enabled = false;
				}
			}
			// Take, Venting and Lamp objects are deactivated when any level object lists their id
			// in showIds, so they appear only once that object's show action runs ApplyShowIds.
			if(levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].useType == SetObject.BaseObject.UseType.Take
			   || levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].useType == SetObject.BaseObject.UseType.Venting
			   || levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].useType == SetObject.BaseObject.UseType.Lamp){
				
				for(int i = 0; i < levelObjects.Count; i++) {
					if(levelObjects[i].levelProperties[levelObjectsIds[i]].showIds.Length == 0) {
						continue;
					}
					// Ids are compared as strings against the split showId entries.
					if(Array.IndexOf(levelObjects[i].levelProperties[levelObjectsIds[i]].showIds, levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].id.ToString()) != -1){
						if(levelObjects[levelObject].renderer){
							levelObjects[levelObject].renderer.enabled = false;
						}
						levelObjects[levelObject].gameObject.SetActive(false);
					}
				}
			}

			// A nonzero afterId keeps the object unclickable until CheckCollider runs for the
			// object whose id equals that afterId.
			if(levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].afterId != 0){
				levelObjects[levelObject].collider2D.enabled = false;
			}

			// None objects are never clickable and stay visible only when spriteShown is set.
			if(levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].useType == SetObject.BaseObject.UseType.None){
				if(levelObjects[levelObject].renderer && !levelObjects[levelObject].levelProperties[levelObjectsIds[levelObject]].spriteShown){
					levelObjects[levelObject].renderer.enabled = false;
				}
				levelObjects[levelObject].collider2D.enabled = false;
			}
		}

		//Отрисовываем двери
		for(int doorObject = 0; doorObject < doorObjects.Count; doorObject++)	{
			// Doors are activated but drawn hidden; the renderer is turned on only while passing
			// through, in Action and ChangeRoomCoroutine.
			doorObjects[doorObject].gameObject.SetActive (true);
			doorObjects[doorObject].renderer.enabled = false;
			for(int level = 0; level < doorObjects[doorObject].levelProperties.Count; level++) {
				// Same 1-based levelId match as for objects, but with no break, so a door with
				// several entries for this level is added once per entry.
				if(doorObjects[doorObject].levelProperties[level].levelId == LevelsController.currentLevel + 1)	{
					// A closed door has no collider until CheckDoor opens it.
					if(!doorObjects[doorObject].levelProperties[level].open) {
						doorObjects[doorObject].collider2D.enabled = false;
					}

					levelDoorObjects.Add(doorObjects[doorObject]);
					levelDoorsIds.Add(level);
				}
			}
		}
	}

	/// <summary>
	/// Each frame, refreshes inventory slot highlighting, queries the hint in one level, then
	/// handles at most one left-button release.
	/// </summary>
	void Update () {
		CheckInventoryRoom();

		// The hint is queried only when currentLevels is 1 and currentLevel is 0, and either no
		// hint is active or the character is in room 5.
		if(!CameraController.isHint || (CameraController.isHint && cameraController.CharacterRoom() == 5)) {
			if(LevelsController.currentLevels == 1 && LevelsController.currentLevel == 0) {
				hintController.GetHintObject(); 
			}
		}

		if(Input.GetMouseButtonUp(0))	{
			// Clicks are ignored while a door crossing is pending or while any panel other than
			// GameMenu is shown.
			if(action == ActionType.Door || UIController.current.panelType != PanelType.Type.GameMenu) {
				return;
			}
			if(characterController.isCought || characterController.isStartedCoroutine) {
				return;
			}
			// Clears the previous action before choosing a new one, so a click that hits nothing
			// leaves action as None.
			action = ActionType.None;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Casts up to 10 units along the mouse ray and hits only colliders on layer 11.
			RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 10f, 1 << 11);
			
			//Если попали в игровую область
			if(hit.transform != null)	{
				//Действие только для вентиляции
				if(characterController.isVenting){
					// While venting, only VentingController hits count; any other hit is dropped
					// by the return below.
					VentingController ventingController = hit.transform.GetComponent<VentingController>();
					if(ventingController != null && characterController.isVenting){
						action = ActionType.VentingExit;
						// The exit point gets the same 10.66 x offset that every path target in
						// this class gets.
						inputController.CreateVentingPath(ventingController.transform.position, action, ventingController.exitPoint + new Vector2(10.66f, 0f));
					}
					return;
				}
				
				SetObject obj = hit.transform.GetComponent<SetObject>();
				//Если попали в двери
				if(obj == null) {
					// A hit without a SetObject is either a door of this level or a transform
					// named exactly hidePlace; both paths end at the return below.
					DoorObject door = hit.transform.GetComponent<DoorObject>();
					if(door != null && levelDoorObjects.Contains(door))	{
						doorindex = levelDoorObjects.IndexOf(door);
						
						// The click becomes Error when the door is closed or its connection's room
						// differs from the character's room; in both cases inputController gets
						// the walk to the door's pathPoint.
						if(!door.levelProperties[levelDoorsIds[doorindex]].open || door.connection.room != cameraController.CharacterRoom()) {
							action = ActionType.Error;
						} else{
							action = ActionType.Door;
						}
						
						inputController.CreatePath(levelDoorObjects[doorindex].pathPoint + new Vector3(10.66f, 0, 0), action, new Vector3());
					}
					
					Transform hideObj = hit.transform.name == "hidePlace" ? hit.transform : null;
					if(hideObj != null)	{
						action = ActionType.Hide;
						inputController.CreatePath(hideObj.position, action, new Vector3());
					}
					
					return;
				}
				
				// Remembers the previous target so that a rejected click can restore it.
				int walkingTo = index;
				index = levelObjects.IndexOf(obj);
				
				// In the hint mode of that first level, only the object whose id matches
				// cameraController.id accepts a click; a click on any other object restores index
				// and is dropped.
				if(CameraController.isHint && LevelsController.currentLevels == 1 && LevelsController.currentLevel == 0) {
					if(levelObjects[index].levelProperties[levelObjectsIds[index]].id != cameraController.id) {
						index = walkingTo;
						return;
					}
				}


				// A click that starts no walk leaves the action on the object the character walks to.
				if(!CheckAction()) index = walkingTo;
				// Outside that level, any click that reaches here in hint mode ends the hint,
				// un-highlights the hinted inventory slot and sets Time.timeScale back to 1,
				// whether or not CheckAction accepted it.
				if(CameraController.isHint) {
					if(LevelsController.currentLevels != 1 || LevelsController.currentLevel != 0) {

						CameraController.isHint = false;

						hintController.hideArm();

						if(inventoryIds.IndexOf(cameraController.withId) != -1) {
							InventoryController.SlotWhite(setController.inventoryIds.IndexOf(cameraController.withId));
						}

						Time.timeScale = 1;
					}
				}
			}
		}
	}

	/// <summary>
	/// Highlights each inventory slot whose item is the withId of some level object whose
	/// pathPoint, with the 10.66 offset, lies in the character's current room; every other slot
	/// gets RemoveScale. Because it runs every frame, the highlight follows the character between
	/// rooms.
	/// </summary>
	void CheckInventoryRoom() {
		for (int i = 0; i < inventoryIds.Count; i++) {
			bool isExist = false;
			for(int level = 0; level < levelObjects.Count; level++) {
				if(levelObjects[level].levelProperties[levelObjectsIds[level]].withId == inventoryIds[i]) {
					if(cameraController.CharacterRoom(levelObjects[level].levelProperties[levelObjectsIds[level]].pathPoint + new Vector3(10.66f, 0f, 0f)) == cameraController.CharacterRoom()) {
						InventoryController.Scale(i);
						isExist = true;
						// One matching object in the room is enough for that slot.
						break;
					}
				}
			}
			if(!isExist) {
				InventoryController.RemoveScale(i);
			}
		}
	}

	// Проверяем какое действие выполненить с объектом
	bool CheckAction(){
		// Maps the object's useType to an ActionType, then requests the walk and returns
		// CreatePath's result, which Update treats as whether the click was accepted. A None
		// useType leaves action as Update just cleared it.
		switch(levelObjects[index].levelProperties [levelObjectsIds[index]].useType){
		case SetObject.BaseObject.UseType.Venting:
			action = ActionType.Venting;
			break;
		case SetObject.BaseObject.UseType.Lamp:
			action = ActionType.Lamp;
			break;
		case SetObject.BaseObject.UseType.Take:
			action = ActionType.Take; 
			break;
			
		case SetObject.BaseObject.UseType.Use:
		case SetObject.BaseObject.UseType.UseShow:
			action = ActionType.Use; 
			break;
			
		case SetObject.BaseObject.UseType.TakeWith:
		case SetObject.BaseObject.UseType.UseWith:
		case SetObject.BaseObject.UseType.UseWithShow:
			// selectedIndex is the inventory position holding the required withId; for example, a
			// UseWith object that needs item 8 with no 8 in inventoryIds gives -1, and the click
			// becomes Error.
			selectedIndex = inventoryIds.IndexOf(levelObjects[index].levelProperties[levelObjectsIds[index]].withId);
			if(selectedIndex == -1){
				action = ActionType.Error;
			} else {
				action = ActionType.Use;
			}
			
			// PaintWhite runs for every with-type click, whether it succeeds or not.
			InventoryController.PaintWhite();
			break;
		}

		// In that level, the id 17 object refuses use until Action has raised its alpha to 1.
		if(LevelsController.currentLevels == 3 && LevelsController.currentLevel == 2 && levelObjects[index].levelProperties[levelObjectsIds[index]].id == 17) {
			if(levelObjects[index].GetComponent<SpriteRenderer>().color.a < 1f) {
				action = ActionType.Error;
			}
		}
		
		// With sortingOrder above 5, the third argument is the offset pathPoint scaled by 1.1; for
		// example, pathPoint (2,0,0) gives target (12.66,0,0) and (13.926,0,0). Otherwise the
		// object's transform position is passed.
		if(levelObjects[index].renderer && levelObjects[index].renderer.sortingOrder > 5){
			return inputController.CreatePath(levelObjects[index].levelProperties[levelObjectsIds[index]].pathPoint + new Vector3(10.66f, 0, 0), action, (levelObjects[index].levelProperties[levelObjectsIds[index]].pathPoint + new Vector3(10.66f, 0, 0)) * 1.1f);
		} else {
			return inputController.CreatePath(levelObjects[index].levelProperties[levelObjectsIds[index]].pathPoint + new Vector3(10.66f, 0, 0), action, levelObjects[index].transform.position);
		}
	}
	
	// Выполняем проход через дверь
	IEnumerator ChangeRoomCoroutine() {
		// Doubles the character's speed for the crossing and halves it back at the end. After
		// doorTime, the door sprite is swapped for the connection's; after another doorTime/2,
		// both are hidden and action returns to None, so doorTime 1 takes 1.5 scaled seconds.
		// Update ignores clicks while action is Door, which keeps doorindex fixed meanwhile.
		characterController.speed *= 2;
		yield return new WaitForSeconds(levelDoorObjects[doorindex].doorTime);
		SoundController.PlaySound(5);
		levelDoorObjects[doorindex].renderer.enabled = false;
		levelDoorObjects[doorindex].connection.renderer.enabled = true;

		yield return new WaitForSeconds(levelDoorObjects[doorindex].doorTime / 2);

		levelDoorObjects[doorindex].connection.renderer.enabled = false;
		characterController.speed /= 2;
		action = ActionType.None;
	}

	/// <summary>
	/// Carries out the action stored by the last accepted click, then checks for a win.
	/// Level-specific branches run before the useType switch, and some cases return early and skip
	/// the win check.
	/// </summary>
	public void Action() {
		// In the first level's hint mode, any Action call ends the hint the same way Update does
		// for other levels.
		if(CameraController.isHint && LevelsController.currentLevels == 1 && LevelsController.currentLevel == 0) {
			CameraController.isHint = false;
			
			hintController.hideArm();

			if(inventoryIds.IndexOf(cameraController.withId) != -1) {
				InventoryController.SlotWhite(setController.inventoryIds.IndexOf(cameraController.withId));
			}

			Time.timeScale = 1;
		}


		// Выполняем действие над обьектом
		if(action == ActionType.None || characterController.isCought) {
			return;
		}
		// Если это дверь
		else if(action == ActionType.Door) {
			// Скажем двери что она открылась
			if(levelDoorObjects[doorindex].levelProperties[levelDoorsIds[doorindex]].open) {
				// Shows the door, starts the crossing timer and moves the character to the
				// connected door's pathPoint over doorTime.
				levelDoorObjects[doorindex].renderer.enabled = true;
				// Запускаем корутину
				StartCoroutine(ChangeRoomCoroutine());
				// Выполняем движение по указанным точкам
				inputController.ChangeRoom(levelDoorObjects[doorindex].connection.pathPoint + new Vector3(10.66f, 0, 0), levelDoorObjects[doorindex].doorTime);
				SoundController.PlaySound(4);
			}
			return;
		}


		// In that level, each action on an object with id 30 or above raises the boomId object's
		// alpha by 0.1; starting from 0, about ten such actions bring it to 1, and then it becomes
		// clickable.
		if(LevelsController.currentLevels == 3 && LevelsController.currentLevel == 2 && levelObjects[index].levelProperties[levelObjectsIds[index]].id >= 30) {
			SpriteRenderer boomSprite = levelObjects[boomId].GetComponent<SpriteRenderer>();
			boomSprite.color = new Color(1, 1, 1, boomSprite.color.a + 0.1f);
			if(boomSprite.color.a >= 1) {
				levelObjects[boomId].collider2D.enabled = true;
			}
		}

		// Adds the object's own id and sprite as a new inventory slot before the switch runs.
		if(LevelsController.currentLevels == 3 && LevelsController.currentLevel == 8 && levelObjects[index].levelProperties[levelObjectsIds[index]].id == 6) {
			inventoryIds.Add(levelObjects[index].levelProperties[levelObjectsIds[index]].id);
			inventoryTextures.Add(levelObjects[index].GetComponent<SpriteRenderer>().sprite);
			InventoryController.AddSlot(inventoryTextures.Count - 1, inventoryTextures[inventoryTextures.Count - 1]);
		}

		// Copies the item at selectedIndex, which CheckAction set on the same click, into a new
		// slot for withId 8 objects other than id 104.
		if(LevelsController.currentLevels == 3 && LevelsController.currentLevel == 7 && levelObjects[index].levelProperties[levelObjectsIds[index]].withId == 8 && levelObjects[index].levelProperties[levelObjectsIds[index]].id != 104) {
			inventoryIds.Add(inventoryIds[selectedIndex]);
			inventoryTextures.Add(inventoryTextures[selectedIndex]);
			InventoryController.AddSlot(inventoryTextures.Count - 1, inventoryTextures[inventoryTextures.Count - 1]);
		}


		switch(levelObjects[index].levelProperties[levelObjectsIds[index]].useType)	{
			// Если надо взять объект
		case SetObject.BaseObject.UseType.Take:	
			// Unless dontHide is set, this toggles visibility: an object whose renderer is on is
			// deactivated and its renderer turned off.
			if(levelObjects[index].renderer && !levelObjects[index].levelProperties[levelObjectsIds[index]].dontHide){
				levelObjects[index].gameObject.SetActive(!levelObjects[index].renderer.enabled);
				levelObjects[index].renderer.enabled = !levelObjects[index].renderer.enabled;
			}

			// Runs before any inventory change, so dependent objects unlock even when a merge
			// below returns early.
			CheckCollider(index);

			// In the listed levels, taking an id of 100 or more merges it into the first held id
			// of 100 or more by adding the two (100 held plus 101 taken gives 201). The merge
			// keeps the old sprite and returns with no new slot and no win check; with no such
			// entry, the code falls through to a normal add.
			if(LevelsController.currentLevels == 1 && LevelsController.currentLevel == 7 && levelObjects[index].levelProperties[levelObjectsIds[index]].id >= 100){
				for(int i = 0; i < inventoryIds.Count; i++ ){
					if(inventoryIds[i] >= 100){
						inventoryIds[i] += levelObjects[index].levelProperties[levelObjectsIds[index]].id;
						return;
					}
				}
			}
			
			// Same merge as above, for another level.
			if(LevelsController.currentLevels == 2 && LevelsController.currentLevel == 5 && levelObjects[index].levelProperties[levelObjectsIds[index]].id >= 100){
				for(int i = 0; i < inventoryIds.Count; i++ ){
					if(inventoryIds[i] >= 100){
						inventoryIds[i] += levelObjects[index].levelProperties[levelObjectsIds[index]].id;
						return;
					}
				}
			}
			
			if(LevelsController.currentLevels == 2 && LevelsController.currentLevel == 6 && levelObjects[index].levelProperties[levelObjectsIds[index]].id >= 100){
				for(int i = 0; i < inventoryIds.Count; i++ ){
					if(inventoryIds[i] >= 100){
						inventoryIds[i] += levelObjects[index].levelProperties[levelObjectsIds[index]].id;
						return;
					}
				}
			}
			
			if(LevelsController.currentLevels == 3 && LevelsController.currentLevel == 1 && levelObjects[index].levelProperties[levelObjectsIds[index]].id >= 100){
				for(int i = 0; i < inventoryIds.Count; i++ ){
					if(inventoryIds[i] >= 100){
						inventoryIds[i] += levelObjects[index].levelProperties[levelObjectsIds[index]].id;
						return;
					}
				}
			}
			
			if(LevelsController.currentLevels == 3 && LevelsController.currentLevel == 3 && levelObjects[index].levelProperties[levelObjectsIds[index]].id >= 100){
				for(int i = 0; i < inventoryIds.Count; i++ ){
					if(inventoryIds[i] >= 100){
						inventoryIds[i] += levelObjects[index].levelProperties[levelObjectsIds[index]].id;
						return;
					}
				}
			}
			
			// Добавляем обьект в список инвентаря
			inventoryIds.Add(levelObjects[index].levelProperties[levelObjectsIds[index]].id);
			// Ids, sprites and InventoryController slots are appended together, so one index
			// addresses all three.
			inventoryTextures.Add(levelObjects[index].GetComponent<SpriteRenderer>().sprite);
			InventoryController.AddSlot(inventoryTextures.Count - 1, inventoryTextures[inventoryTextures.Count - 1]);
			break;
			
			// Если надо взять с использованием другого объекта
		case SetObject.BaseObject.UseType.TakeWith:
			// Находим индекс обьекта в списке инвентаря
			int takeWithIndex = inventoryIds.IndexOf(levelObjects[index].levelProperties[levelObjectsIds[index]].withId);
			// Удаляем его
			inventoryIds.RemoveAt(takeWithIndex);
			// The same position is removed from ids, sprites and slots, so later indexes still
			// line up.
			inventoryTextures.RemoveAt(takeWithIndex);
			InventoryController.RemoveSlot(takeWithIndex);
			// Добавляем обьект для взятия в инвентарь
			inventoryIds.Add(levelObjects[index].levelProperties[levelObjectsIds[index]].id);
			inventoryTextures.Add(levelObjects[index].GetComponent<SpriteRenderer>().sprite);
			InventoryController.AddSlot(inventoryTextures.Count - 1, inventoryTextures[inventoryTextures.Count - 1]);
			
			if(levelObjects[index].renderer && !levelObjects[index].levelProperties[levelObjectsIds[index]].dontHide){
				levelObjects[index].gameObject.SetActive(!levelObjects[index].renderer.enabled);
				levelObjects[index].renderer.enabled = !levelObjects[index].renderer.enabled;
			}
			
			// Отключаем обьекту возможность нажатия
			levelObjects[index].collider2D.enabled = false;
			CheckCollider(index);
			break;
			
			// Если надо использовать
		case SetObject.BaseObject.UseType.Use:
			// Проверяем открывает ли обьект дверь
			CheckDoor(index);
			// Включаем доступность нажатия для обьектов которые после соединения должны появиться
			CheckCollider(index);


			// Use only toggles the sprite; unlike Take, the GameObject stays active.
			if(levelObjects[index].renderer && !levelObjects[index].levelProperties[levelObjectsIds[index]].dontHide){
				levelObjects[index].renderer.enabled = !levelObjects[index].renderer.enabled;
			}

			// Отключаем обьекту возможность нажатия
			levelObjects[index].collider2D.enabled = false;
			break;
			
			// Если надо использовать с использованием другого объекта
		case SetObject.BaseObject.UseType.UseWith:
			// Проверяем открывает ли обьект дверь
			CheckDoor(index);
			// Включаем доступность нажатия для обьектов которые после соединения должны появиться
			CheckCollider(index);


			if(levelObjects[index].renderer && !levelObjects[index].levelProperties[levelObjectsIds[index]].dontHide){
				levelObjects[index].renderer.enabled = !levelObjects[index].renderer.enabled;
			}
			// Убираем обьект который использовали для инвентаря
			int usedWithIndex = inventoryIds.IndexOf(levelObjects[index].levelProperties[levelObjectsIds[index]].withId);
			inventoryIds.RemoveAt(usedWithIndex);
			inventoryTextures.RemoveAt(usedWithIndex);
			InventoryController.RemoveSlot(usedWithIndex);

			// Отключаем обьекту возможность нажатия
			levelObjects[index].collider2D.enabled = false;


			// In that level, each UseWith on ids 21 and up is counted, and every count except the
			// fourth returns early and skips the win check. On the fourth, id 20 becomes a
			// visible, clickable Take object, and ids 30 and 31 are shown.
			if(LevelsController.currentLevels == 3 && LevelsController.currentLevel == 6 && levelObjects[index].levelProperties[levelObjectsIds[index]].id >= 21){
				gemsCount ++;
				if(gemsCount != 4) {
					return;
				}
				for(int i = 0; i < levelObjects.Count; i++ ){
					if(levelObjects[i].levelProperties[levelObjectsIds[i]].id == 20) {
						levelObjects[i].levelProperties[levelObjectsIds[i]].useType = SetObject.BaseObject.UseType.Take;
						levelObjects[i].collider2D.enabled = true;
						levelObjects[i].renderer.enabled = true;
						continue;
					}
					if(levelObjects[i].levelProperties[levelObjectsIds[i]].id == 30) {
						levelObjects[i].renderer.enabled = true;
						continue;
					}
					if(levelObjects[i].levelProperties[levelObjectsIds[i]].id == 31) {
						levelObjects[i].renderer.enabled = true;
						continue;
					}
				}
			}
			break;
			
			// Если надо использовать и показать что-то еще
		case SetObject.BaseObject.UseType.UseShow:
			// Toggles this object and the objects it lists, and disables its collider, before
			// doors and afterId unlocks are processed.
			ApplyShowIds(index);
			
			CheckDoor(index);
			CheckCollider(index);
			break;
			
			// Если надо использовать с использованием другого объекта и показать что-то еще
		case SetObject.BaseObject.UseType.UseWithShow:
			ApplyShowIds(index);
			
			CheckDoor(index);
			CheckCollider(index);
			
			// Находим индекс обьекта в списке инвентаря
			int usedWithShowIndex = inventoryIds.IndexOf(levelObjects[index].levelProperties[levelObjectsIds[index]].withId);
			// Удаляем его
			inventoryIds.RemoveAt(usedWithShowIndex);
			inventoryTextures.RemoveAt(usedWithShowIndex);
			InventoryController.RemoveSlot(usedWithShowIndex);
			break;
		}
		
		// Обнуляем флаг выбранного обьекта
		action = ActionType.None;
		
		// Compares the handled object's id with winIds for the current level. A match pauses time,
		// swaps UIController.current to the Complete panel and replays its TweenScale from the
		// start.
		if(levelObjects[index].levelProperties[levelObjectsIds[index]].id == winIds[LevelsController.currentLevel]) {
			Time.timeScale = 0;
			SoundController.PlaySound(2);

			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.Complete);
			UIController.current.gameObject.SetActive(true);

			TweenScale tween = UIController.current.gameObject.GetComponentInChildren<TweenScale>();
			tween.ResetToBeginning();
			tween.enabled = true;
		}
	}

	/// <summary>
	/// The parameter hides the index field. Enables the collider of every level object whose
	/// afterId equals this object's id, so using id 12 unlocks all objects with afterId 12; then
	/// customScriptController.CheckCustomAction gets the same id.
	/// </summary>
	void CheckCollider(int index){
		for(int i = 0; i < levelObjects.Count; i++){
			if(levelObjects[i].levelProperties[levelObjectsIds[i]].afterId == levelObjects[index].levelProperties[levelObjectsIds[index]].id){
				levelObjects[i].collider2D.enabled = true;
			}
		}
		customScriptController.CheckCustomAction(levelObjects[index].levelProperties[levelObjectsIds[index]].id);
	}
	
	// Несколько обьектов проверяют, будут ли они открывать дверь
	void CheckDoor(int index){
		// Opens every level door whose afterId equals the used object's id. The door and its
		// connection become active, clickable, invisible and marked open, so the open check in
		// Update passes for them.
		for(int i = 0; i < levelDoorObjects.Count; i++){
			if(levelObjects[index].levelProperties[levelObjectsIds[index]].id == levelDoorObjects[i].levelProperties[levelDoorsIds[i]].afterId){
				levelDoorObjects[i].gameObject.SetActive(true);
				levelDoorObjects[i].collider2D.enabled = true;
				levelDoorObjects[i].renderer.enabled = false;
				levelDoorObjects[i].levelProperties[levelDoorsIds[i]].open = true;
				levelDoorObjects[i].connection.levelProperties[levelDoorsIds[i]].open = true;
				levelDoorObjects[i].connection.levelProperties[levelDoorsIds[i]].avaliable = true;
				levelDoorObjects[i].connection.gameObject.SetActive(true);
				levelDoorObjects[i].connection.collider2D.enabled = true;
				levelDoorObjects[i].connection.renderer.enabled = false;
				levelDoorObjects[i].connection.collider2D.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Toggles the used object's sprite unless dontHide is set. Every level object listed in its
	/// showIds is then toggled and set active to match its renderer, or simply activated when it
	/// has none. Finally, the used object stops taking clicks. Because these are toggles, a second
	/// run on the same lists hides what the first run showed.
	/// </summary>
	void ApplyShowIds(int index){
		if(levelObjects[index].renderer && !levelObjects[index].levelProperties[levelObjectsIds[index]].dontHide){
			levelObjects[index].renderer.enabled = !levelObjects[index].renderer.enabled;
		}

		
		for(int i = 0; i < levelObjects.Count; i++){
			if(Array.IndexOf(levelObjects[index].levelProperties[levelObjectsIds[index]].showIds, levelObjects[i].levelProperties[levelObjectsIds[i]].id.ToString()) != -1){
				if(levelObjects[i].renderer && !levelObjects[i].levelProperties[levelObjectsIds[i]].dontHide){
					levelObjects[i].renderer.enabled = !levelObjects[i].renderer.enabled;
				}
				
				if(levelObjects[i].renderer){
					levelObjects[i].gameObject.SetActive(levelObjects[i].renderer.enabled);
				} else {
					levelObjects[i].gameObject.SetActive(true);
				}
			}
		}
		
		
		levelObjects[index].collider2D.enabled = false;
	}

	/// <summary>
	/// Error goes to inputController for clicks that cannot be carried out; None marks no pending
	/// action.
	/// </summary>
	public enum ActionType{
		None,
		Take,
		Use,
		Error,
		Door,
		Venting,
		VentingExit,
		Hide,
		Lamp,
		Give
	}
}
