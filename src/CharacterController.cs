/*
 * Moves a player character along a list of waypoints and shows its animations by swapping Animator
 * controllers loaded from Resources. A caller starts a walk through one of the MoveToPoint
 * overloads, which store the path, the pending action and either a point to face or an exit point.
 * Update then steps the character toward the first waypoint each frame and drops each waypoint it
 * reaches. When the last waypoint is reached, Update carries out the stored action. Every
 * controller path is built from "Hero", the costume number from UIController and an animation
 * name. Timed animations run in the PlayAnimations coroutine, and both MoveToPoint overloads
 * ignore calls while it runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterController : OneController
{
	private const string FIGHT = "CharacterFight";
	private const string COUGHT = "CharacterCought";
	
	private const string ACTION_D = "CharacterActionDown";
	private const string ACTION_L = "CharacterActionLeft";
	private const string ACTION_LD = "CharacterActionLeftDown";
	private const string ACTION_LU = "CharacterActionLeftUp";
	private const string ACTION_R = "CharacterActionRight";
	private const string ACTION_RD = "CharacterActionRightDown";
	private const string ACTION_RU = "CharacterActionRightUp";
	private const string ACTION_U = "CharacterActionUp";
	private const string FAIL_D = "CharacterFail";
	private const string IDLE_1 = "CharacterIdle2";
	private const string IDLE_2 = "CharacterIdle2";
	private const string TAKE_D = "CharacterTakeDown";
	private const string TAKE_L = "CharacterTakeLeft";
	private const string TAKE_LD = "CharacterTakeLeftDown";
	private const string TAKE_LU = "CharacterTakeLeftUp";
	private const string TAKE_R = "CharacterTakeRight";
	private const string TAKE_RD = "CharacterTakeRightDown";
	private const string TAKE_RU = "CharacterTakeRightUp";
	private const string TAKE_U = "CharacterTakeUp";
	private const string VENTING = "CharacterVenting";
	private const string WALK_D = "CharacterWalkDown";
	private const string WALK_L = "CharacterWalkLeft";
	private const string WALK_LD = "CharacterWalkLeftDown";
	private const string WALK_LU = "CharacterWalkLeftUp";
	private const string WALK_R = "CharacterWalkRight";
	private const string WALK_RD = "CharacterWalkRightDown";
	private const string WALK_RU = "CharacterWalkRightUp";
	private const string WALK_U = "CharacterWalkUp";
	private const string SHOOT = "CharacterShoot";
    private const string TELEPORT = "CharacterTeleport";

	private Animator animator;
	private List<Vector2> movementPoints;
	/// <summary>
	/// Offset from the transform to the character's feet. Position adds it, and each waypoint has
	/// it subtracted, so the feet land on the point. For example, a waypoint at (3, 0) puts the
	/// transform at (3, 5.6).
	/// </summary>
	private Vector3 legPosition = new Vector3(0, -5.6f, 0);
	private bool movement;
	/// <summary>
	/// Name of the animation last set by PlayAnimation. Comparing against it avoids reloading the
	/// same controller, and the Take and Use cases build their clip names from it.
	/// </summary>
	private string currentDirection;
	/// <summary>
	/// Action performed once the last waypoint is reached. PlayAnimation also copies it into
	/// setController.action.
	/// </summary>
	private SetController.ActionType action;
	private Vector2 exit;
	/// <summary>
	/// Point to face after the character has stopped. A zero vector means it faces the waypoint
	/// instead.
	/// </summary>
	private Vector3 actionDirection;
    
	public GameObject character;
	public bool isVenting;
	public bool isCought;
	public bool isGameOver;
	/// <summary>
	/// True while PlayAnimations runs. Both MoveToPoint overloads return early while it is set.
	/// </summary>
	public bool isStartedCoroutine;
	public GameObject set2Hide;
    public GameObject set3Hide;
	public int speed = 3;
    private int currentCostume; 

	public Vector3 Position
	{
		get { return character.transform.position + legPosition; }
	}

	private void Start()
	{
		animator = character.GetComponent<Animator>();
		animator.runtimeAnimatorController = Resources.Load ("Hero" + UIController.currentCostume + "/" + IDLE_1) as RuntimeAnimatorController;
        
        currentCostume = UIController.currentCostume;
	}

	private void Update()
	{
        // A costume change loads the new costume's idle controller. It does not reload whatever
        // animation was playing before.
        if ( currentCostume != UIController.currentCostume )
        {
            currentCostume = UIController.currentCostume;
            animator.runtimeAnimatorController = Resources.Load ("Hero" + UIController.currentCostume + "/" + IDLE_1) as RuntimeAnimatorController;
        }

        // Being caught cancels a walk. Clear empties the list the caller passed in, because
        // movementPoints holds that same reference.
        if (isCought && movement)
        {
            movement = false;
            movementPoints.Clear();
            PlayAnimation(IDLE_2);
        }

		if (movement)
		{
			// Exact equality works here because MoveTowards returns the target itself once the
			// remaining distance fits within one step.
			if ((Vector2)(character.transform.position) != movementPoints[0] - (Vector2)legPosition)
			{
				// The step is speed units per second. At speed 3 and a 0.02 s frame, that is 0.06
				// units.
				character.transform.position = Vector2.MoveTowards(character.transform.position, movementPoints[0] - (Vector2)legPosition, Time.deltaTime * speed);
			}
			else
			{
				if (movementPoints.Count > 1)
				{
					// An intermediate point has been reached, so drop it and aim the animation at
					// the next one.
					movementPoints.RemoveAt(0);

					if (isVenting)
					{
						SetVentingDirection();
					}
					else
					{
						SetDirection();
					}
				}
				else
				{
					// Clearing movement makes this switch run only once per walk.
					movement = false;

					switch (action)
					{
					case SetController.ActionType.Venting:
						isVenting = true;
						PlayAnimation(VENTING);
						Stop();
						
						if (LevelsController.currentLevels == 1)
						{		
							character.transform.position = new Vector2(21.66f, -3.75f);
						}
						else if ( LevelsController.currentLevels == 2 && cameraController.CharacterRoom() == 1 )
						{
							character.transform.position = new Vector2(5.66f, 11f);
						}
						else if ( LevelsController.currentLevels == 2 && cameraController.CharacterRoom() == 3 )
						{
							character.transform.position = new Vector2(38.66f, 11f);
						}
						
						// Scale 2 matches the ±2 scale that SetVentingDirection flips between.
						// Normal walking uses 2.3.
						character.transform.localScale = Vector3.one * 2f;
    					break;
					
					case SetController.ActionType.Lamp:
						PlayAnimation(IDLE_2);
			
						if (cameraController.CharacterRoom() == 2)
						{
							character.transform.position = cameraController.GetRoomPoint(5);
						}
						else if (cameraController.CharacterRoom() == 5)
						{
							character.transform.position = new Vector2(25.66f, -0.4f);
						}
						
						break;
					
					case SetController.ActionType.VentingExit:
						isVenting = false;
						PlayAnimation(IDLE_2);
						// exit is set only by the second MoveToPoint overload.
						character.transform.position = exit - (Vector2)legPosition;
                        character.transform.localScale = Vector3.one * 2.3f;
						break;

					// After a normal walk the character goes idle. Inside a vent the current frame
					// freezes instead.
					case SetController.ActionType.None:
						if (!isVenting)
						{
							PlayAnimation(IDLE_2);
						}
						else
						{
							Stop();
						}
						break;

					case SetController.ActionType.Take:
						// Because movement is already false, SetDirection faces actionDirection
						// when one was given. Replacing "Walk" turns, for example,
						// CharacterWalkLeftUp into CharacterTakeLeftUp.
						SetDirection();
						SoundController.PlaySound(8);
						StartCoroutine(PlayAnimations(currentDirection.Replace("Walk", "Take"), 1.3f));
						break;

					case SetController.ActionType.Use:
						SetDirection();
						SoundController.PlaySound(7);
						StartCoroutine(PlayAnimations(currentDirection.Replace("Walk", "Action"), 1.5f));
						break;

					case SetController.ActionType.Error:
						StartCoroutine(PlayAnimations(FAIL_D, 0.4f));
						break;

					case SetController.ActionType.Door:
						PlayAnimation(IDLE_2);
						// Unlike Take and Use, the door action is handed to setController at once,
						// with no animation delay.
						setController.Action();
						break;

					case SetController.ActionType.Hide:
						PlayAnimation(IDLE_2);
						// The hide objects are switched off again by the next MoveToPoint call on
						// levels other than 1.
						character.renderer.enabled = false;

						if (LevelsController.currentLevels == 2)
						{
							set2Hide.SetActive(true);
						}
						else if ( LevelsController.currentLevels == 3 && cameraController.CharacterRoom() == 2 )
						{
							set3Hide.SetActive(true);
						}

						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Freezes the animator on its current frame. Each MoveToPoint call sets the speed back to 1.
	/// </summary>
	private void Stop()
	{
		animator.speed = 0;
	}

	/// <summary>
	/// The call is ignored while the character is caught or a timed animation runs. The default
	/// direction of zero means no explicit point to face.
	/// </summary>
	public void MoveToPoint(List<Vector2> points, SetController.ActionType _action = SetController.ActionType.None, Vector3 direction = default(Vector3))
	{
		if (isStartedCoroutine || isCought)
		{
			return;
		}
		
		animator.speed = 1;
		
		if (LevelsController.currentLevels != 1)
		{
			set2Hide.SetActive(false);
			set3Hide.SetActive(false);
		}

		SoundController.PlaySound(6);
		action = _action;
		movementPoints = points;
		actionDirection = direction;
		movement = true;
		currentDirection = string.Empty;

		// The single point has already been reached, but movement stays true. The next Update
		// therefore performs the action at once, without starting a walk animation.
		if (points.Count == 1 && (Vector2)(character.transform.position) == movementPoints[0] - (Vector2)legPosition)
		{
			return;
		}

		if (isVenting)
		{
			SetVentingDirection();
		}
		else
		{
			SetDirection();
		}
	}

	public void MoveToPoint(List<Vector2> points, SetController.ActionType _action, Vector2 _exit)
	{
		if (isStartedCoroutine || isCought)
		{
			return;
		}
		
		animator.speed = 1;
		
		if (LevelsController.currentLevels != 1)
		{
			set2Hide.SetActive(false);
			set3Hide.SetActive(false);
		}

		SoundController.PlaySound(6);
		action = _action;
		exit = _exit;
		movementPoints = points;
		movement = true;
		currentDirection = string.Empty;

		if (points.Count == 1 && (Vector2)(character.transform.position) == movementPoints[0] - (Vector2)legPosition)
		{
			return;
		}

		if (isVenting)
		{
			SetVentingDirection();
		}
		else
		{
			SetDirection();
		}
	}

	/// <summary>
	/// Both sides use the same clip and differ only in the sign of the x scale. As a result, the
	/// clip is loaded only when currentDirection was something else.
	/// </summary>
	private void SetVentingDirection()
	{
		string direction;

		if (movementPoints[0].x > Position.x)
		{
			character.transform.localScale = new Vector3(2, 2, 2);	
			direction = VENTING;
		}
		else
		{
			character.transform.localScale = new Vector3(-2, 2, 2);
			direction = VENTING;
		}
		
		if (direction != currentDirection)
		{
			currentDirection = direction;
			PlayAnimation(currentDirection);
		}
	}

	public void PlayCought(bool right)
	{
		// Setting Error makes a running PlayAnimations clear setController.action instead of
		// calling Action.
		action = SetController.ActionType.Error;
		
		if (right)
		{
			PlayAnimation(COUGHT);
		}
		else
		{
			PlayAnimation(COUGHT);
		}
	}
	
	public void PlayFight()
	{
		action = SetController.ActionType.Error;
		PlayAnimation(FIGHT);
	}

    public void PlayTP()
    {
        action = SetController.ActionType.Error;
        StartCoroutine(PlayAnimations(TELEPORT, 1f));
    }

	public void PlayShoot(bool right)
	{
		action = SetController.ActionType.Error;
		
		if (right)
		{
			// The sign of the x scale sets the facing. PlayAnimations resets the scale to 2.3 when
			// it finishes.
			character.transform.localScale = new Vector3(2.3f, 2.3f, 2.3f);
            StartCoroutine(PlayAnimations(SHOOT, 0.8f));
		}
		else
		{
			character.transform.localScale = new Vector3(-2.3f, 2.3f, 2.3f);
			StartCoroutine(PlayAnimations(SHOOT, 0.8f));
		}
	}

	private void SetDirection()
	{
		float directionX;
		float directionY;
        
		// While walking, movement is true, so the waypoint decides the facing. actionDirection is
		// used only from the Take and Use cases.
		if (actionDirection != Vector3.zero && !movement)
		{
			directionX = actionDirection.x - Position.x;
			directionY = actionDirection.y - Position.y;
		}
		else
		{
			directionX = movementPoints[0].x - Position.x;
			directionY = movementPoints[0].y - Position.y;
		}
        
		// Atan2 returns -180 to 180 degrees, so angle runs from 0 to 360, with 0 meaning left, 90
		// up, 180 right and 270 down. For example, a target straight below gives Atan2 of -90, and
		// 180 + 90 = 270 selects WALK_D.
		float angle = 180 - Mathf.Atan2(directionY, directionX) * Mathf.Rad2Deg;
		string direction;
		
		// Straight directions get 20 degree sectors and diagonals get 70 degree sectors.
		if (angle > 350 || angle < 10)
		{
			direction = WALK_L;
		}
		else if (angle > 10 && angle < 80)
		{
			direction = WALK_LU;
		}
		else if (angle > 80 && angle < 100)
		{
			direction = WALK_U;
		}
		else if (angle > 100 && angle < 170)
		{
			direction = WALK_RU;
		}
		else if (angle > 170 && angle < 190)
		{
			direction = WALK_R;
		}
		else if (angle > 190 && angle < 260)
		{
			direction = WALK_RD;
		}
		else if (angle > 260 && angle < 280)
		{
			direction = WALK_D;
		}
		else
		{
			direction = WALK_LD;
		}

		// Skipping an unchanged direction keeps the running clip from restarting at every
		// waypoint.
		if (direction != currentDirection)
		{
			PlayAnimation(direction);
		}
	}

	/// <summary>
	/// Loads the named controller, publishes action to setController and records the name. An idle
	/// clip also stops the current sound.
	/// </summary>
	private void PlayAnimation(string name)
	{
		animator.runtimeAnimatorController = Resources.Load ("Hero" + UIController.currentCostume + "/" + name) as RuntimeAnimatorController;

		if (name == IDLE_2)
		{
			setController.action = SetController.ActionType.None;
            SoundController.StopSound();
		}
		
		setController.action = action;
		currentDirection = name;
	}

	/// <summary>
	/// Plays a clip for a fixed time, then returns to idle. Afterwards it either runs
	/// setController.Action or, for Error, clears setController.action. It then releases
	/// isStartedCoroutine and restores the normal 2.3 scale.
	/// </summary>
	private IEnumerator PlayAnimations(string name, float time)
	{
		isStartedCoroutine = true;
		animator.runtimeAnimatorController = Resources.Load ("Hero" + UIController.currentCostume + "/" + name) as RuntimeAnimatorController;
        
		yield return new WaitForSeconds(time);
        
        SoundController.StopSound();
		animator.runtimeAnimatorController = Resources.Load ("Hero" + UIController.currentCostume + "/" + IDLE_2) as RuntimeAnimatorController;

		if(action != SetController.ActionType.Error)
		{
			setController.Action();
		}
		else
		{
			setController.action = SetController.ActionType.None;
		}

		isStartedCoroutine = false;
        // Frees controllers that the repeated Resources.Load calls have left unreferenced.
        Resources.UnloadUnusedAssets();
        character.transform.localScale = new Vector3(2.3f, 2.3f, 2.3f);
    }
}
