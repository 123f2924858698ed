/*
 * Draws a button at the screen edge while this object is off screen, sized by its screen distance
 * from "character"; it shows any sleep countdown and, when allowed, asks CameraController to find
 * this object.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {

	public GUIStyle viliant;
	public float sleepTime;

	private GameObject hero;

	void OnGUI () {
		if(Time.timeScale == 0) return;
		if(name == "character" && UIController.costumes[6] == "0") return;

		if(gameObject.activeSelf && UIController.costumes[5] == "1"){
			Vector3 kingPos = Camera.main.WorldToScreenPoint(transform.position + (name == "character" ? new Vector3(0, -5.6f, 0) : Vector3.zero));
			viliant.fontSize = (int)(Screen.width*0.05f);


			if (hero == null) {
				hero = GameObject.Find("character");
			}

			Vector3 pos = Camera.main.WorldToScreenPoint(hero.transform.position);
			// Nearer objects get bigger buttons: clamped to 7–10% of screen width, so k runs from
			// 70 to 100 px on a 1000 px screen.
			float k = (CameraController.sizeInPixel - Vector3.Distance(kingPos, pos)) * 0.04f;
			k = Mathf.Max(Screen.width*0.07f, Mathf.Min(Screen.width*0.1f, k));

			// While the button would fit fully on screen, nothing is drawn.
			if(kingPos.x > 0 && kingPos.x < Screen.width - k && kingPos.y > 0 && kingPos.y < Screen.height - k)
				return;

			kingPos.x = Mathf.Clamp(kingPos.x,0, Screen.width - k);
			// Screen points measure y from the bottom and GUI rects from the top, so y is flipped.
			kingPos.y = Mathf.Clamp(Screen.height - kingPos.y,0, Screen.height - k);

				if(sleepTime > Time.timeSinceLevelLoad)
				{
				if(GUI.Button(new Rect(kingPos.x, kingPos.y, k ,k), ((int)(sleepTime - Time.timeSinceLevelLoad)).ToString(), viliant) && UIController.costumes[6] == "1")
				{
					GameObject.Find("_Controllers").GetComponent<CameraController>().FindVillian(name);
				}
			} else {
				if(GUI.Button(new Rect(kingPos.x, kingPos.y, k ,k),string.Empty, viliant) && UIController.costumes[6] == "1")
				{
					GameObject.Find("_Controllers").GetComponent<CameraController>().FindVillian(name);
				}
			}
		}
	}
}
