/*
 * Each frame, the number of missing energy points out of 10 comes from the seconds left until the
 * shared savedTime deadline, and that wait is shown as mm:ss.
 */
using UnityEngine;

public class EnergyController : MonoBehaviour
{
	public UILabel energyLabel;
	public UILabel energyTime;

	public static long savedTime;

	void Update()
	{
		if (savedTime == 0)
			return;
		
		energyLabel.text = UIController.Energy + "/" + 10;
		if (UIController.Energy < 10) {
			// Ticks are 100 ns, so 10,000,000 make one second.
			int second = (int)((savedTime - System.DateTime.Now.Ticks) / 10000000);
			if (second < 0) {
				savedTime = System.DateTime.Now.Ticks;
				second = 0;
			}

			energyTime.text = ToStringTime(second);

			// Each started 300 s still left counts as one missing point: with 650 s left,
			// ceil(2.17) = 3, so energy is 7.
			UIController.Energy = 10 - Mathf.CeilToInt(second / 300f);
		} else {
			energyTime.text = string.Empty;
		}
	}

	private string ToStringTime(int time)
	{
		string min = (time / 60).ToString();
		string sec = (time % 60).ToString();
		if (min.Length == 1)
			min = "0" + min;
		if (sec.Length == 1)
			sec = "0" + sec;

		return min + ":" + sec;
	}
}
