using UnityEngine;

/// <summary>
/// Обновляем значение золота
/// </summary>
public class GoldLabel : MonoBehaviour {

	void Update () 
	{
		// Refreshed every frame so that the label follows gold changes from anywhere.
		GetComponent<UILabel>().text = UIController.gold + "$";
	}
}
