/*
 * On Awake, each lock is hidden when the current level's room flag is true and shown when it is
 * false.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockedRoomController : OneController {

	public GameObject[] locks;
	
	public List<LockObject> lockObjects = new List<LockObject>();

	[System.Serializable]
	public class LockObject {
		public List<bool> rooms = new List<bool>();
	}
   
	void Awake () {
		// Indexes locks by room, so locks needs at least as many entries.
		for (int i = 0; i < lockObjects[LevelsController.currentLevel].rooms.Count; i++) {
			locks[i].SetActive( !lockObjects[LevelsController.currentLevel].rooms[i]);
		}
	}
}
