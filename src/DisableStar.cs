using UnityEngine;

/// <summary>
/// Включить и отключить объект на определенное время, активация в редакторе
/// </summary>
public class DisableStar : MonoBehaviour
{
	/// <summary>
	/// Время до отключения
	/// </summary>
	public float time;

	void Start()
	{
		// The inspector value is a delay and is turned into an absolute deadline here.
		time = Time.timeSinceLevelLoad + time;
	}

	void Update()
	{
		if (time < Time.timeSinceLevelLoad)
		{
			gameObject.SetActive(false);
		}
	}
}
