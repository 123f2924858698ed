/*
 * Drives the level card on the level menu: a horizontal drag changes
 * LevelsController.currentLevel, tweens the card out and back in, and shows the level's localized
 * description, lock or stars from UIController's unlock table. Update tracks the pointer through
 * iTouchStateFlag, classifies the drag with swipeDirection and hands off to startTween. nextTween
 * alternates on isPlayed: one call swaps content and plays the entry tween, the next starts
 * PingPong, whose releaseRotation coroutine lets input resume. OnEnable rebuilds the display each
 * time the panel opens, runs the unlock animation for a newly opened level and may switch to the
 * rating popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// swipeDirection only ever returns Null, Left or Right; Null means the drag was too short or too
/// steep to count.
/// </summary>
public enum SwipeDirection { Null, Left, Right, Top, Down };

/// <summary>
/// Played on LevelMenu
/// </summary>
public class SwipeAction : MonoBehaviour
{

	/// <summary>
	/// Both tweens come from this GameObject in Awake; twPos slides the card and twRot tilts it,
	/// and each is reconfigured per swipe rather than set up once.
	/// </summary>
	private TweenPosition twPos;
	private TweenRotation twRot;
	public UILabel text;
	/// <summary>
	/// Its from/to swing range is widened by each swipe in startTween and eased back toward zero in
	/// Update.
	/// </summary>
	public TweenRotation twLamp;
	/// <summary>
	/// Shown over the card when the current level isn't open; its active state also decides in
	/// nextTween whether a description is shown.
	/// </summary>
	public GameObject lockLevel;

	private SwipeDirection sSwipeDirection;

	/// <summary>
	/// Level before the swipe, compared afterwards to tell a real move from a clamp at level 0 or
	/// 9.
	/// </summary>
	private int prevLevel;
	/// <summary>
	/// 1 when the swipe changed the level (full slide and tilt), 4 when it hit an end and the card
	/// only nudges a quarter of the way and bounces back.
	/// </summary>
	private float divider;

	/// <summary>
	/// Flips on each nextTween call, so calls alternate between the entry tween and the closing
	/// PingPong.
	/// </summary>
	private bool isPlayed;


	# region SWIPE

	private float fInitialX;
	private float fInitialY;
	private float fFinalX;
	private float fFinalY;
	private float inputX;
	private float inputY;
	private float slope;
	private float fDistance;
	/// <summary>
	/// Touch state: 0 waits for a press, 1 follows a press, 2 blocks input while the card animates;
	/// only releaseRotation and OnEnable set it back to 0 from 2.
	/// </summary>
	private float iTouchStateFlag;

	# endregion

	/// <summary>
	/// Unlock effect, shown only during animationEffect and hidden again on enable and disable.
	/// </summary>
	public GameObject effect;
	private static StarAction stars;

	/// <summary>
	/// Indexed [language, set, level]: six language blocks, three sets of ten descriptions each,
	/// read with currentLevels - 1 and currentLevel.
	/// </summary>
	private string[, ,] desc = {
								# region EN

								{
									{
										"Steal a baseball from the living room",
										"Steal a Faberge egg of collector’s room",
										"Steal a tricorn hat from a collector’s room",
										"Steal the old lamp from the bedroom",
										"Steal a picture from the bedroom",
										"Steal a flower from the balcony",
										"Steal a gold pan from the kitchen",
										"Steal the stamps from secret compartment in the kitchen",
										"Open the parcel in the living room",
										"Steal the gold plates from the balcony"

									}, 
									{
										"Steal a swan from the bathroom",
										"Steal the lamp from the theatre",
										"Steal the nesting doll from the library’s secret compartment",
										"Steal a pearl from the storing room",
										"Steal the scarab from the secret compartment in the hall",
										"Steal the ship’s sextant from the bathroom",
										"Steal a statuette from the library’s secret compartment",
										"Steal the owner’s phone from the bathroom",
										"Steal a diamond necklace from the storing room",
										"Steal the dragon statuette from the hall’s balcony"
									}, 
									{
										"Steal data from the computer",
										"Steal a watch from the manager’s table",
										"Steal super-belt from the guard’s room",
										"Steal the gold bars from the car garage",
										"Copy the portrait of Franklin in the office",
										"Rescue the cat out of the storing room",
										"Steal the documents from behind the toilet mirror",
										"Make the flood in the bathroom, delete data",
										"Steal the Superman statue from the storing room",
										"Steal the real Superman statue"
									}
								},
								# endregion

								# region RU
								{
									{
										"Похитить бейсбольный мяч из гостинной",
										"Украсть яйцо Фаберже из коллекционной",
										"Украсть шляпу треуголку из коллекционной",  
										"Похитить старинную лампу из спальни",
										"Похитить картину из спальни",
										"Украсть цветок на балконе",
										"Украсть золотую сковороду из кухни",
										"Похитить марки из тайника на кухне",
										"Вскрыть посылку в гостинной",
										"Украсть золотые тарелки на балконе"
									}, 
									{
										"Выкрасть лебедя из ванной",
										"Украсть лампу в кинотеатре",
										"Украсть матрешку из тайника библиотеки",
										"Похитить жемчужину из хранилища",
										"Похитить скарабея из тайника в холле",
										"Украсть секстант у корабля в ванной",
										"Украсть стауетку из тайника библиотеки",
										"Украсть телефон хозяина в ванной",
										"Похитить бриллиантовое колье из хранилища",
										"Украсть статуетку дракона на балокне холла"
									}, 
									{
										"Похитить данные с компьютера",
										"Украсть часы из стола управляющего",
										"Украсть суперпояс из кабинета охраны",
										"Выкрасть золотые слитки в машине гаража",
										"Скопировать портрет Франклина в кабинете",
										"Спасти кота из хранилища",
										"Выкрасть документы из-за зеркала туалета",
										"Устроить потоп в туалете, уничтожить данные",
										"Украсть статую супермена из хранилища",
										"Украсть настоящую статую супермена"
									}
								},
								# endregion

								#region DE
								{
									{
										"Einen Baseball aus dem Wohnzimmer stehlen",
										"Ein Faberge-Ei aus der Sammlung stehlen",
										"Einen Dreispitz aus der Sammlung stehlen", 
										"Die alte Lampe aus dem Schlafzimmer entführen",
										"Ein Bild aus dem Schlafzimmer entführen",
										"Eine Blume auf dem Balkon stehlen",
										"Eine Goldpfanne aus der Küche stehlen",
										"Die Marken aus dem Versteck in der Küche entführen",
										"Das Paket im Wohnzimmer öffnen",
										"Die Goldplatten auf dem Balkon stehlen"
								    }, 
									{
										"Einen Schwan aus dem Badezimmer stehlen",
										"Die Lampe im Theater stehlen",
										"Matroschka von dem Geheimversteck der Bibliothek stehlen", "Eine Perle aus dem Laden entführen",
										"Skarabäus von dem Geheimversteck in der Halle stehlen",
										"Den Sextanten am Schiff im Bad stehlen",
										"Eine Statuette von dem Geheimversteck der Bibliothek stehlen",
										"Das Telefon des Besitzers im Bad stehlen",
										"Eine Diamant-Halskette aus dem Laden entführen",
										"Die Drachen-Figur auf dem Balkon der Halle stehlen"
									}, 
									{
										"Daten von Ihrem Computer stehlen",
										"Eine Uhr aus dem Steuerbereich des Leiters stehlen",
										"Den Supergürtel aus dem Kabinett der Wache stehlen",
										"Goldbarren vom Auto in der Garage entführen",
										"Das Porträt von Franklin im Büro kopieren",
										"Die Katze aus der Lagerhalle retten",
										"Dokumente hinter dem Toilettenspiegel stehlen",
										"Ein Hochwasser in der Toilette veranstalten, Daten zerstören",
										"Eine Statue von Supermann aus dem Repositorium stehlen",
										"Eine echte Statue von Supermann stehlen"
									}
								},
								# endregion

								# region FR
								{
									{
										"Enlever le ballon de baseball du Salon",
										"Voler l’oeuf de Fabergé de la collection",
										"Voler le tricorne de la collection", 
										"Enlever la vieille lampe de la chambre à coucher",
										"Enlever le tableau de la chambre à coucher ",
										"Voler une fleur sur le balcon",
										"Voler une poêle d’or de la cuisine",
										"Enlever des timbres de la cachette dans la cuisine",
										"Ouvre le colis dans le salon",
										"Voler les assiettes d’or dans la salle de bains"
									}, 
									{
										"Voler le cygne de la salle de bains",
										"Voler une lampe dans le cinéma",
										"Voler la poupée russe de la cachette de la bibliothèque",
										"Enlever la perle du stock",
										"Enlever le scarabée de la cachette du hall",
										"Voler le pointeur stellaire et solaire du navire dans la salle de bains",
										"Voler la statuette de la cachette dans la bibliothèque",
										"Voler le téléphone du maître dans la salle de bain",
										"Enlever le collier de perles du stock",
										"Voler la statuette du dragon su le balcon du hall"
									}, 
									{
										"Voler les données de l’ordinateur",
										"Voler l’horloge du bureau du gérant",
										"Voler la superceinturedu bureau de la sécurité",
										"Voler les lingots d’or dans la voiture du garage",
										"Copier le portrait de Franklin dans le bureau",
										"Sauver le chat du stock",
										"Voler les documents dans les toilettes derrière le mirroir",
										"Organiser le déluge dans les toilettes, supprimer toutes les données",
										"Voler la statue de Superman dans le stock",
										"Voler la vraie statue de Superman"
									}
								},
								# endregion

								# region IT
								{
									{
										"Rubare la palla da baseball in salotto",
										"Rubare l’uova Fabergé in sala da collezioni",
										"Rubare il cappello bicorno in sala da collezioni", 
										"Rubare la lampada antica in camera da letto",
										"Rubare la tela in camera da letto",
										"Rubare il fioro sul balcone",
										"Rubare la padella di oro in cucina",
										"Rubare i francobolli dal nascondiglio in cucina",
										"Aprire il pacco in salotto",
										"Rubare i piatti di oro sul balcone"
									}, 
									{
										"Rubare il cigno in stanza da bagno",
										"Rubare la lampada in cinema",
										"Rubare la matrioshka dal nascondiglio in biblioteca",
										"Rubare la perla in magazzino",
										"Rubare lo scarabeo dal nascondiglio in sala d’ingresso",
										"Rubare il sestante della nave in sala da bagno",
										"Rubare la figurina dal nascondiglio in biblioteca",
										"Rubare il telefono del padrone in sala da bagno",
										"Rubare la collana di brillanti in magazzino",
										"Rubare la figurina del drago sul balcone in sala d’ingresso"
									}, 
									{
										"Rubare i dati compiuterizzati",
										"Rubare l’orologio sul tavolo dell’amministratore",
										"Rubare la super-cintura in ufficio di guardia",
										"Rubare le barre di oro in macchina in garage",
										"Copiare il ritratto di Franklin in ufficio",
										"Salvare il gatto in magazzino",
										"Rubare i documenti da sotto lo specchio",
										"Organizzare il diluvio in bagno, eliminare i dati",
										"Rubare la figurina di superman in magazzino",
										"Rubare la figurina autentica di superman"
                                             
									}
								},
								# endregion

								# region ES
								{
									{
										"Robar una pelota de béisbol de la sala de estar",
										"Robar un huevo de Faberge de la sala para guardar colecciones",
										"Robar el sombrero de tres picos de la sala para guardar colecciones", 
										"Hurtar la antigua lámpara del dormitorio",
										"Hurtar la pintura del dormitorio",
										"Robar una flor en la terraza",
										"Robar una sartén de oro de la cocina",
										"Hurtar los sellos de franqueo del escondrijo que está en la cocina",
										"Abrir el paquete postal en la sala de estar",
										"Robar los platos de oro en la terraza"
									}, 
									{
										"Robar un cisne del cuarto de baño",
										"Robar la lámpara en el cine",
										"Robar la muñeca matrioshka del escondrijo que está en la biblioteca",
										"Hurtar la perla del almacén de depósito",
										"Robar el escarabajo del escondite en el vestíbulo",
										"Robar el sextante desde el barco que está en el cuarto de baño",
										"Robar una figurilla del escondrijo que está en la biblioteca",
										"Robar en el cuarto de baño el teléfono del dueño",
										"Robar un collar de diamantes del almacén de depósito",
										"Robar la figurilla del dragón desde la terraza del vestíbulo"
									}, 
									{
										"Robar los datos desde el ordenador",
										"Robar el reloj desde la mesa del dirigente",
										"Robar el supercinturón del despacho de la guardia de seguridad",
										"Robar el oro en lingotes desde el coche que está en el garaje",
										"Copiar el retrato de Franklin en el despacho",
										"Rescatar el gato del almacén de depósito",
										"Robar los documentos de detrás del espejo del baño",
										"Montar el diluvio en el baño, destruir los datos",
										"Robar la estatua del Superman del almacén de depósito", 
										"Robar la auténtica estatua del Superman"
									}
								}
								# endregion
							};

	void Awake()
	{
		twPos = GetComponent<TweenPosition>();
		twRot = GetComponent<TweenRotation>();
	}

	public void PingPong()
	{
		// Leaves a running rotation alone, so the wiggle never cuts into an unfinished tilt.
		if (twRot.enabled) return;

		// Tilts between +0.5 and -0.5 back and forth every 0.1 s; releaseRotation stops it after
		// 0.45 s.
		twRot.from = new Vector3(0, 0, 0.5f);
		twRot.to = new Vector3(0, 0, -0.5f);
		twRot.style = UITweener.Style.PingPong;
		twRot.duration = 0.1f;
		twRot.enabled = true;
		twRot.ResetToBeginning();

		iTouchStateFlag = 2;
		StartCoroutine(releaseRotation());
	}

	void OnEnable()
	{
		if (!stars)
		{
			stars = FindObjectOfType<StarAction>();
		}

		effect.SetActive(false);
		// Stops a pending animationEffect or releaseRotation from an earlier activation before the
		// state below is rebuilt; stopping releaseRotation is why the flag and the twRot settings
		// are reset by hand here.
		StopAllCoroutines();

		iTouchStateFlag = 0;
		twRot.style = UITweener.Style.Once;
		twRot.duration = 0.35f;
		iTouchStateFlag = 0;

		// Three outcomes: an open level already seen shows its text and stars at once; an open
		// level past prevLevel gets the unlock animation; a closed level shows the lock and no
		// text.
		if (UIController.levelOpen[LevelsController.currentLevels - 1, LevelsController.currentLevel])
		{
			// prevLevel -1 means no pending unlock. Example: with prevLevel 3, currentLevel 2
			// shows at once, while currentLevel 4 takes the animated branch.
			if (UIController.prevLevel == -1 || UIController.prevLevel >= LevelsController.currentLevel)
			{
				lockLevel.SetActive(false);

				if (text.gameObject.GetComponent<TypewriterEffect>() == null)
					text.gameObject.AddComponent<TypewriterEffect>();

				// UIController.language is the language index into desc, so any stored value from 0
				// to 5 chooses one of the six blocks.
				text.text = desc[UIController.language, LevelsController.currentLevels - 1, LevelsController.currentLevel];
				SoundController.PlaySound(12);

				stars.gameObject.SetActive(true);
				stars.AdjustStars();
			}
			else
			{
				// Here the level is open but ahead of prevLevel, so the lock stays until
				// animationEffect lifts it.
				if (UIController.prevLevel < LevelsController.currentLevel && UIController.prevLevel != -1)
				{
					StartCoroutine(animationEffect());
				}

				lockLevel.SetActive(true);
				text.text = string.Empty;
				stars.gameObject.SetActive(false);
			}

		}
		else
		{
			if (UIController.prevLevel < LevelsController.currentLevel && UIController.prevLevel != -1)
			{
				StartCoroutine(animationEffect());
			}
			lockLevel.SetActive(true);
			text.text = string.Empty;
			stars.gameObject.SetActive(false);
		}

		// The rating popup appears only when isRate is 1 and nextRate has passed; isRate stays 1,
		// so the popup comes back once the nextRate that Rate (a year on) or Late (a day on) set
		// has passed.
		if (UIController.isRate == 1 && System.DateTime.Compare(System.DateTime.Now, UIController.nextRate) >= 0)
		{
			// previous keeps the level panel before the popup replaces it, and Save writes the
			// state out as the popup opens.
			UIController.previous = UIController.current;
			UIController.current.gameObject.SetActive(false);
			UIController.current = UIController.GetPanel(PanelType.Type.PopUpScore);
			UIController.current.gameObject.SetActive(true);
			UIController.Save();
		}
	}

	void OnDisable()
	{
		if (effect)
		{
			effect.SetActive(false);
		}
	}

	/// <summary>
	/// Runs about 2 s in all: a 0.5 s pause, effect and sound, 0.4 s later the lock lifts and text
	/// and stars appear, 1.1 s later the effect hides.
	/// </summary>
	public IEnumerator animationEffect()
	{
		// A level that is still locked has nothing to unlock.
		if (!UIController.levelOpen[LevelsController.currentLevels - 1, LevelsController.currentLevel])
			yield break;
		yield return new WaitForSeconds(0.5f);
		// Recording the level as seen here means the next OnEnable shows it directly instead of
		// animating again.
		UIController.prevLevel = LevelsController.currentLevel;

		effect.SetActive(true);
		SoundController.PlaySound(11);

		yield return new WaitForSeconds(0.4f);
		lockLevel.SetActive(false);

		if (text.gameObject.GetComponent<TypewriterEffect>() == null)
			text.gameObject.AddComponent<TypewriterEffect>();
		text.text = desc[UIController.language, LevelsController.currentLevels - 1, LevelsController.currentLevel];
		SoundController.PlaySound(12);

		stars.gameObject.SetActive(true);
		stars.AdjustStars();

		yield return new WaitForSeconds(1.1f);
		effect.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{

		# region SELECT TOUCH STATE

		// A press is only taken while idle, so presses during an animation are ignored.
		if (iTouchStateFlag == 0 && Input.GetMouseButtonDown(0))
		{

			fInitialX = Input.mousePosition.x;
			fInitialY = Input.mousePosition.y;

			sSwipeDirection = SwipeDirection.Null;
			iTouchStateFlag = 1;
		}

		// The drag is tested every frame while held, so a swipe fires mid-drag as soon as it
		// passes the distance threshold, without waiting for release.
		if (iTouchStateFlag == 1)
		{

			fFinalX = Input.mousePosition.x;
			fFinalY = Input.mousePosition.y;
			sSwipeDirection = swipeDirection();

			if (sSwipeDirection != SwipeDirection.Null)
			{
				// Setting 2 first stops this block from firing again for the same drag.
				iTouchStateFlag = 2;
				prevLevel = LevelsController.currentLevel;

				switch (sSwipeDirection)
				{
					case SwipeDirection.Left:
						// A leftward drag moves to the next level and a rightward one back,
						// clamped to 0..9; at an end the level stays the same.
						LevelsController.currentLevel = Mathf.Min(9, LevelsController.currentLevel + 1);

						break;
					case SwipeDirection.Right:
						LevelsController.currentLevel = Mathf.Max(0, LevelsController.currentLevel - 1);

						break;
				}

				// Example: at level 9 a left swipe leaves currentLevel at 9, so divider is 4 and
				// the card bounces; at level 5 it becomes 6 and divider is 1.
				if (LevelsController.currentLevel == prevLevel)
				{
					divider = 4;
				}
				else
				{
					divider = 1;
				}



				startTween(sSwipeDirection);
			}

		}

		// Releasing before a swipe qualifies returns to idle without moving.
		if (iTouchStateFlag == 1 && Input.GetMouseButtonUp(0))
		{
			iTouchStateFlag = 0;
		}

		# endregion
		

		// Eases the lamp's swing range back toward zero by 0.01 per second on each side, clamped
		// so neither end crosses 0.
		twLamp.to = new Vector3(0, 0, Mathf.Min(twLamp.to.z + 0.01f * Time.deltaTime, 0));
		twLamp.from = new Vector3(0, 0, Mathf.Max(twLamp.from.z - 0.01f * Time.deltaTime, 0));
	}

	/// <summary>
	/// Set Tweens for next element
	/// </summary>
	public void startTween(SwipeDirection direction)
	{
		SoundController.PlaySound(1);

		switch (sSwipeDirection)
		{
			case SwipeDirection.Left:


				// Example: Left with divider 1 sends the card to x -1200, y 480, tilted -30; with
				// divider 4 to x -300, y 336, tilted -7.5.
				if (divider == 1)
				{
					twPos.to = new Vector3(-1200, 480, 0);
				}
				else if (divider == 4)
				{
					twPos.to = new Vector3(-1200/divider, 336, 0);
				}

				twRot.to = new Vector3(0, 0, -30)/divider;
				break;
			case SwipeDirection.Right:
				if (divider == 1)
				{
					twPos.to = new Vector3(1200, 480, 0);
				}
				else if (divider == 4)
				{
					twPos.to = new Vector3(1200/divider, 336, 0);
				}
				twRot.to = new Vector3(0, 0, 30) / divider;
				break;
		}

		// Each swipe widens the lamp swing by 5 on each side, up to -40..40, and Update shrinks it
		// back. Example: 0..0 becomes -5..5 after one swipe.
		twLamp.to = new Vector3(0, 0, Mathf.Max(twLamp.to.z - 5, -40));
		twLamp.from = new Vector3(0, 0, Mathf.Min(twLamp.from.z + 5, 40));

		twRot.enabled = true;
		twPos.enabled = true;

		twRot.ResetToBeginning();
		twPos.ResetToBeginning();
	}

	public void nextTween()
	{
		var newPosition = 0f;
		if (UIController.levelOpen[LevelsController.currentLevels - 1, LevelsController.currentLevel])
		{
			lockLevel.SetActive(false);
		}
		else
		{
			lockLevel.SetActive(true);
		}

		// This branch ends a swipe: the next start position is set to rest and PingPong begins,
		// which later re-enables input.
		if (isPlayed)
		{
			isPlayed = false;
			newPosition = twPos.from.x * -1;
			// After the entry tween twPos.to holds the rest position, so copying it into from
			// makes the next startTween begin at rest.
			twPos.from = twPos.to;
			// Disabled first so PingPong's early return doesn't skip the wiggle.
			twRot.enabled = false;
			PingPong();
		}
		else
		{
			isPlayed = true;
			// Level changed: any TypewriterEffect is replaced before the new description is set,
			// and a locked level gets empty text and hidden stars.
			if (divider == 1)
			{
				TypewriterEffect te = text.gameObject.GetComponent<TypewriterEffect>();
				if (te != null) 
					Destroy(te);


				if (!lockLevel.activeSelf)
				{
					text.gameObject.AddComponent<TypewriterEffect>();
					text.text = desc[UIController.language, LevelsController.currentLevels - 1, LevelsController.currentLevel];
					SoundController.PlaySound(12);
					stars.gameObject.SetActive(true);
					stars.AdjustStars();
				}
				else
				{
					text.text = string.Empty;
					stars.gameObject.SetActive(false);
				}


				// The card enters with the opposite tilt and from the opposite side. Example:
				// after a Left swipe the tilt goes from 30 to 0 and x from 1200 to the rest x.
				twRot.from = twRot.to * -1;
				twRot.to = Vector3.zero;

				twRot.enabled = true;

				twRot.ResetToBeginning();

				newPosition = twPos.to.x * -1;

				// twPos.from still holds the rest position, since startTween only changes to, so
				// it becomes the target here.
				twPos.to = twPos.from;
				twPos.from = new Vector3(newPosition, 480, 0);
				twPos.enabled = true;
				twPos.ResetToBeginning();
			}
			else
			{
				// Level unchanged: the card returns from where it stopped on the same side, tilt
				// -7.5 to 0 and x -300 to rest after a Left nudge, with no new text.
				twRot.from = twRot.to;
				twRot.to = Vector3.zero;

				twRot.enabled = true;

				twRot.ResetToBeginning();

				newPosition = twPos.to.x;

				twPos.to = twPos.from;
				twPos.from = new Vector3(newPosition, 336, 0);
				twPos.enabled = true;
				twPos.ResetToBeginning();
			}
		}
	}

	public IEnumerator releaseRotation()
	{
		// 0.45 s covers several 0.1 s ping-pong swings before the tween stops and the Once, 0.35 s
		// settings used by the swipe tweens come back.
		yield return new WaitForSeconds(0.45f);
		twRot.enabled = false;
		twRot.style = UITweener.Style.Once;
		twRot.duration = 0.35f;
		iTouchStateFlag = 0;
	}

	# region print Swipe Direction
	/// <summary>
	/// Also stores the deltas, slope and distance in fields; a drag counts only when longer than a
	/// fifteenth of the screen width and more horizontal than vertical.
	/// </summary>
	private SwipeDirection swipeDirection()
	{
		inputX = fFinalX - fInitialX;
		inputY = fFinalY - fInitialY;
		// With inputX 0 the slope is infinite or NaN, but every test below also needs inputX
		// nonzero, so such a drag gives Null.
		slope = inputY/inputX;
		fDistance = Mathf.Sqrt(Mathf.Pow(fFinalY - fInitialY, 2) + Mathf.Pow(fFinalX - fInitialX, 2));


		// Integer division: on a 1080-pixel-wide screen the threshold is 72 pixels.
		if (fDistance <= Screen.width/15)
		{
			return SwipeDirection.Null;
		}

		// Right means inputX > 0 and |slope| < 1. Example: from (500,300) to (350,330) gives
		// inputX -150, slope -0.2 and a distance of about 153, so Left on a 1080 screen; an exact
		// 45° drag gives Null.
		if ((inputX > 0 && inputY >= 0 && slope < 1 && slope >= 0) ||
				(inputX > 0 && inputY <= 0 && slope > -1 && slope <= 0))
		{
			return SwipeDirection.Right;
		}
		else if ((inputX < 0 && inputY >= 0 && slope > -1 && slope <= 0) ||
					 (inputX < 0 && inputY <= 0 && slope >= 0 && slope < 1))
		{

			return SwipeDirection.Left;
		}
		else
		{

			return SwipeDirection.Null;
		}
	}
	# endregion
}
