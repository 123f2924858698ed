using UnityEngine;

/// <summary>
/// Звезды уровня на карточке уровня
/// </summary>
public class StarAction : MonoBehaviour
{
	public GameObject[] stars;

	/// <summary>
	/// Shows as many stars as were saved for the selected level, with the index ScoreAction uses.
	/// </summary>
	public void AdjustStars()
	{
		int count = UIController.stars[(LevelsController.currentLevels - 1) * 10 + LevelsController.currentLevel];
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(i < count);
		}
	}
}
