using UnityEngine;

/// <summary>
/// Инвентарь на уровне
/// </summary>
public class InventoryController : MonoBehaviour
{
	/// <summary>
	/// Массив ячеек
	/// </summary>
	private static UITexture[] slots;

	void Awake()
	{
		// Slot order follows the child order of the bar. Every slot needs an InventoryClick
		// component.
		slots = gameObject.GetComponentsInChildren<UITexture>();

		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].GetComponent<InventoryClick>().index = i;
			slots[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Сделать ячейку - мигающей
	/// </summary>
	/// <param name="index">Индекс ячйки</param>
	public static void SlotBlink(int index)
	{
		// This toggles only between red and white. A slot with any other color does not blink.
		if (slots[index].color == Color.red)
		{
			slots[index].color = Color.white;
		}
		else if (slots[index].color == Color.white)
		{
			slots[index].color = Color.red;
		}
	}

    /// <summary>
    /// Пометить ячейку как рабочую
    /// </summary>
    /// <param name="index">Индекс ячейки</param>
    public static void SlotWhite(int index)
    {
        slots[index].color = Color.white;
    }

    /// <summary>
    /// Пометить ячейку как нерабочую
    /// </summary>
    /// <param name="index">Индекс ячейки</param>
    public static void SlotRed(int index)
    {
        slots[index].color = Color.red;
    }

    /// <summary>
    /// Пометить ячейку как нетронутую
    /// </summary>
    public static void PaintWhite()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].color = Color.white;
		}
	}

	/// <summary>
	/// Увеличить ячейку
	/// </summary>
	/// <param name="index">Индекс ячейки</param>
	public static void Scale(int index)
	{
		TweenScale tween = slots[index].GetComponent<TweenScale>();

		// A running pulse is not restarted, so calling this every frame keeps one smooth ping-pong
		// going.
		if (tween.enabled)
		{
			return;
		}
		
		tween.to = Vector3.one * 1.1f;
		tween.style = UITweener.Style.PingPong;
		tween.ResetToBeginning();
		tween.enabled = true;
	}

	/// <summary>
	/// Убрать увелечение ячейки
	/// </summary>
	/// <param name="index">Индекс ячейки.</param>
	public static void RemoveScale(int index)
	{
		TweenScale tween = slots[index].GetComponent<TweenScale>();

		// The pulse is not stopped here. Once mode lets the current tween play out to scale 1.
		tween.to = Vector3.one;
		tween.style = UITweener.Style.Once;
	}

	/// <summary>
	/// Очистить все ячейки
	/// </summary>
	public static void RemoveSlots()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].gameObject.SetActive(false);
			slots[i].color = Color.white;
		}
	}

	/// <summary>
	/// Добавить ячейку
	/// </summary>
	/// <param name="id">Индекс ячейки</param>
	/// <param name="sprite">Иконка</param>
	public static void AddSlot(int id, Sprite sprite)
	{
		slots[id].gameObject.SetActive(true);
		UI2DSprite portretSprite = slots[id].GetComponentInChildren<UI2DSprite>();
		portretSprite.sprite2D = sprite;
		
        //Изменить размера иконки
		if (sprite.bounds.size.x > sprite.bounds.size.y)
		{
			// The longer side of the icon is fitted to 70% of slot 0, and the other side keeps the
			// aspect ratio. For example, a 200x100 sprite in a 100-wide slot becomes 70x35.
			portretSprite.width = (int)(slots[0].width * 0.7f);
			portretSprite.height = (int)(portretSprite.sprite2D.rect.height * (portretSprite.width / portretSprite.sprite2D.rect.width));
		}
		else
		{
			portretSprite.height = (int)(slots[0].height * 0.7f);
			portretSprite.width = (int)(portretSprite.sprite2D.rect.width * (portretSprite.height / portretSprite.sprite2D.rect.height));
		}
	}

	/// <summary>
	/// Удалить ячейку
	/// </summary>
	/// <param name="id">Id ячейки</param>
	public static void RemoveSlot(int id)
	{
		// Finds the last active slot. The bar is assumed to fill from index 0 with no gaps.
		int fullId= 0;
		
		for (int i = 0; i < slots.Length; i++)
		{
			if(slots[i].gameObject.activeSelf)
			{
				fullId = i;
			}
		}

		if (id != fullId)
		{
			// Later icons shift left by one, and then the last active slot is hidden. Removing 1
			// of 0 to 3 moves 2 to 1 and 3 to 2, then hides 3.
			for (int i = id; i < fullId; i++)
			{
                //Сместить инвентарь
                slots[i].GetComponentInChildren<UI2DSprite>().sprite2D = slots[i + 1].GetComponentInChildren<UI2DSprite>().sprite2D;
                slots[i].GetComponentInChildren<UI2DSprite>().width = slots[i + 1].GetComponentInChildren<UI2DSprite>().width;
                slots[i].GetComponentInChildren<UI2DSprite>().height = slots[i + 1].GetComponentInChildren<UI2DSprite>().height;
                slots[i].color = Color.white;
			}
		}
		
		slots[fullId].gameObject.SetActive(false);
		slots[fullId].color = Color.white;
	}
}
