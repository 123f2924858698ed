using UnityEngine;

/// <summary>
/// В игровые покупки кнопки количества
/// </summary>
public class HintAction : MonoBehaviour {

	/// <summary>
	/// кол-во
	/// </summary>
	public int amount = 0;
	
	void OnClick()
	{			
	 	// Only 3, 7, 12 and 15 map to products. Any other amount does nothing.
	 	switch (amount)
		{
			case 3:
				//Покупка
				GoogleIAB.Instance().Purchase("com.hint.3");
			break;

			case 7:
				//Покупка
				GoogleIAB.Instance().Purchase("com.hint.7");
			break;

			case 12:
				//Покупка
				GoogleIAB.Instance().Purchase("com.hint.12");
			break;

			case 15:
				//Покупка
				GoogleIAB.Instance().Purchase("com.hint.15");
			break;
		}
	}
}
