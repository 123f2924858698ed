/*
 * Drives one costume button in the shop. Ownership is the string "1" in UIController.costumes[id]
 * and "0" when not owned. OnClick buys the costume with gold if possible, or opens the pop-up
 * panel. Once the costume is owned, most ids are put on and the sibling buttons are relabelled.
 * OnEnable restores the labels.
 */
using UnityEngine;

/// <summary>
/// Действия для кнопки костюма
/// </summary>
public class CostumesAction : MonoBehaviour
{
	/// <summary>
	/// Ид
	/// </summary>
	public int id;

	/// <summary>
	/// Надпись цены кнопки
	/// </summary>
	public UILabel price;

	/// <summary>
	/// Значение заплаченного
	/// </summary>
	public int priceCount;

	void OnEnable()
	{
		// The second check runs after this one, so the costume being worn shows "Select" rather
		// than "Bought".
		if(UIController.costumes[id] == "1")
		{
			price.text = Localization.language == "Russian" ? "Куплено" : "Bought";
		}
		
		if (UIController.currentCostume == id)
		{
			price.text = Localization.language == "Russian" ? "Одето" : "Select";
		}
	}

	/// <summary>
	/// Клик. слежение за действиями
	/// </summary>
	void OnClick()
	{
		// Example: 500 gold with priceCount 300 leaves 200, and the costume is marked "1".
		if (UIController.gold >= priceCount 
		    && UIController.costumes[id] == "0")
		{
			UIController.gold -= priceCount;
			UIController.costumes[id] = "1";

			GoogleAnalytics.LogEvent("Virtual","Purchase","Costume " + id);
		}
		else if(UIController.costumes[id] == "0")
		{
			// previous is stored so that a No click returns to this panel.
			UIController.previous = UIController.current;
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.PopUp);
			UIController.current.gameObject.SetActive(true);
		}

		if (UIController.costumes[id] != "1")
		{
			return;
		}

		//отметки одетого костюма
		if (id != 5
		    && id != 6)
		{
			// ca[i] assumes the children are in id order. The loop skips index 5 and stops before
			// the last index.
			CostumesAction[] ca = transform.parent.gameObject.GetComponentsInChildren<CostumesAction> ();
			
			for (int i = 0; i < UIController.costumes.Length - 1; i++)
			{
				if (i == 5)
				{
					continue;			
				}
				
				if (UIController.costumes[i] == "1")
				{
					ca[i].price.text = Localization.language == "Russian" ? "Куплено" : "Bought";
				}
			}

			price.text =  Localization.language == "Russian" ? "Одето" : "Select";
			UIController.currentCostume = id;
		}
		else
		{
			price.text =  Localization.language == "Russian" ? "Куплено" : "Bought";
		}

		UIController.Save();
	}
}
