using UnityEngine;

/// <summary>
/// Ид инвенторя
/// </summary>
public class InventoryClick : MonoBehaviour
{
	/// <summary>
	/// Set by InventoryController.Awake to the slot's position in the bar.
	/// </summary>
	public int index;

	void OnClick()
	{
	}
}
