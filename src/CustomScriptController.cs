/*
 * Runs scripted story events for specific levels. An event code reaches CheckCustomAction, which
 * picks a case from the level set (LevelsController.currentLevels), the level
 * (LevelsController.currentLevel) and the code. That case releases a villain, changes its wait
 * time, route or target, shows or hides level objects, and usually raises one of the private
 * flags. Update polls those flags every frame and finishes the scene once the villain stands in a
 * given room, mostly when RoomChangingState is 0; each flag is then cleared so the finish runs
 * once. Update also shows two tutorial popups when a level finishes loading, and three coroutines
 * clear isVillianCamera after a delay.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Keeps its state only in its own fields. The controllers it uses (viliansController,
/// setController, cameraController, characterController) are reached through the OneController
/// base, and the level being played is read from LevelsController static fields on every call.
/// </summary>
public class CustomScriptController : OneController {
	/// <summary>
	/// Each flag is raised by one branch of CheckCustomAction, or by Update itself for isEndTrail,
	/// and is cleared by the Update branch that finishes that scene. isKing, isPoopDrink and isDisk
	/// also choose which CheckCustomAction branch a repeated event code takes. isOK makes the
	/// tutorial popups in Update show only once.
	/// </summary>
	private bool isPhone,
	isCup,
	isSleep,
	isChess,
	isKing,
	isToy,
	isFloor,
	isRotate,
	isPoop,
	isPoopDrink,
	isWC,
	isBomb,
	isDisk,
	isCandy,
	isAlarm,
	isTrail,
	isEndTrail,
	isRope,
	isMud,
	isCat,
	isBath,
	isFeed,
	isPills,
	isFireBurn,
	isOK;

	/// <summary>
	/// Raised whenever a scripted scene starts following a villain. It is cleared by an Update
	/// branch or by one of the timer coroutines.
	/// </summary>
	[HideInInspector]
	public bool
	isVillianCamera;
	/// <summary>
	/// Always set to the index in vilians of the villain released in the same step as
	/// isVillianCamera; 0 or 1 in the shown code.
	/// </summary>
	[HideInInspector]
	public int
	intVillian;

	/// <summary>
	/// Scene objects that are only switched on: custom23 for the level 0 tutorial, the set 2 level
	/// 2 event and the set 3 bomb scene, and custom24 for the alarm scene.
	/// </summary>
	public GameObject custom23,custom24;
	/// <summary>
	/// Receives the popup text taken from desc.
	/// </summary>
	public UILabel label;

	/// <summary>
	/// Does nothing unless one branch matches the level set, level and id. Within a level set the
	/// branches are tested in order, so guards such as !isKing, isPoopDrink and isDisk decide
	/// between branches that share an id. Example in set 3, level 1: a first 666 with isPoopDrink
	/// false starts the spin; after id 9 has set isPoopDrink, the next 666 starts the fade instead
	/// and clears isPoopDrink.
	/// </summary>
	public void CheckCustomAction(int id){
		// The villain group is looked up by the current level alone. Entry 0 or 1 of its vilians
		// list is the villain that each branch drives.
		ViliansController.BaseVilian villian = viliansController.levelsVilians [LevelsController.currentLevel];
		if (LevelsController.currentLevels==1) {

			if (LevelsController.currentLevel==3 && id==5){
				// Keeps a positive shootKill value and raises zero or a negative value to 1, so 0
				// becomes 1 and 3 stays 3.
				UIController.shootKill = UIController.shootKill > 0 ? UIController.shootKill : 1;
				// The popup opens with the game paused by a time scale of 0.
				Time.timeScale=0;
				UIController.current = UIController.GetPanel (PanelType.Type.PopUpTutorial);
				UIController.current.gameObject.SetActive (true);
				// desc is indexed [language row, message column]. UIController.language must stay
				// within 0..5, because there are six rows.
				label.text=desc[UIController.language,3];
			} else if (LevelsController.currentLevel==0 && id==1){
				Time.timeScale=0;
				custom23.SetActive(true);
				UIController.current = UIController.GetPanel (PanelType.Type.PopUpTutorial);
				UIController.current.gameObject.SetActive (true);
				label.text=desc[UIController.language,1];
			} else if (LevelsController.currentLevel==4 && id==5){
				// Follows villain 0 and moves the player character to room point 5. The wait time
				// of 1 and the zero in startWaiting let the villain start at once; Update then
				// redirects it once it reaches room 4.
				intVillian = 0;
				isVillianCamera = true;
				characterController.character.transform.position=cameraController.GetRoomPoint(5);
				viliansController.Release(0);
				villian.vilians[0].waitTime = 1;
				viliansController.startWaiting [0] = 0;
				isChess = true;
			} else if (LevelsController.currentLevel==4 && id==666 && !isKing){
				viliansController.Release(0);
				isKing= true;
				villian.vilians[0].isCustom=true;
				villian.vilians[0].IsMovement = true;
				villian.vilians[0].TargetPosition = cameraController.GetRoomPoint(4);
				viliansController.startWaiting [0] = 0;
				
				// setController.levelObjectsIds[i] picks which levelProperties entry applies to
				// object i. Objects are matched by that entry's id, and every matching object is
				// changed because the loop does not break.
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 6 ) {
						setController.levelObjects[i].renderer.enabled = true;
					}
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 7 ) {
						setController.levelObjects[i].renderer.enabled = true;
						setController.levelObjects[i].collider2D.enabled = true;
						setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].useType = SetObject.BaseObject.UseType.Take;
					}
				}
			} else if (LevelsController.currentLevel==4 && id==666 && isKing){
				// A 666 that arrives while isKing is still true, before the villain has reached
				// room 1. It holds the villain with a wait time of 15 and shows only the first
				// object with id 5, which is left without a collider and with a use type of None.
				viliansController.Release(0);
				villian.vilians[0].waitTime = 15;
				viliansController.startWaiting [0] = 0;
				
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 5 ) {
						setController.levelObjects[i].renderer.enabled = true;
						setController.levelObjects[i].collider2D.enabled = false;
						setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].useType = SetObject.BaseObject.UseType.None;
						break;
					}
				}
			} else if (LevelsController.currentLevel==5 && id==6){
				// Follows villain 1 and moves the player character to room point 6. Update later
				// sends that villain to a fixed point once it is in room 5.
				intVillian = 1;
				isVillianCamera = true;
				characterController.character.transform.position=cameraController.GetRoomPoint(6);
				viliansController.Release(1);
				isCup=true;
			} else if (LevelsController.currentLevel==5 && id==666){

				// Deactivates every object with id 6 and makes every object with id 7 visible,
				// clickable and usable.
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 6 ) {
						setController.levelObjects[i].gameObject.SetActive(false);
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 7 ) {
						setController.levelObjects[i].renderer.enabled = true;
						setController.levelObjects[i].collider2D.enabled = true;
						setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].useType = SetObject.BaseObject.UseType.Use;
					}
				}

				viliansController.Release(1);
				isSleep=true;
			} else if (LevelsController.currentLevel==5 && id==7){
				// Unlike the other camera branches, this one leaves the player character where it
				// is. Update clears the camera and holds villain 0 once it reaches room 4.
				intVillian = 0;
				isVillianCamera = true;
				viliansController.Release(0);
				isPhone=true;
				villian.vilians[0].waitTime = 1;
				viliansController.startWaiting [0] = 0;
			} else if (LevelsController.currentLevel==9 && id==2){
				// Update finishes this one: when villain 0 is in room 1 and not changing rooms, it
				// is sent to a fixed point.
				viliansController.Release(0);
				isToy=true;
			} else if (LevelsController.currentLevel==9 && id==666){
				// Holds villain 0 with a long wait time, plays its clean animation and disables
				// viliansController. A disabled MonoBehaviour gets no Update calls from Unity.
				viliansController.Release(0);
				villian.vilians[0].waitTime = 100000;
				villian.vilians[0].animator.Play("clean");
				viliansController.enabled=false;
			}
		} else if (LevelsController.currentLevels==2) {
			if (LevelsController.currentLevel==2 && id==21){
				// Adds rooms 4 and 1 to villain 0's route and shows the first object with id 14.
				// isFireBurn then lets Update redirect the villain once it is in room 1.
				custom23.SetActive(true);
				viliansController.Release(0);
				villian.vilians[0].rooms.Add(4);
				villian.vilians[0].rooms.Add(1);
				villian.vilians[0].waitTime = 1;
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 14 ) {
						setController.levelObjects[i].renderer.enabled = true;
						setController.levelObjects[i].collider2D.enabled = true;
						break;
					}
				}
				isFireBurn=true;
			} else if (LevelsController.currentLevel==2 && id==666){
				viliansController.Release(0);
				villian.vilians[0].waitTime = 100000;
				villian.vilians[0].animator.Play("clean");
				viliansController.enabled=false;
			} else if (LevelsController.currentLevel==4 && id==16){
				intVillian = 0;
				isVillianCamera = true;
				characterController.character.transform.position=cameraController.GetRoomPoint(2);
				viliansController.Release(0);
				villian.vilians[0].waitTime = 1;
				isMud=true;
			} else if (LevelsController.currentLevel==4 && id==666){
				// Stops villain 0 and stores a startWaiting time two seconds after the current
				// level time, where most branches store 0. The loop shows objects 20 and 21, hides
				// 15 and 16, and sets withId to 25 on object 20.
				viliansController.Release(0);
				villian.vilians[0].waitTime=100000;
				villian.vilians[0].IsMovement = false;
				viliansController.startWaiting[0]=Time.timeSinceLevelLoad+2;

				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 20 ) {
						setController.levelObjects[i].renderer.enabled=true;
						setController.levelObjects[i].collider2D.enabled=true;
						setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].withId=25;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 15) {
						setController.levelObjects[i].renderer.enabled=false;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 16) {
						setController.levelObjects[i].renderer.enabled=false;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 21) {
						setController.levelObjects[i].renderer.enabled=true;
					}
				}
			} else if (LevelsController.currentLevel==6 && id==5){
				// Follows villain 1 and adds rooms 3, 5 and 4 to its route with no wait. Update
				// clears the camera and holds the villain once it reaches room 4.
				intVillian=1;
				isVillianCamera=true;
				characterController.character.transform.position=cameraController.GetRoomPoint(2);
				viliansController.Release(1);
				isCat=true;
				villian.vilians[1].rooms.Add(3);
				villian.vilians[1].rooms.Add(5);
				villian.vilians[1].rooms.Add(4);
				villian.vilians[1].waitTime=0;
				viliansController.startWaiting[1]=0;
			} else if (LevelsController.currentLevel==7 && id==12){
				// Adds rooms 4 and 5 to villain 1's route. Its startWaiting slot gets 2, not 0;
				// Update sends it to a fixed point when it is in room 5.
				viliansController.Release(1);
				isFeed=true;
				villian.vilians[1].rooms.Add(4);
				villian.vilians[1].rooms.Add(5);
				villian.vilians[1].waitTime=0;
				viliansController.startWaiting[1]=2;
			} else if (LevelsController.currentLevel==7 && id==666){
				// Holds villain 1 with a long wait time. viliansController stays enabled here.
				viliansController.Release(1);
				villian.vilians[1].waitTime=100000;
			} else if (LevelsController.currentLevel==7 && id==8){
				intVillian=0;
				isVillianCamera=true;
				characterController.character.transform.position=cameraController.GetRoomPoint(2);
				viliansController.Release(0);
				// Update finishes this scene when villain 0 reaches room 1. It hides the villain
				// and shows objects 20 to 23.
				isBath=true;
			} else if (LevelsController.currentLevel==8 && id==19){
				viliansController.Release(0);
				isPills=true;
			}
		} else if (LevelsController.currentLevels==3) {
			if (LevelsController.currentLevel==1 && id==6 ){
				// Update turns the camera on as soon as villain 0 is in room 2. It sends the
				// villain to a fixed point only when the villain is also not changing rooms.
				viliansController.Release(0);
				isFloor=true;
			} else if (LevelsController.currentLevel==1 && id==666 && !isPoopDrink){
				viliansController.Release(0);
				villian.vilians[0].waitTime = 100000;
				viliansController.enabled=false;
				isRotate=true;
			} else if (LevelsController.currentLevel==1 && id==9 ){
				viliansController.Release(0);
				isPoop=true;
				isPoopDrink=true;
			} else if (LevelsController.currentLevel==1 && id==666 && isPoopDrink){
				viliansController.Release(0);
				isPoopDrink=false;
				villian.vilians[0].waitTime = 100000;
				viliansController.enabled=false;
				isWC=true;
			} else if (LevelsController.currentLevel==2 && id==18 ){
				viliansController.Release(0);
				isBomb=true;
			} else if (LevelsController.currentLevel==3 && id==5 ){
				viliansController.Release(0);
				isDisk=true;
			} else if (LevelsController.currentLevel==3 && id==9 && isDisk){
				// Only runs after id 5 has raised isDisk. It moves villain 0 to room point 5 and
				// lowers isDisk, so a repeated id 9 does nothing until id 5 comes again.
				viliansController.Release(0);
				villian.vilians[0].vilian.transform.position=cameraController.GetRoomPoint (5);
				isDisk=false;
			} else if (LevelsController.currentLevel==4 && id==16 ){
				viliansController.Release(0);
				isCandy=true;
			} else if (LevelsController.currentLevel==4 && id==30 && villian.vilians[0].vilian.activeSelf){
				viliansController.Release(0);
				villian.vilians[0].vilian.transform.position=cameraController.GetRoomPoint (3);
			} else if (LevelsController.currentLevel==5 && id==15){
				viliansController.Release(0);
				isAlarm=true;
			} else if (LevelsController.currentLevel==7 && id==104){
				viliansController.Release(0);
				isTrail=true;
			} else if (LevelsController.currentLevel==8 && id==12){
				viliansController.Release(0);

				// Checks which room villain 0 stands in. In room 6 the villain is frozen in idle
				// with the controller disabled. In any other room the first entry of its route is
				// removed and movement is reset, which needs rooms to hold at least one entry or
				// List.RemoveAt throws.
				if(cameraController.CharacterRoom(villian.vilians[0].vilian.transform.position)==6){
					villian.vilians[0].waitTime = 100000;
					viliansController.enabled=false;
					villian.vilians[0].animator.Play("idle");
				}else{
					villian.vilians[0].rooms.RemoveAt(0);
					villian.vilians[0].IsMovement = false;
					villian.vilians[0].RoomChangingState = 0;
				}
			} else if (LevelsController.currentLevel==9 && id==18 ){
				viliansController.Release(0);
				isRope=true;
			}
		}
	}
	/// <summary>
	/// Counts the degrees the isRotate branch of Update has turned villain 0, in steps of 10.
	/// </summary>
	int rotatedDegrees;
	/// <summary>
	/// Holds 6 rows of 4 messages. Column 0 is shown when set 1 level 0 loads, column 1 on event 1
	/// there, column 2 when set 1 level 2 loads, and column 3 on event 5 of level 3.
	/// </summary>
	string[,] desc= new string[,]{
		{ "Hi! Have you noticed this flickering? Keep your eyes open, it will help you find the necessary objects.",
		  "The found objects will be placed in tools. Direct your attention to how some of the objects are highlighted in a special way, which means that you can use them only in this room!",
		  "Be careful! Inside the house move its occupants, they can see you and call the cops! - Your task is to make yourself as inconspicuous as possible. Now you can follow the steps to occupants having bought the surveillance in the store.",
		  "Take a tranquilizer, which will help neutralize the occupants."
		},
		{ "Привет! Ты уже заметил это мерцание? Будь внимательнее, оно поможет отыскать нужные предметы.",
			"Найденные предметы будут находиться в инвентаре. Обрати внимание, как некоторые предметы выделяются особым образом - это означает, что они могут использоваться только в этой комнате!",
			"Будь осторожен! По дому ходят его жители, которые могут заметить тебя и вызвать полицию! Твоя задача - оставаться незаметным. Теперь ты сможешь следить за жителями, купив слежку в магазине.",
			"Возьми транквилизатор, он поможет нейтрализовать жителей дома."
		},
		{ "Hallo! Hast du dieses Flackern schon bemerkt? Sei vorsichtiger, es wird dir helfen, die notwendigen Gegenstände zu finden.",
			"Gefundene Gegenstände werden sich im Inventar befinden. Beachte, wie einige Gegenstände in besonderer Weise auffallen - das heißt, dass sie nur in diesem Raum verwendet werden können!",
			"Sei vorsichtig! Rund um das Haus laufen seine Bewohner, die dich sehen und die Polizei rufen können! Deine Aufgabe besteht darin, unsichtbar zu bleiben. Jetzt kannst du den Überblick über die Bewohner halten, nachdem du ein Überwachungsgerät im Laden gekauft hast.",
			"Nimm einen Tranquilizer, er wird helfen, die Bewohner des Hauses zu neutralisieren."
		},
		{ "Salut! As-tu déjà remarqué ce scintillement? Attention, il t’aidera à retrouver les objets nécessaires.",
			"Les objets trouvés seront dans les outils. Faites attention, certains objets se distinguent; cela signifie qu’on ne peut les utiliser que dans cette pièce!",
			"Prends garde! Dans la maison il y a les habitants, ils peuvent te voir et appeler la police! Donc, ta tâche est de rester invisible. Maintenant, ayant acheter la vidéosurveillance dans le magasin, tu peux surveiller les habitants.",
			"Prends le calmant, il t’aidera à neutraliser les habitants de la maison."
		},
		{ "Ciao! Hai già notato questo tremolio? Attenzione, esso ti aiuterà a trovare gli oggetti necessari.",
			"Oggetti trovati saranno in inventario. Si prega di notare, come alcuni oggetti si distinguono in modo speciale, questo significa che essi possono essere utilizzati solo in questa stanza!",
			"Stai attento! Dentro la casa si muovono i suoi abitanti che ti possono notare e chiamare la polizia! Il tuo compito è di non farsi notare. Fin d’adesso poi seguire gli abitanti, dopo aver comprato lo strumento di osservazione nel negozio.",
			"Prendi un tranquillante che ti aiuterà a neutralizzare gli abitanti della casa."
		},
		{ "¡Hola! ¿Has notado ya este parpadeo? ¡Hay que estar ojo avizor! te ayudará a encontrar los objetos necesarios.",
			"Los objetos hallados estarán en herramientas. Presta atención que algunos de los objetos destacan de una manera especial, ¡lo que significa que se les puede utilizar sólo en ésta habitación!",
			"¡Ten cuidado! ¡Por la casa se mueven sus inquilinos, que pueden llegar a verte y llamar a la policía! - Tu tarea es pasar desapercibido. Ahora puedes seguir los pasos a los inquilinos al haber comprado el “seguimiento” en la tienda.",
			"Coge un tranquilizador, que le ayudará a neutralizar a los inquilinos."
		}
	};
	/// <summary>
	/// Started by the bomb scene. Three seconds after it starts it deactivates villain 0 of the
	/// group current at that moment; three seconds later it clears isVillianCamera. WaitForSeconds
	/// uses scaled time, so a time scale of 0 delays it.
	/// </summary>
	IEnumerator SmokeTimer() {
		ViliansController.BaseVilian villian = viliansController.levelsVilians [LevelsController.currentLevel];
		yield return new WaitForSeconds(3);
		villian.vilians[0].vilian.SetActive (false);
		yield return new WaitForSeconds(3);
		isVillianCamera = false;
	}
	/// <summary>
	/// Started by the alarm scene with the same 3 + 3 second steps: it hides villain 0, then clears
	/// isVillianCamera.
	/// </summary>
	IEnumerator FireTimer() {
		ViliansController.BaseVilian villian = viliansController.levelsVilians [LevelsController.currentLevel];
		yield return new WaitForSeconds(3);
		villian.vilians[0].vilian.SetActive (false);
		yield return new WaitForSeconds(3);
		isVillianCamera = false;
	}
	/// <summary>
	/// Started by the candy scene, which has already hidden the villain; it only clears
	/// isVillianCamera two seconds later.
	/// </summary>
	IEnumerator FailTimer() {
		yield return new WaitForSeconds(2);
		isVillianCamera = false;
	}

	/// <summary>
	/// Runs once per frame. The tutorial checks come before the villain lookup, so they run even on
	/// levels with no villain group. Every scene branch below fires once, because it clears its own
	/// flag.
	/// </summary>
	void Update () {
		// Runs once per instance, after LevelsLoader reports the level as loaded. isOK blocks any
		// repeat. It sets costumes entry 5 to "1", saves through UIController.Save, pauses time
		// and shows desc column 2.
		if (LevelsController.currentLevel==2 && LevelsController.currentLevels==1 && !isOK && LevelsLoader.complete){
			isOK=true;
			UIController.costumes[5]="1";
			UIController.Save();
			Time.timeScale=0;
			UIController.current = UIController.GetPanel (PanelType.Type.PopUpTutorial);
			UIController.current.gameObject.SetActive (true);
			label.text=desc[UIController.language,2];
		}
		// Shares isOK with the check above, so in one instance only the first popup to fire is
		// ever shown.
		if (LevelsController.currentLevel==0 && LevelsController.currentLevels==1 && !isOK && LevelsLoader.complete){
			isOK=true;
			Time.timeScale=0;
			UIController.current = UIController.GetPanel (PanelType.Type.PopUpTutorial);
			UIController.current.gameObject.SetActive (true);
			label.text=desc[UIController.language,0];
		}

		// Levels without a villain group stop here, so none of the flag checks run on them.
		ViliansController.BaseVilian villian = viliansController.levelsVilians [LevelsController.currentLevel];
		if (villian == null)
			return;
		if (LevelsController.currentLevels==1) {
			// Ends the king scene once villain 0 is in room 1. This also lets a later 666 in
			// CheckCustomAction take the first branch again.
			if (isKing && cameraController.CharacterRoom (villian.vilians [0].vilian.transform.position) == 1) {
				isVillianCamera = false;
				isKing=false;
			}
			
			// Conditions that wait for RoomChangingState 0 act only after the villain has settled
			// in the room. The flag is then cleared, so the new target is set only once.
			if (isChess && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 4 && villian.vilians[0].RoomChangingState==0) {
				villian.vilians[0].isCustom=true;
				villian.vilians[0].IsMovement = true;
				villian.vilians[0].TargetPosition = new Vector3(7.66f,-16,0);
				viliansController.startWaiting [0] = 0;
				isChess = false;
			}
			// Of the checks in this else-if chain, only the first one that matches runs in a
			// frame; isChess above is tested separately.
			if (isCup && cameraController.CharacterRoom (villian.vilians[1].vilian.transform.position) == 5 && villian.vilians[1].RoomChangingState==0) {
				villian.vilians[1].isCustom=true;
				villian.vilians[1].IsMovement = true;
				villian.vilians[1].TargetPosition = new Vector3(36.32f,-17,0);
				viliansController.startWaiting [1] = 0;
				isCup = false;
			} else if (isSleep && cameraController.CharacterRoom (villian.vilians[1].vilian.transform.position) == 4) {
				// Stops following villain 1 and holds it with a long wait time and IsTime set.
				isVillianCamera=false;
				villian.vilians[1].waitTime = 100000;
				villian.vilians[1].IsTime=true;
				isSleep = false;
			} else if (isPhone && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 4) {
				isVillianCamera=false;
				villian.vilians[0].waitTime = 100000;
				isPhone = false;
			} else if (isToy && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 1 && villian.vilians[0].RoomChangingState==0) {
				villian.vilians[0].isCustom=true;
				villian.vilians[0].IsMovement = true;
				villian.vilians[0].TargetPosition = new Vector3(13.66f,3,0);
				viliansController.startWaiting [0] = 0;
				isToy = false;
			}
		} else if (LevelsController.currentLevels==2) {
			// Redirects villain 0 to a fixed point in room 1. This if sits outside the chain
			// below, so it can run in the same frame as one of those branches.
			if (isFireBurn && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 1 && villian.vilians[0].RoomChangingState==0) {
				villian.vilians[0].isCustom=true;
				villian.vilians[0].IsMovement = true;
				villian.vilians[0].TargetPosition = new Vector3(4.66f,0,0);
				viliansController.startWaiting [0] = 0;
				isFireBurn = false;
			}
			// Only for level 4 of set 2: the camera is dropped as soon as villain 0 is in room 4,
			// whichever scene raised it.
			if (isVillianCamera && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 4 && LevelsController.currentLevel==4) {
				isVillianCamera=false;
			}
			// These chain branches need the villain to be settled, with RoomChangingState 0,
			// before they act.
			if (isMud && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 5 && villian.vilians[0].RoomChangingState==0) {
				villian.vilians[0].isCustom=true;
				villian.vilians[0].IsMovement = true;
				villian.vilians[0].TargetPosition = new Vector3(28.66f,-15,0);
				viliansController.startWaiting [0] = 0;
				isMud = false;
			} else if (isCat && cameraController.CharacterRoom (villian.vilians[1].vilian.transform.position) == 4 && villian.vilians[1].RoomChangingState==0) {
				isVillianCamera=false;
				villian.vilians[1].waitTime=100000;
				isCat = false;
			} else if (isFeed && cameraController.CharacterRoom (villian.vilians[1].vilian.transform.position) == 5 && villian.vilians[1].RoomChangingState==0) {
				villian.vilians[1].isCustom=true;
				villian.vilians[1].IsMovement = true;
				villian.vilians[1].TargetPosition = new Vector3(30.66f,-16,0);
				viliansController.startWaiting [1] = 0;
				isFeed = false;
			} else if (isBath && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 1 && villian.vilians[0].RoomChangingState==0) {
				// Finishes the bath scene. It hides villain 0 and shows objects 20 to 23; object
				// 21 is also activated and given an enabled collider.
				isVillianCamera=false;
				villian.vilians[0].waitTime = 100000;
				villian.vilians[0].vilian.SetActive(false);
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 20 ) {
						setController.levelObjects[i].renderer.enabled=true;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 21) {
						setController.levelObjects[i].renderer.enabled=true;
						setController.levelObjects[i].collider2D.enabled = true;
						setController.levelObjects[i].gameObject.SetActive(true);
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 22) {
						setController.levelObjects[i].renderer.enabled=true;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 23) {
						setController.levelObjects[i].renderer.enabled=true;
					}
				}
				isBath = false;
			} else if (isPills && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 5 && villian.vilians[0].RoomChangingState==0) {
				// Holds villain 0 with a long wait time and a startWaiting time far past the
				// current level time, then activates object 20 and makes it visible and clickable.
				villian.vilians[0].waitTime = 100000;
				viliansController.startWaiting[0]=Time.timeSinceLevelLoad+100000;
				villian.vilians[0].IsTime=true;
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 20 ) {
						setController.levelObjects[i].gameObject.SetActive(true);
						setController.levelObjects[i].renderer.enabled=true;
						setController.levelObjects[i].collider2D.enabled=true;
					} 
				}
				isPills = false;
			} 
		} else if (LevelsController.currentLevels==3) {
			// Set 3 scenes come in pairs of checks. The first raises the camera as soon as villain
			// 0 is in the room; the second, which also needs RoomChangingState 0, does the work
			// and clears the flag. Until that happens the first keeps setting the camera flag each
			// frame.
			if (isFloor && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 2) {
				intVillian=0;
				isVillianCamera = true;
			}
			if (isFloor && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 2 && villian.vilians[0].RoomChangingState==0) {
				villian.vilians[0].isCustom=true;
				villian.vilians[0].IsMovement = true;
				villian.vilians[0].TargetPosition = new Vector3(42.66f,0,0);
				viliansController.startWaiting [0] = 0;
				isFloor = false;
			}
			if (isPoop && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 3) {
				intVillian=0;
				isVillianCamera = true;
			}
			if (isPoop && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 3 && villian.vilians[0].RoomChangingState==0) {
				villian.vilians[0].isCustom=true;
				villian.vilians[0].IsMovement = true;
				villian.vilians[0].TargetPosition = new Vector3(54.66f,0,0);
				viliansController.startWaiting [0] = 0;
				isPoop = false;
			}
			if (isBomb && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 1) {
				intVillian=0;
				isVillianCamera = true;
			}
			if (isBomb && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 1 && villian.vilians[0].RoomChangingState==0) {
				// Shows custom23, starts SmokeTimer and disables viliansController, so the villain
				// is hidden three seconds later and the camera is released after six.
				custom23.SetActive(true);
				StartCoroutine(SmokeTimer());
				viliansController.enabled=false;
				isBomb=false;
			}
			// Toggles the visibility of objects 8, 7 and 11 relative to their current state.
			// Object 12 is forced visible and active, and object 13's collider is enabled.
			if (isRope && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 2 && villian.vilians[0].RoomChangingState==0) {
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 8 ) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 7) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 11) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 12) {
						setController.levelObjects[i].renderer.enabled=true;
						setController.levelObjects[i].gameObject.SetActive(true);
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 13) {
						setController.levelObjects[i].collider2D.enabled = true;
					} 
				}
				isRope=false;
			}
			if (isCandy && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 3) {
				intVillian=0;
				isVillianCamera = true;
			}
			// Holds and hides villain 0, disables viliansController and toggles objects 15, 13,
			// 24, 23 and 16.
			if (isCandy && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 3 && villian.vilians[0].RoomChangingState==0) {
				villian.vilians[0].waitTime = 100000;
				viliansController.enabled=false;
				villian.vilians[0].vilian.SetActive(false);
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 15 ) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 13) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 24) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 23) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 16) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} 
				}
				// The camera stays on for two more seconds before FailTimer clears it.
				StartCoroutine(FailTimer());
				isCandy=false;
			}
			if (isAlarm && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 6) {
				intVillian=0;
				isVillianCamera = true;
			}
			if (isAlarm && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 6 && villian.vilians[0].RoomChangingState==0) {
				// Holds villain 0, disables viliansController, toggles object 50 and makes object
				// 16 active and clickable.
				villian.vilians[0].waitTime = 100000;
				viliansController.enabled=false;
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 50 ) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} else if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 16) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
						setController.levelObjects[i].collider2D.enabled = true;
						setController.levelObjects[i].gameObject.SetActive(true);
					}
				}
				// Shows custom24 and starts FireTimer, which hides villain 0 after three seconds
				// and clears the camera after six.
				custom24.SetActive(true);
				StartCoroutine(FireTimer());
				isAlarm=false;
			} 
			if (isTrail && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 5) {
				intVillian=0;
				isVillianCamera = true;
			}
			// Leads into a second stage. It toggles objects 102 and 103, adds room 6 to villain
			// 0's route and raises isEndTrail. The next branch of the chain then waits for the
			// villain to settle in room 6.
			if (isTrail && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 5 && villian.vilians[0].RoomChangingState==0) {
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 102 ) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 103) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
						setController.levelObjects[i].collider2D.enabled = true;
					}
				}
				villian.vilians[0].rooms.Add(6);
				isTrail=false;
				isEndTrail=true;
			} else if (isEndTrail && cameraController.CharacterRoom (villian.vilians[0].vilian.transform.position) == 6 && villian.vilians[0].RoomChangingState==0) {
				// Last stage of the trail. It holds villain 0, disables viliansController, toggles
				// object 104 and drops the camera.
				villian.vilians[0].waitTime = 100000;
				viliansController.enabled=false;
				for (int i = 0; i < setController.levelObjects.Count; i++) {
					if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].id == 104 ) {
						setController.levelObjects[i].renderer.enabled=!setController.levelObjects[i].renderer.enabled;
					} 
				}
				isVillianCamera=false;
				isEndTrail=false;
			} else if (isRotate) {
				// Reached only when neither trail branch matched in this frame. It turns villain 0
				// by 10 degrees about z each frame.
				GameObject vilian=villian.vilians[0].vilian;
				vilian.transform.localEulerAngles= new Vector3(0,0,vilian.transform.localEulerAngles.z+10);
				rotatedDegrees+=10;
				// 1800 degrees at 10 per frame takes 180 frames, five full turns. The villain is
				// then deactivated and the camera released.
				if (rotatedDegrees>=1800){
					isVillianCamera=false;
					vilian.SetActive(false);
					isRotate=false;
				} 
			} else if (isWC) {
				// Fades villain 0 by lowering its sprite alpha by 0.1 each frame. Starting from
				// full opacity, this takes about ten frames.
				SpriteRenderer s=villian.vilians[0].vilian.GetComponent<SpriteRenderer>();
				s.color=new Color(1,1,1,s.color.a-0.1f);
				// Once alpha reaches zero or below, the villain's GameObject is deactivated and
				// the camera is released.
				if (s.color.a<=0){
					isVillianCamera=false;
					s.gameObject.SetActive(false);
					isWC=false;
				} 
			}
		}
	}
}
