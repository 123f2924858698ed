using UnityEngine;

/// <summary>
/// Класс для растяжения экрана по ширине
/// </summary>
public class Adjustment : MonoBehaviour {


	void Update()
	{
		//Если есть растяжение
		if (SnapMainMenu.aspect != 0)
		{
			// The texture is scaled once, the first frame a nonzero aspect exists, and then the
			// script disables itself. If it ran every frame the size would compound.
			UITexture texture = GetComponent<UITexture>();
            //Увеличить размер
            texture.width = (int)(texture.width * SnapMainMenu.aspect);
            texture.height = (int)(texture.height * SnapMainMenu.aspect);
            //Переместить
            texture.transform.localPosition = new Vector3(texture.transform.localPosition.x * SnapMainMenu.aspect, texture.transform.localPosition.y * SnapMainMenu.aspect, 0);
            //Выключить
            enabled = false;
		}
	}
}
