using UnityEngine;

/// <summary>
/// В игровое покупки кнопки кол-во
/// </summary>
public class GoldAction : MonoBehaviour {

	/// <summary>
	/// Кол-во
	/// </summary>
	public int amount = 0;
	
	void OnClick()
	{			
	 	// Only these four amounts start a purchase. Any other value does nothing.
	 	switch (amount)
		{
			case 10000:
				//Покупка
				GoogleIAB.Instance().Purchase("com.thief.10000");
			break;

			case 22000:
				//Покупка
				GoogleIAB.Instance().Purchase("com.thief.22000");
			break;

			case 45000:
				//Покупка
				GoogleIAB.Instance().Purchase("com.thief.45000");
			break;

			case 70000:
				//Покупка
				GoogleIAB.Instance().Purchase("com.thief.70000");
			break;
		}
	}
}
