/*
 * Holds per-level settings for a clickable scene object: each BaseObject ties an id and levelId to
 * a UseType, required withId, unlock afterId, visibility flags, showId list and walk target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SetObject : MonoBehaviour {

	[Serializable]
	public class BaseObject
	{
		public int id;
		public int levelId;

		public UseType useType;
		public int withId;
		public int afterId;

		public bool spriteShown;
		public bool dontHide;

		public string showId;
		public string[] showIds;

		public Vector3 pathPoint;
	
		public BaseObject(int _levelId) {
			levelId = _levelId;
		}
		
		public enum UseType {
			Take,
			TakeWith,
			Use,
			UseWith,
			UseShow,
			UseWithShow,
			Venting,
			None,
			Lamp,
		}
	}

	public int settedLevelId;
	public List<BaseObject> levelProperties;
}
