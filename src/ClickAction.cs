/*
 * Handles every button click in the menus and levels. Each button's inspector-chosen action
 * selects which branches of OnClick run. Most branches switch panels the same way: hide
 * UIController.current, fetch a panel by type, then show it. Other branches load scenes by build
 * index, change Time.timeScale, spend hints or energy, and call UIController.Save. OnEnable
 * refreshes hint labels and hides an already-used tweet button. OnDisable stores the ShopHint
 * button's x position in the static tweenX, which Pause, Play and Close use as the target of the
 * pause-panel button tween.
 */
using UnityEngine;

/// <summary>
/// Обработчки действий на кнопки
/// </summary>
public class ClickAction : MonoBehaviour
{
	/// <summary>
	/// Тип действия
	/// </summary>
	public enum ActionType 
	{
		/// <summary>
		/// OnClick tests these values with separate if statements, not a switch, so only the
		/// branches matching the instance's one action run. Hint, ShopHint and TWScreen also drive
		/// OnEnable, and ShopHint drives OnDisable.
		/// </summary>
		Sets,
		Levels,
		Shop,
		Settings,
		Pause,
		Play,
		Return,
		Replay,
		Next,
		Level,
		Close,
		Hint,
		Sound,
		Music,
		Lang,
		ReturnLevels,
		Lock,
		Yes,
		No,
		Ok,
		ShopHint,
		FB,
		TW,
		Rate,
		Late,
		TWScreen
	}

	/// <summary>
	/// Действие обьекта
	/// </summary>
	public ActionType action;

	/// <summary>
	/// Объект русского языка
	/// </summary>
	public GameObject langRu;

	/// <summary>
	/// Объект английского языка
	/// </summary>
	public GameObject langEng;

	/// <summary>
	/// These, with langRu and langEng, are the six flags the Lang branch hides before showing one
	/// again. All six must be assigned on a Lang button, or SetActive throws a
	/// NullReferenceException.
	/// </summary>
	public GameObject langDe;
	public GameObject langFr;
	public GameObject langIt;
	public GameObject langSp;

	/// <summary>
	/// Контроллер в уровне
	/// </summary>
	private HintController hintController;

	/// <summary>
	/// Позиция tween
	/// </summary>
	private static float tweenX = 0f;

	/// <summary>
	/// Кнопка твитера для скриншота
	/// </summary>
	public static GameObject twitterButton;

	/// <summary>
	/// Indexed by UIController.language, so this array must have one entry for each of the six
	/// language values, 0 to 5, in the same order.
	/// </summary>
	string[] buy = new[]{"Buy", "Купить", "Kaufen", "Acheter", "Compra", "Comprar"};

	/// <summary>
	/// Клик по звуку
	/// </summary>
	public void SoundClick()
	{
		// Returns without effect if there is no audio source. Otherwise it flips the source's
		// enabled flag, stores the result in UIController.isSound (0 when on, 1 when off) and
		// saves.
		SoundController.Toogle();
	}

	/// <summary>
	/// Клик по музыке
	/// </summary>
	public void MusicClick()
	{
		MusicController.Toogle();
	}

	/// <summary>
	/// Конец перелистывания панели
	/// </summary>
	public void TweenComplete()
	{
		// Pause sets timeScale to 0 and Play sets it to 1, each before starting the button tween.
		// So a call while paused leaves the pause panel up, and a call after Play swaps to the
		// game menu.
		if(Time.timeScale == 0)
		{
			return;
		}

		// The old panel is hidden before current is reassigned; reversing the order would leave it
		// visible behind the new one.
		UIController.current.gameObject.SetActive(false);
		UIController.current = UIController.GetPanel(PanelType.Type.GameMenu);
		UIController.current.gameObject.SetActive(true);
	}

	/// <summary>
	/// Runs each time the button becomes active, so the hint labels show the count as it is when
	/// the panel reopens.
	/// </summary>
	void OnEnable()
	{
		if (action == ActionType.Hint)
		{
			//Отключить первую подсказку в первом уровне
			if ((LevelsController.currentLevels == 1
			     && LevelsController.currentLevel == 0))
			{
				// currentLevels is 1-based and currentLevel 0-based, so this is the first level of
				// set 1. The label below is still written on the hidden button.
				gameObject.SetActive(false);
			}
			
			// Example: hintCount 3 gives "?\n3". With 0 hints and language 1, the text becomes
			// "?\n" followed by the Russian word for "buy".
			transform.GetChild(0).GetComponent<UILabel>().text = "?\n" + (UIController.hintCount > 0 ? UIController.hintCount.ToString() : buy[UIController.language]);
		}

		if (action == ActionType.ShopHint)
		{
			// Same count-or-buy text as the Hint button, without the "?" line.
			transform.GetChild(0).GetComponent<UILabel>().text = (UIController.hintCount > 0) ? UIController.hintCount.ToString() : buy[UIController.language];
		}

		//Сновка твиттер скриншота
		if(action == ActionType.TWScreen)
		{
			// The static reference lets the click branch hide this button later. With several
			// TWScreen buttons, the last one enabled wins.
			twitterButton = gameObject;
			// levelTweet is indexed [set - 1, level]. If the current level is already marked, the
			// button's parent is hidden so it cannot be clicked again.
			if(UIController.levelTweet[LevelsController.currentLevels - 1, LevelsController.currentLevel])
			{
				transform.parent.gameObject.SetActive(false);
			}
		}
	}

	void OnDisable()
	{
		//Запомнить перемещение
		if(action == ActionType.ShopHint)
		{
			// tweenX is static and shared by all instances. Example: x = -200 makes Pause tween
			// the buttons from -400 to -200, and Play tween them from -200 back to -400.
			tweenX = transform.localPosition.x;
		}
	}

	/// <summary>
	/// Клик. Отслеживание всех действий по кнопкам
	/// </summary>
	void OnClick()
	{
		// Every action plays clip 0 first. Clip 0 does not loop, because PlaySound sets looping
		// only for ids 6, 7 and 10.
		SoundController.PlaySound(0);

			
		if (action == ActionType.Rate)
		{
			// Rating pushes the next prompt a year away, while Late pushes it only a day; both
			// before the previous panel, which checks nextRate, is shown again.
			UIController.nextRate = UIController.nextRate.AddYears(1);
			// Returns to UIController.previous, which must already be set. CostumesAction, for
			// example, sets it before opening the pop-up.
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.previous;
			UIController.current.gameObject.SetActive(true);

			// Saving comes before OpenURL, so the new nextRate is stored before the store page
			// opens.
			UIController.Save();

			Application.OpenURL ("market://details?id=com.ObraNia.Thief");

		}

		if (action == ActionType.Late)
		{
			UIController.nextRate = UIController.nextRate.AddDays(1);
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.previous;
			UIController.current.gameObject.SetActive(true);
			
			UIController.Save();
		}

		//Покупка
		if (action == ActionType.Yes)
		{
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.Shop);
			UIController.current.gameObject.SetActive(true);

			// GameObject.Find only finds active objects, so the shop panel must be activated first
			// for the tab to be found.
			GameObject.Find("Tab2").GetComponent<UIToggle>().value = true;
			
			// Resets the first scroll view found after the tab changes, so the list starts from
			// its initial position.
			FindObjectOfType<UIScrollView>().ResetPosition();
		}

		if (action == ActionType.ShopHint)
		{
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.Shop);
			UIController.current.gameObject.SetActive(true);
			
			// This is the same tab the Hint button opens when no hints are left.
			GameObject.Find("Tab4").GetComponent<UIToggle>().value = true;
			
			FindObjectOfType<UIScrollView>().ResetPosition();
		}

		if (action == ActionType.No)
		{
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.previous;
			UIController.current.gameObject.SetActive(true);
		}

		if (action == ActionType.Ok)
		{
			//отключить обучение
			CustomScriptController customControll = GameObject.Find("_Controllers").GetComponent<CustomScriptController>();
			if(customControll.custom23 != null)
			{
				customControll.custom23.SetActive(false);
			}

			// Time resumes before the game menu is shown, which undoes a timeScale of 0 left by
			// Pause or by the Hint shop jump.
			Time.timeScale = 1f;
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.GameMenu);
			UIController.current.gameObject.SetActive(true);
		}

		//Переход к сетам
		if (action == ActionType.Sets)
		{
			LevelsLoader.LoadLevel(2);
		}

		//Выбрать уровень
		if (action == ActionType.Level)
		{
			// Both the level being open and at least one energy point are required. Otherwise the
			// button plays its SwipeAction ping-pong instead. SwipeAction must be on the same
			// object.
			if(UIController.levelOpen[LevelsController.currentLevels - 1, LevelsController.currentLevel]
			   && UIController.Energy > 0)
			{
				UIController.Energy--;
				MusicController.PlayMusic(LevelsController.currentLevels);
				// Gameplay scenes follow the menus: set 1 loads scene 4, set 3 loads scene 6.
				LevelsLoader.LoadLevel(LevelsController.currentLevels + 3);
			}
			else
			{
				GetComponent<SwipeAction>().PingPong();
			}
		}

		//Открыть настройки
		if (action == ActionType.Settings)
		{
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.Settings);
			UIController.current.gameObject.SetActive(true);

			TweenScale tween = UIController.current.gameObject.GetComponentInChildren<TweenScale>();
			// Restarts the scale tween of the first TweenScale under the settings panel, so it
			// animates from the beginning each time.
			tween.ResetToBeginning();
			tween.enabled = true;
		}
		
		//Выбрать уровень
		if (action == ActionType.Levels)
		{
			// Restores time because this button can be pressed from a paused level.
			Time.timeScale = 1;
			
			// The set comes from a digit in the button's name, checked in the order 1, 2, 3. If no
			// digit matches, currentLevels keeps its value.
			if (name.Contains("1"))
			{
				LevelsController.currentLevels = 1;
			}
			else if (name.Contains("2"))
			{
				LevelsController.currentLevels = 2;
			}
			else if (name.Contains("3"))
			{
				LevelsController.currentLevels = 3;
			}
			
			// In a gameplay scene (index above 3), the selection advances to the next level,
			// capped at index 9. Example: 4 becomes 5, and 9 stays 9. From the menus it starts at
			// 0.
			if (Application.loadedLevel > 3)
			{
				MusicController.PlayMusic(0);
				LevelsController.currentLevel = Mathf.Min(9, LevelsController.currentLevel + 1);
			}
			else
			{
				LevelsController.currentLevel = 0;
			}

			// When UIController.prevLevel is 9 or 19 in a gameplay scene, currentLevels is forced
			// to 2 or 3 and the sets scene (2) loads instead of the levels scene (3).
			if (UIController.prevLevel == 9
			    && Application.loadedLevel > 3)
			{
				LevelsController.currentLevels = 2;
				LevelsLoader.LoadLevel(2);
			}
			else if (UIController.prevLevel == 19
			         && Application.loadedLevel > 3)
			{
				LevelsController.currentLevels = 3;
				LevelsLoader.LoadLevel(2);
			}
			else
			{
				LevelsLoader.LoadLevel(3);
			}
		}
		
				 //Выбрать уровень
		if (action == ActionType.ReturnLevels)
		{
			// Does nothing unless the current level is open. Example: set 2, level 4 reads
			// levelOpen[1, 4].
			if(UIController.levelOpen[LevelsController.currentLevels - 1, LevelsController.currentLevel])
			{
				Time.timeScale = 1;
				
				if (Application.loadedLevel > 3)
				{
					MusicController.PlayMusic(0);
				}
				
				LevelsLoader.LoadLevel(3);
			}
		}

		//Открыть магазин
		if (action == ActionType.Shop)
		{
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.Shop);
			UIController.current.gameObject.SetActive(true);

			FindObjectOfType<UIScrollView>().ResetPosition();
		}

		//Поставить на паузу
		if (action == ActionType.Pause)
		{
			// Ignored while a hint is showing.
			if (CameraController.isHint)
			{
				return;
			}

			Time.timeScale = 0f;
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.Pause);
			UIController.current.gameObject.SetActive(true);
			
			//Анимация кнопок
			TweenPosition tween = UIController.current.transform.GetChild(0).GetComponent<TweenPosition>();
			// If tweenX is still 0, from and to are both 0 and the buttons do not move. Close
			// reads a real x in that case.
			tween.from = new Vector3(tweenX * 2, 0, 0);
			tween.to = new Vector3(tweenX, 0, 0);
			tween.ResetToBeginning();
			tween.enabled = true;

		}

		//Возобновить игру
		if (action == ActionType.Play)
		{
			Time.timeScale = 1f;

			//Анимация кнопок
			TweenPosition tween = UIController.current.transform.GetChild(0).GetComponent<TweenPosition>();
			tween.from = new Vector3(tweenX, 0, 0);
			// The reverse of the Pause tween, moving the buttons back out to twice tweenX.
			tween.to = new Vector3(tweenX * 2, 0, 0);
			tween.ResetToBeginning();
			tween.enabled = true;
		}

		//Перезагрузить уровень
		if (action == ActionType.Replay)
		{
			// Example: set 2, level index 4 logs the category "Set 2", action "Replay" and label
			// "Level 5".
			GoogleAnalytics.LogEvent("Set " + LevelsController.currentLevels,"Replay","Level " + (LevelsController.currentLevel + 1));

			// Clears the hint flag so that Pause and Hint are not blocked in the reloaded level.
			CameraController.isHint = false;
			Time.timeScale = 1f;
			LevelsLoader.LoadLevel(Application.loadedLevel);
		}

		//Следующий уровень
		if (action == ActionType.Next)
		{
			Time.timeScale = 1;
			// Loads the same scene with the next level index. At index 9 the last level reloads.
			LevelsController.currentLevel = Mathf.Min(9, LevelsController.currentLevel + 1);
			LevelsLoader.LoadLevel(Application.loadedLevel);
		}

		//Закрыть панель
		if (action == ActionType.Close)
		{
			// Only Settings and Shop are remapped, by scene index. Example: Shop in scene 3 goes
			// to Levels. Any other panel or scene leaves current unchanged, so it is simply shown
			// again.
			UIController.current.gameObject.SetActive(false);

			if (UIController.current.panelType == PanelType.Type.Settings
			    && Application.loadedLevel == 1)
			{
				UIController.current = UIController.GetPanel(PanelType.Type.MainMenu);
			}
			else if (UIController.current.panelType == PanelType.Type.Settings
			         && Application.loadedLevel > 3)
			{
				UIController.current = UIController.GetPanel(PanelType.Type.Pause);
			}
			else if(UIController.current.panelType == PanelType.Type.Shop
			        && Application.loadedLevel == 2)
			{
				UIController.current = UIController.GetPanel(PanelType.Type.Sets);
			}
			else if(UIController.current.panelType == PanelType.Type.Shop
			        && Application.loadedLevel == 3)
			{
				UIController.current = UIController.GetPanel(PanelType.Type.Levels);
			}
			else if(UIController.current.panelType == PanelType.Type.Shop
			        && Application.loadedLevel > 3)
			{
				UIController.current = UIController.GetPanel(PanelType.Type.Pause);
			}

			UIController.current.gameObject.SetActive(true);
			
			if(UIController.current.panelType == PanelType.Type.Pause)
			{
				// A tweenX of 0 means no position has been recorded yet, so the pause panel's
				// first child x is used instead.
				if (tweenX == 0)
				{
					tweenX = UIController.current.transform.GetChild(0).localPosition.x;
				}

				//Анимация кнопок
				TweenPosition tween = UIController.current.transform.GetChild(0).GetComponent<TweenPosition>();
				tween.from = new Vector3(tweenX * 2, 0, 0);
				tween.to = new Vector3(tweenX, 0, 0);
				tween.ResetToBeginning();
				tween.enabled = true;
			}
		}

		//Перейти назад
		if (action == ActionType.Return)
		{
			// Loads the previous build index, for example from scene 4 to scene 3. Music switches
			// to track 0 whenever the scene index is above 2.
			if (Application.loadedLevel > 2)
			{
				MusicController.PlayMusic(0);
			}
			Time.timeScale = 1;
			LevelsLoader.LoadLevel(Application.loadedLevel - 1);
		}

		//Показать подсказку
		if (action == ActionType.Hint)
		{
			// Ignored while a hint is already showing.
			if (CameraController.isHint)
			{
				return;
			}

			//Включить подсказку если есть подсказки и её нет на уровне
			if (UIController.hintCount > 0
			    && !UIController.levelHint[LevelsController.currentLevels - 1, LevelsController.currentLevel])
			{
				UIController.levelHint[LevelsController.currentLevels - 1, LevelsController.currentLevel] = true;
				UIController.hintCount--;
				transform.GetChild(0).GetComponent<UILabel>().text = "?\n" + (UIController.hintCount > 0 ? UIController.hintCount.ToString() : buy[UIController.language]);
			}

			//Переход в магазин
			if (UIController.hintCount == 0
			    && !UIController.levelHint[LevelsController.currentLevels - 1, LevelsController.currentLevel])
			{
				Time.timeScale = 0;
				UIController.current.gameObject.SetActive(false);
				UIController.current = UIController.GetPanel(PanelType.Type.Shop);
				UIController.current.gameObject.SetActive(true);

				// Tab1 is unchecked before Tab4 is checked.
				GameObject.Find("Tab1").GetComponent<UIToggle>().value = false;
				GameObject.Find("Tab4").GetComponent<UIToggle>().value = true;

				FindObjectOfType<UIScrollView>().ResetPosition();
				return;
			}

			//Подсказка tween
			if (hintController == null)
			{
				// The controller is looked up once and cached in the field.
				hintController = GameObject.Find("_Controllers").GetComponent<HintController>();
			}
			// Runs for a newly paid hint and for a level already marked as hinted.
			hintController.GetHintObject();
			
			// Saving persists both the reduced hintCount and the levelHint mark.
			UIController.Save();
		}

		//музыка
		if (action == ActionType.Music)
		{
			MusicClick();
		}

		//звук
		if (action == ActionType.Sound)
		{
			SoundClick();
		}

		//блокировка сетов
		if (action == ActionType.Lock)
		{
			FindObjectOfType<SetSwipe>().bounceLock();
		}

		if(action == ActionType.FB)
		{
		}

		//скриншот с твитом
		if(action == ActionType.TWScreen)
		{
			// Posts only if the current level is not marked in levelTweet. The static button from
			// OnEnable is hidden first.
			if( !UIController.levelTweet[LevelsController.currentLevels - 1, LevelsController.currentLevel])
			{
				twitterButton.SetActive(false);
				TwitterSNS.Instance().PostScreenShot("Try out to beat my score - https://play.google.com/store/apps/details?id=com.ObraNia.Thief");
			}
			
		}
		
		//твит
		if(action == ActionType.TW)
		{
			TwitterSNS.Instance().PostMessage("Try out this game - https://play.google.com/store/apps/details?id=com.ObraNia.Thief");
		}

		//выбор языка
		if (action == ActionType.Lang)
		{
			// All six flags are hidden, then the switch shows one. If language matches no case,
			// all six stay hidden.
			langEng.SetActive(false);
			langRu.SetActive(false);
			langDe.SetActive(false);
			langSp.SetActive(false);
			langFr.SetActive(false);
			langIt.SetActive(false);

			// Each click cycles to the next language, from 0 through 5 and back to 0. The language
			// value indexes the buy array.
			switch (UIController.language)
			{
				case SMController.ENG:
					UIController.language = SMController.RU;
					langRu.SetActive(true);
					Localization.language  = "Russian";
					break;

				case SMController.RU:
					UIController.language = SMController.DE;
					langDe.SetActive(true);
					Localization.language  = "DE";
					break;

				case SMController.DE:
					UIController.language = SMController.FR;
					langFr.SetActive(true);
					Localization.language  = "FT";
					break;

				case SMController.FR:
					UIController.language = SMController.IT;
					langIt.SetActive(true);
					Localization.language  = "IT";
					break;

				case SMController.IT:
					UIController.language = SMController.SP;
					langSp.SetActive(true);
					Localization.language  = "SP";
					break;

				case SMController.SP:
					UIController.language = SMController.ENG;
					langEng.SetActive(true);
					Localization.language  = "English";
					break;
			}

			// Saving persists the new language value.
			UIController.Save();
		}
	}
}
