/*
 * Serializable inspector data for a door: per-level states, a linked door, a time, a room number
 * and a path point.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorObject : MonoBehaviour
{
	/// <summary>
	/// Serializable so Unity saves and shows these entries inside levelProperties.
	/// </summary>
	[System.Serializable]
	public class DoorLevel{
		public DoorLevel(int _levelId){
			levelId = _levelId;
		}
		public int levelId;
		public bool avaliable;
		public bool open;
		public int afterId;
	}
	public List<DoorLevel> levelProperties;

	public DoorObject connection;
	public float doorTime;
	public int room;
	public Vector3 pathPoint;
}
