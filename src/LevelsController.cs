/*
 * Static fields hold level state that other controllers read without an instance.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour {
	
	public static int currentLevels = 1;
	public static int currentLevel;
	public static float startTime = 0f;
}
