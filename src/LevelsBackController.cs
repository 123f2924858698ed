using UnityEngine;

/// <summary>
/// Фоновая картинка на сете
/// </summary>
public class LevelsBackController : MonoBehaviour
{
	/// <summary>
	/// Картинки в резюме 
	/// </summary>
	public UITexture[] sets;
	
	void OnEnable() 
	{
		for (int i = 0; i < sets.Length; i++) 
		{
			// The set picture whose name contains the set number is shown, and the others are
			// hidden.
			if (sets[i].name.Contains(LevelsController.currentLevels.ToString())) 
			{
				sets[i].gameObject.SetActive (true);
			} 
			else 
			{
				sets[i].gameObject.SetActive (false);
			}
		}
	}
}
