using UnityEngine;

public class TimeController : MonoBehaviour
{

	public UILabel timeLabel;
	public UITexture timeTexture;

	void Update()
	{
		// When time runs out the game is paused and the Busted panel replaces the current one. The
		// controller then stops, so the switch is made once and the panel's tween can play.
		if (LevelsController.startTime - Time.timeSinceLevelLoad <= 0)
		{
			Time.timeScale = 0;

			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.Busted);
			UIController.current.gameObject.SetActive(true);
			TweenScale tween = UIController.current.gameObject.GetComponentInChildren<TweenScale>();
			tween.ResetToBeginning();
			tween.enabled = true;
			enabled = false;
		}
		else
		{
			// The bar slides left as time drops: with 300 s left it sits at 0, and with 150 s left
			// it sits at -width/2. Values over 300 s push it to the right.
			timeTexture.transform.localPosition =
				new Vector3(timeTexture.width / 300f * (LevelsController.startTime - Time.timeSinceLevelLoad) - timeTexture.width,
							0,
							0);
			timeLabel.text = ToStringTime(LevelsController.startTime - Time.timeSinceLevelLoad);
		}

	}

	/// <summary>
	/// Timer
	/// </summary>
	private string ToStringTime(float time)
	{
		// Example: 125.7 gives "02:05". Minutes above 99 show three digits.
		string min = ((int)(time / 60)).ToString();
		string sec = ((int)(time % 60)).ToString();


		if (min.Length == 1)
		{
			min = "0" + min;
		}

		if (sec.Length == 1)
		{
			sec = "0" + sec;
		}

		return min + ":" + sec;
	}
}
