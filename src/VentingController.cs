/*
 * Deactivates this object on awake unless its flag for LevelsController.currentLevel is set.
 */
using UnityEngine;

public class VentingController : MonoBehaviour {
	public bool[] levels;
	public Vector2 exitPoint;
	// Use this for initialization
	void Awake () {
		if (!levels[LevelsController.currentLevel])
		{
			gameObject.SetActive(false);
		}
	}
	

}
