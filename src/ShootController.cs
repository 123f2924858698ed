/*
 * Runs the caught-by-guard sequence in a level, using the character, villain and camera
 * controllers from OneController. Once the character is caught and the game is not over, Update
 * shows the shoot panel with an 11-second countdown; if it runs out, the game is over. ShootTP,
 * ShootTime and ShootLetal are the three responses. Each hides the panel, clears isCought and then
 * acts on the villains marked IsCought.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Провекра на выстрел
/// </summary>
public class ShootController : OneController
{
	/// <summary>
	/// Игровой обьект выстрела
	/// </summary>
	public GameObject shoot;
	/// <summary>
	/// Shown at the caught villain's feet for about two seconds after ShootTP.
	/// </summary>
	public GameObject shield;

	/// <summary>
	/// Время для стрельбы
	/// </summary>
	private float time;

	void Start()
	{
		shoot.SetActive(false);
		shield.SetActive(false);
	}

	void Update()
	{
		if(characterController.isCought
		   && !characterController.isGameOver)
		{
			// The deadline is set only when the panel first appears, so later frames count down
			// instead of restarting.
			if(!shoot.activeSelf)
			{
				shoot.SetActive(true);
				time = Time.timeSinceLevelLoad + 11;
			}
			
			if(time < Time.timeSinceLevelLoad)
			{
				characterController.isGameOver = true;
				shoot.SetActive(false);
			}
			
			// Truncates the remaining time. Example: 10.6 seconds shows "10".
			shoot.transform.Find("Timer").GetComponent<UILabel>().text = ((int)(time - Time.timeSinceLevelLoad)).ToString();
		}
	}

	public void ShootTP()
	{
		shoot.SetActive(false);
		characterController.isCought = false;

		characterController.PlayTP();

		//Поставить вилана в определенную точку
		for (int i = 0; i < viliansController.levelsVilians[LevelsController.currentLevel].vilians.Count; i++)
		{
			ViliansController.BaseVilian.Vilian currentVilian = viliansController.levelsVilians[LevelsController.currentLevel].vilians[i];
			if(currentVilian.IsCought)
			{ 
				shield.SetActive(true);
				shield.transform.position = currentVilian.vilian.transform.position + viliansController.legPosition / 2;

				// Finds the caught villain's room in its route. Example: with 4 rooms, half is 2,
				// so positions 0 and 1 move it to the last room, and positions 2 and 3 move it to
				// the first room.
				int room = this.cameraController.CharacterRoom(currentVilian.vilian.transform.position);

				for(int j = 0; j < currentVilian.rooms.Count; j++)
				{
					if(currentVilian.rooms[j] == room)
					{
						int half = currentVilian.rooms.Count / 2;
						if(half < j + 1)
						{
							currentVilian.vilian.transform.position = cameraController.GetRoomPoint(currentVilian.rooms[0]);
						}
						else
						{
							currentVilian.vilian.transform.position = cameraController.GetRoomPoint(currentVilian.rooms[currentVilian.rooms.Count - 1]);
						}
					}
				}
			}
		}
		
		// Escape is called after the villains have been moved.
		viliansController.Escape();



		StartCoroutine(Fight());
	}

	IEnumerator Fight()
	{
		// WaitForSeconds uses scaled time, so a timeScale of 0 delays hiding the shield.
		yield return new WaitForSeconds(2);
		shield.SetActive(false);

	}

	/// <summary>
	/// Попался. Выстрел
	/// </summary>
	public void ShootTime()
	{
		shoot.SetActive(false);
		characterController.isCought = false;

		//Убить вилана
		for (int i = 0; i < viliansController.levelsVilians[LevelsController.currentLevel].vilians.Count; i++)
		{
			ViliansController.BaseVilian.Vilian currentVilian = viliansController.levelsVilians[LevelsController.currentLevel].vilians[i];

			if(currentVilian.IsCought)
			{
				SoundController.PlaySound(9);
				// Faces right when the villain's x is greater than the character's.
				if(currentVilian.vilian.transform.localPosition.x > characterController.Position.x)
				{
					characterController.PlayShoot(true);
				}
				else
				{
					characterController.PlayShoot(false);
				}
			}
		}

		// ShootLetal is the same except that it passes true here.
		viliansController.ShootTime(false);
	}

	/// <summary>
	/// Выстрел в голову
	/// </summary>
	public void ShootLetal()
	{
		shoot.SetActive(false);
		characterController.isCought = false;
		
		//Убить вилана
		for (int i = 0; i < viliansController.levelsVilians[LevelsController.currentLevel].vilians.Count; i++)
		{
			ViliansController.BaseVilian.Vilian currentVilian = viliansController.levelsVilians[LevelsController.currentLevel].vilians[i];
			
			if(currentVilian.IsCought)
			{
				SoundController.PlaySound(9);
				if(currentVilian.vilian.transform.localPosition.x > characterController.Position.x)
				{
					characterController.PlayShoot(true);
				}
				else
				{
					characterController.PlayShoot(false);
				}
			}
		}

		viliansController.ShootTime(true);
	}
}
