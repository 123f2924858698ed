/*
 * Runs the non-player characters of the current level. Start spawns one prefab for each entry in
 * levelsVilians[LevelsController.currentLevel]. Update then walks each one between rooms through
 * paired doors, catches the player when they share a room, and plays out the catch. Per-character
 * state lives in the BaseVilian.Vilian flags and in the parallel startWaiting list, while points,
 * speed, zTimer and isFight are shared by all characters. A catch builds a path with CreatePath
 * and walks it. A room change runs ChangeRoomCoroutine, which reports back through
 * RoomChangingState, and the public Escape, ShootTime and Release end or freeze a catch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViliansController : OneController
{
    /// <summary>
    /// One level's roster; levelsVilians holds one of these per level, indexed by
    /// LevelsController.currentLevel.
    /// </summary>
    [Serializable]
    public class BaseVilian
    {
        [Serializable]
        public class Vilian
        {
            /// <summary>
            /// Selects the Resources prefab named vilian{id}, so id 3 loads vilian3.
            /// </summary>
            public int id;
            /// <summary>
            /// Patrol order of room numbers; rooms[0] is the spawn room and GetNextRoom walks the
            /// list back and forth.
            /// </summary>
            public List<int> rooms;
            /// <summary>
            /// Seconds spent idle after settling in a room, and after Escape or Release.
            /// </summary>
            public float waitTime;
            /// <summary>
            /// When true, the next arrival at a door target stops there, clears this flag and fires
            /// the custom action instead of passing through.
            /// </summary>
            public bool isCustom;

            private GameObject _vilian;
            private Animator _animator;

            /// <summary>
            /// Set by ShootTime; while true the character cannot catch and spawns an effect each
            /// second, and Update clears it once its wait ends.
            /// </summary>
            private bool isTime;

            private bool forward;
            /// <summary>
            /// True from choosing a door until the character settles idle in the next room.
            /// </summary>
            private bool isMovement;
            private bool isCought;
            /// <summary>
            /// 0 while walking to a door or idle, 1 during the door transit (no catching), 2 once
            /// out of the door and heading for the room point.
            /// </summary>
            private int roomChangingState;
            private DoorObject target;
            /// <summary>
            /// Transform position to walk to; path points are converted to it by subtracting
            /// legPosition.
            /// </summary>
            private Vector3 targetPosition;

            public Animator animator
            {
                get { return _animator; }
                set { _animator = value; }
            }

            public GameObject vilian
            {
                get { return _vilian; }
                set { _vilian = value; }
            }

            public Vector3 TargetPosition
            {
                get { return targetPosition; }
                set { targetPosition = value; }
            }

            public DoorObject Target
            {
                get { return target; }
                set { target = value; }
            }

            public int RoomChangingState
            {
                get { return roomChangingState; }
                set { roomChangingState = value; }
            }

            public bool IsCought
            {
                get { return isCought; }
                set { isCought = value; }
            }

            public bool IsTime
            {
                get { return isTime; }
                set { isTime = value; }
            }

            public bool IsMovement
            {
                get { return isMovement; }
                set { isMovement = value; }
            }

            public bool Forward
            {
                get { return forward; }
                set { forward = value; }
            }
        }

        /// <summary>
        /// Index i here matches startWaiting[i].
        /// </summary>
        public List<Vilian> vilians;
    }

    private const string IDLE = "idle";
    private const string WALK_D = "walk_down";
    private const string WALK_L = "walk_left";
    /// <summary>
    /// The diagonal names map to the same clips as straight left and right, so SetDirection plays
    /// only four distinct walk clips.
    /// </summary>
    private const string WALK_LD = "walk_left";
    private const string WALK_LU = "walk_left";
    private const string WALK_R = "walk_right";
    private const string WALK_RD = "walk_right";
    private const string WALK_RU = "walk_right";
    private const string WALK_U = "walk_up";
    private const string FIGHT_L = "fight_left";
    private const string FIGHT_R = "fight_right";

    public List<BaseVilian> levelsVilians;

    /// <summary>
    /// Set by Fight and never cleared in this class, so the fight outcome starts only once.
    /// </summary>
    private bool isFight;

    /// <summary>
    /// Next time a frozen character spawns an effect; a single timer shared by all frozen
    /// characters.
    /// </summary>
    public float zTimer;
    /// <summary>
    /// Per-character timeSinceLevelLoad before which the character stays put.
    /// </summary>
    public List<float> startWaiting = new List<float>();

    /// <summary>
    /// Offset from transform position to feet: a path point (3,10) becomes target position (3,16),
    /// whose feet sit at (3,10).
    /// </summary>
    public Vector3 legPosition = new Vector3(0f, -6, 0f);

    /// <summary>
    /// Current catch path, shared by all characters; CreatePath clears and refills it.
    /// </summary>
    private List<Vector2> points = new List<Vector2>();
    /// <summary>
    /// World units per second for MoveTowards; doubled during a door transit.
    /// </summary>
    private int speed = 4;

    void Start()
    {
        // An empty roster skips spawning and leaves startWaiting empty, and Update then loops zero
        // times.
        if (levelsVilians[LevelsController.currentLevel].vilians.Count == 0)
            return;

        #region Generate Vilians

        for (var i = 0; i < levelsVilians[LevelsController.currentLevel].vilians.Count; i++)
        {
            var currentVilian = levelsVilians[LevelsController.currentLevel].vilians[i];

            currentVilian.vilian =
                Instantiate(Resources.Load(string.Format("vilian{0}", currentVilian.id))) as GameObject;
            // Parents the instance under the scene object named vilians and places it at the point
            // of its first room.
            currentVilian.vilian.transform.parent = GameObject.Find("vilians").transform;
            currentVilian.animator = currentVilian.vilian.GetComponent<Animator>();
            currentVilian.vilian.transform.position = cameraController.GetRoomPoint(currentVilian.rooms[0]);

            currentVilian.vilian.SetActive(true);
            currentVilian.Forward = true;
            // Added in list order so startWaiting[i] matches vilians[i]; the first move comes
            // after waitTime.
            startWaiting.Add(Time.timeSinceLevelLoad + currentVilian.waitTime);
        }

        #endregion
    }

    void Update()
    {
        #region Vilians

        for (var i = 0; i < levelsVilians[LevelsController.currentLevel].vilians.Count; i++)
        {
            var currentVilian = levelsVilians[LevelsController.currentLevel].vilians[i];

            // Skips characters that were never spawned or are disabled.
            if (currentVilian.vilian == null)
                continue;

            if (!currentVilian.vilian.activeSelf)
                continue;

            var room = cameraController.CharacterRoom(currentVilian.vilian.transform.position);
            var mainRoom = cameraController.CharacterRoom();

            // Catches only in mainRoom, when the player is neither venting nor hidden, and the
            // character is not already catching, mid-door (state 1) or frozen.
            if (room == mainRoom
                && !characterController.isVenting
                && characterController.character.renderer.enabled
                && !currentVilian.IsCought
                && currentVilian.RoomChangingState != 1
                && !currentVilian.IsTime)
            {
                // Logs an analytics event labelled with the level and the character index.
                GoogleAnalytics.LogEvent(string.Format("Level {0}-{1}", LevelsController.currentLevels, LevelsController.currentLevel + 1), "Cought", i.ToString());
                characterController.isCought = true;
                currentVilian.IsCought = true;
                currentVilian.animator.Play(IDLE);
                // Aims 2 units short on the character's side: a player at x 5 and a character at x
                // 0 give a goal at x 3.
                Vector3 offset = Vector3.zero;
                if (characterController.Position.x > currentVilian.vilian.transform.position.x)
                {
                    offset.x = -2f;
                }
                else
                {
                    offset.x = 2f;
                }
                CreatePath(characterController.Position + offset, currentVilian);
                currentVilian.TargetPosition = points[0] - (Vector2)legPosition;
            }

            // Spawns a copy of child 0 as an effect each second, keeping its local placement.
            // zTimer is shared, so several frozen characters still produce only one spawn per
            // second overall.
            if (currentVilian.IsTime)
            {
                if (zTimer < Time.timeSinceLevelLoad)
                {
                    zTimer = Time.timeSinceLevelLoad + 1f;
                    var fx =
                        Instantiate(currentVilian.vilian.transform.GetChild(0).gameObject, Vector3.zero,
                            Quaternion.identity) as GameObject;
                    fx.transform.parent = currentVilian.vilian.transform;
                    fx.transform.localPosition = currentVilian.vilian.transform.GetChild(0).localPosition;
                    fx.transform.localScale = Vector3.one;
                    fx.SetActive(true);
                }
            }


            // Until characterController.isGameOver is true nothing moves, and return leaves
            // Update, so characters later in the list get no update this frame.
            if (currentVilian.IsCought)
            {
                if (!characterController.isGameOver)
                    return;

                // MoveTowards returns the target once it is within one step, so the equality test
                // is eventually met; assigning the Vector2 result sets z to 0.
                if (currentVilian.vilian.transform.position != currentVilian.TargetPosition)
                {
                    SetDirection(currentVilian);
                    currentVilian.vilian.transform.position = Vector2.MoveTowards(currentVilian.vilian.transform.position,
                        currentVilian.TargetPosition, Time.deltaTime * speed);
                }
                else
                {
                    // Drops the reached point and aims at the next one.
                    if (points.Count > 1)
                    {
                        points.RemoveAt(0);
                        currentVilian.TargetPosition = points[0] - (Vector2)legPosition;
                    }
                    else
                    {
                        // At the last point the outcome depends on side and prefab: vilian2 stays
                        // idle and the player fights, vilian4 plays its fight clip and the player
                        // fights, and any other prefab plays its fight clip with the player's
                        // caught animation and a sound.
                        if (!isFight)
                        {
                            // Player to the right gets the right-facing clips and
                            // PlayCought(false); the left side passes true.
                            if (characterController.Position.x > currentVilian.vilian.transform.position.x)
                            {
                                if (currentVilian.vilian.name.Contains("vilian2"))
                                {
                                    currentVilian.animator.Play(IDLE);
                                    characterController.PlayFight();
                                }
                                else if (currentVilian.vilian.name.Contains("vilian4"))
                                {
                                    currentVilian.animator.Play(FIGHT_R);
                                    characterController.PlayFight();
                                }
                                else
                                {
                                    currentVilian.animator.Play(FIGHT_R);
                                    characterController.PlayCought(false);
                                    SoundController.PlaySound(10);
                                }
                            }
                            else
                            {
                                if (currentVilian.vilian.name.Contains("vilian2"))
                                {
                                    currentVilian.animator.Play(IDLE);
                                    characterController.PlayFight();
                                }
                                else if (currentVilian.vilian.name.Contains("vilian4"))
                                {
                                    currentVilian.animator.Play(FIGHT_L);
                                    characterController.PlayFight();
                                }
                                else
                                {
                                    currentVilian.animator.Play(FIGHT_L);
                                    characterController.PlayCought(true);
                                    SoundController.PlaySound(10);
                                }
                            }
                            StartCoroutine(Fight());
                        }
                    }
                }
                // A handled catch ends Update for this frame.
                return;
            }
            
#region Go to another room

            // Stays idle until the wait runs out.
            if (Time.timeSinceLevelLoad <= startWaiting[i])
                continue;
            
            // An ended wait also thaws a character frozen by ShootTime.
            currentVilian.IsTime = false;
            currentVilian.animator.speed = 1f;
            if (!currentVilian.IsMovement)
            {
                var nextRoom = GetNextRoom(currentVilian);

                // Picks a door whose room is the next room and whose connection is in the current
                // room, with the last match winning. With no match IsMovement stays false and the
                // search repeats next frame.
                for (var j = 0; j < setController.doorObjects.Count; j++)
                {
                    if (setController.doorObjects[j].room == nextRoom)
                    {
                        if (setController.doorObjects[j].connection.room == room)
                        {
                            currentVilian.Target = setController.doorObjects[j];
                            currentVilian.TargetPosition = currentVilian.Target.pathPoint - legPosition + new Vector3(10.66f, 0f, 0f);
                            currentVilian.IsMovement = true;
                        }
                    }
                }
            }
            else if (currentVilian.vilian.transform.position != currentVilian.TargetPosition)
            {
                SetDirection(currentVilian);
                currentVilian.vilian.transform.position = Vector2.MoveTowards(currentVilian.vilian.transform.position, currentVilian.TargetPosition, Time.deltaTime * speed);
            }
            else
            {
                // A custom arrival settles here without using the door and notifies
                // customScriptController.
                if (currentVilian.isCustom)
                {
                    currentVilian.RoomChangingState = 0;
                    currentVilian.isCustom = false;
                    currentVilian.IsMovement = false;
                    startWaiting[i] = Time.timeSinceLevelLoad + currentVilian.waitTime;
                    currentVilian.animator.Play(IDLE);
                    customScriptController.CheckCustomAction(666);
                    continue;
                }

                if (currentVilian.RoomChangingState == 0)
                {
                    StartCoroutine(ChangeRoomCoroutine(currentVilian));
                    currentVilian.RoomChangingState = 1;
                    currentVilian.Target = currentVilian.Target.connection;
                    currentVilian.TargetPosition = currentVilian.Target.pathPoint - legPosition + new Vector3(10.66f, 0f, 0f);
                }
                else if (currentVilian.RoomChangingState == 2)
                {
                    currentVilian.RoomChangingState = 0;
                    currentVilian.IsMovement = false;
                    startWaiting[i] = Time.timeSinceLevelLoad + currentVilian.waitTime;
                    currentVilian.animator.Play(IDLE);
                }
            }

            #endregion
        }

        #endregion
    }

    public void CreatePath(Vector2 hit, BaseVilian.Vilian vilian)
    {
        // Uses the point list of the current room's collider from cameraController.
        var collider = cameraController.GetRoomCollider();

        // The path spans x between the character and the goal, and no higher than the higher of
        // the character's feet and the goal.
        var minPoint = Mathf.Min(vilian.vilian.transform.position.x, hit.x);
        var maxPoint = Mathf.Max(vilian.vilian.transform.position.x, hit.x);
        var maxHeight = Mathf.Max(vilian.vilian.transform.position.y + legPosition.y, hit.y);

        var minHeight = float.MaxValue;

        points.Clear();

        // Shifts each collider point up 8; the x shift is 0.
        var offset = new Vector2(0f, 8f);

        // Example: feet at (0,-2) and goal (10,4) keep points with x in 0..10 whose shifted y is
        // at most 4, so (5,-5) becomes (5,3) and is kept, while (5,0) becomes (5,8) and is
        // dropped.
        for (var i = 0; i < collider.points.Length; i++)
        {
            if (collider.points[i].x + offset.x >= minPoint)
            {
                if (collider.points[i].x + offset.x <= maxPoint)
                {
                    if (collider.points[i].y + offset.y <= maxHeight)
                    {
                        if (minHeight > collider.points[i].y + offset.y)
                        {
                            minHeight = collider.points[i].y + offset.y;
                        }
                        points.Add(collider.points[i] + offset);
                    }
                }
            }
        }

        // Flattens every kept point to the lowest kept y, so the path runs along one horizontal
        // line.
        for (var i = 0; i < points.Count; i++)
        {
            if (points[i].y > minHeight)
            {
                points[i] = new Vector2(points[i].x, minHeight);
            }
        }

        if (points.Count > 1)
        {
            // Nearest to the feet first; List.Sort is not stable, so points at equal distance may
            // come in either order.
            points.Sort((x, y) =>
            {
                if (Vector2.Distance(vilian.vilian.transform.position + legPosition, x) ==
                    Vector2.Distance(vilian.vilian.transform.position + legPosition, y))
                {
                    return 0;
                }
                if (Vector2.Distance(vilian.vilian.transform.position + legPosition, x) >
                    Vector2.Distance(vilian.vilian.transform.position + legPosition, y))
                {
                    return 1;
                }
                return -1;
            });
        }

        // The goal goes last and unflattened, so the list is never empty and points[0] is valid
        // for the caller.
        points.Add(hit);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so the five seconds pass before timeScale is set to 0.
    /// Then the game pauses, plays a sound, swaps the current UI panel for Busted and restarts its
    /// scale tween.
    /// </summary>
    IEnumerator Fight()
    {
        isFight = true;

        yield return new WaitForSeconds(5f);

        Time.timeScale = 0f;
        SoundController.PlaySound(3);

        UIController.current.gameObject.SetActive(false);
        UIController.current = UIController.GetPanel(PanelType.Type.Busted);
        UIController.current.gameObject.SetActive(true);

        TweenScale scale = UIController.current.gameObject.GetComponentInChildren<TweenScale>();
        scale.ResetToBeginning();
        scale.enabled = true;
    }

    IEnumerator ChangeRoomCoroutine(BaseVilian.Vilian vilian)
    {
        // speed is shared, so while any transit runs every character moves at double speed.
        speed *= 2;
        // Hides the character and its child 1 and shows the entry door for doorTime.
        vilian.vilian.renderer.enabled = false;
        vilian.vilian.transform.GetChild(1).renderer.enabled = false;
        vilian.Target.renderer.enabled = true;

        yield return new WaitForSeconds(vilian.Target.doorTime);

        // Target is now the connection door set by Update, so this shows it and hides the entry
        // door for half of doorTime.
        vilian.Target.renderer.enabled = true;
        vilian.Target.connection.renderer.enabled = false;

        yield return new WaitForSeconds(vilian.Target.doorTime / 2f);

        vilian.Target.renderer.enabled = false;

        vilian.vilian.renderer.enabled = true;
        vilian.vilian.transform.GetChild(1).renderer.enabled = true;
        speed /= 2;
        // State 2 and a new target release Update to walk the character to the point of the room
        // it entered.
        vilian.RoomChangingState = 2;
        vilian.TargetPosition = cameraController.GetRoomPoint(vilian.Target.connection.room);

        if (LevelsController.currentLevels == 2)
        {
            if (vilian.Target.connection.room == 5)
            {
                vilian.TargetPosition += new Vector3(4f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// Returns every catching character to idle patrol with a fresh wait; isFight and the player's
    /// state are left unchanged.
    /// </summary>
    public void Escape()
    {
        for (var i = 0; i < levelsVilians[LevelsController.currentLevel].vilians.Count; i++)
        {
            var currentVilian = levelsVilians[LevelsController.currentLevel].vilians[i];

            if (currentVilian.IsCought)
            {
                currentVilian.IsCought = false;
                currentVilian.IsMovement = false;
                currentVilian.RoomChangingState = 0;
                currentVilian.animator.Play(IDLE);
                startWaiting[i] = Time.timeSinceLevelLoad + currentVilian.waitTime;
            }
        }
    }

    /// <summary>
    /// Freezes every catching character for 5 seconds, or 10 with kill. Animator speed 0 holds its
    /// pose, its GUIController gets the same end time, and IsTime blocks catching until Update
    /// clears it.
    /// </summary>
    public void ShootTime(bool kill = false)
    {
        for (var i = 0; i < levelsVilians[LevelsController.currentLevel].vilians.Count; i++)
        {
            var currentVilian = levelsVilians[LevelsController.currentLevel].vilians[i];

            if (currentVilian.IsCought)
            {
                currentVilian.IsCought = false;
                currentVilian.IsTime = true;
                zTimer = Time.timeSinceLevelLoad + 1f;
                startWaiting[i] = Time.timeSinceLevelLoad + (kill ? 10 : 5);
                currentVilian.vilian.GetComponent<GUIController>().sleepTime =
                    Time.timeSinceLevelLoad + (kill ? 10 : 5);
                currentVilian.animator.speed = 0f;
            }
        }
    }

    /// <summary>
    /// Frees one occupant for a scripted reaction, as Escape frees a catching one and as Update
    /// does when a wait ends, so that the lines after the call can steer it.
    /// </summary>
    public void Release(int id = 0)
    {
        // id indexes both vilians and startWaiting; a value outside the list throws
        // ArgumentOutOfRangeException.
        var currentVilian = levelsVilians[LevelsController.currentLevel].vilians[id];

        currentVilian.IsCought = false;
        currentVilian.IsTime = false;
        currentVilian.IsMovement = false;
        currentVilian.RoomChangingState = 0;
        currentVilian.animator.speed = 1f;
        currentVilian.animator.Play(IDLE);
        startWaiting[id] = Time.timeSinceLevelLoad + currentVilian.waitTime;
    }

    void SetDirection(BaseVilian.Vilian vilian)
    {
        var dx = vilian.TargetPosition.x - vilian.vilian.transform.position.x;
        var dy = vilian.TargetPosition.y - vilian.vilian.transform.position.y;

        // Maps the heading to 0..360 with 0 meaning left: moving right gives 180 (WALK_R), up
        // gives 90 (WALK_U), down gives 270 (WALK_D).
        var rotation = 180 - Mathf.Atan2(dy, dx)*Mathf.Rad2Deg;

        string action;

        // Angles exactly on a bound, such as 10 or 80, fail every test and fall through to
        // WALK_LD.
        if (rotation > 350f || rotation < 10)
        {
            action = WALK_L;
        }
        else if (rotation > 10 && rotation < 80)
        {
            action = WALK_LU;
        }
        else if (rotation > 80 && rotation < 100)
        {
            action = WALK_U;
        }
        else if (rotation > 100 && rotation < 170)
        {
            action = WALK_RU;
        }
        else if (rotation > 170 && rotation < 190)
        {
            action = WALK_R;
        }
        else if (rotation > 190 && rotation < 260)
        {
            action = WALK_RD;
        }
        else if (rotation > 260 && rotation < 280)
        {
            action = WALK_D;
        }
        else
        {
            action = WALK_LD;
        }

        vilian.animator.Play(action);
    }

    int GetNextRoom(BaseVilian.Vilian vilian)
    {
        var currentRoom = cameraController.CharacterRoom(vilian.vilian.transform.position);
        // A room missing from the list gives -1, which both branches turn into index 0.
        var i = vilian.rooms.IndexOf(currentRoom);

        // Ping-pong: with rooms [3,7,9] at 9 going forward, the direction flips and the next room
        // is 7.
        if (vilian.Forward)
        {
            if (vilian.rooms.Count <= i + 1)
            {
                vilian.Forward = false;
                i -= 1;
            }
            else
            {
                i += 1;
            }
        }
        else if (!vilian.Forward)
        {
            if (i - 1 < 0)
            {
                vilian.Forward = true;
                i += 1;
            }
            else
            {
                i -= 1;
            }
        }

        // The clamp covers a single-room list: rooms [4] at index 0 going forward give -1, clamped
        // to 0, so the character stays in room 4.
        return vilian.rooms[Mathf.Clamp(i, 0, vilian.rooms.Count - 1)];
    }
}
