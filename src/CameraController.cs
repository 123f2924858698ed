/*
 * Each frame, moves the main camera toward one of three targets: a hint object, a selected villain
 * or the character. The position is clamped so the view stays over the background sprite set.
 * Horizontal limits are worked out in screen pixels from the sprite's measured width, and vertical
 * limits in world units. Rooms are rectangles numbered from 1, and CharacterRoom maps a point to
 * its room. A hint, begun by setting isHint and the public hint fields, pans to the object, pauses
 * game time and blinks the matching inventory slot until hintShowTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraController : OneController
{
    private Vector3 followPosition = new Vector3(0, 0, -10);

    private Vector3 setSize;

    public static float sizeInPixel;

    private float sizeOfPixel;

    private float borderX;

    private float borderY;

    public SpriteRenderer set;

    public Transform character;

    public PolygonCollider2D[] roomColliders;

    /// <summary>
    /// These rectangles use their own layout: x is the left edge, width the right edge, y the top
    /// edge and height the bottom edge, all in world coordinates.
    /// </summary>
    public Rect[] roomsRects;

    public static bool isHint;

    public GameObject hintObject;

    public int withId;

    public bool hintEnabled = false;

    public float hintShowTime= 0.0f;

    public int id= 0;

    private bool timeScaled = false;

    private float hintBlinkTime;

    private void Start()
    {
        isHint = false;
        setSize = set.bounds.size;
        // This is the lowest camera y: the sprite's bottom edge plus 8 world units. The upper
        // limit is 0 in every clamp.
        borderY = set.transform.localPosition.y - setSize.y + 8.0f;
        float left = Camera.main.WorldToScreenPoint(set.transform.position).x;
        float right = Camera.main.WorldToScreenPoint(set.transform.position + setSize).x;
        sizeInPixel = Mathf.Abs(left) + Mathf.Abs(right);
        // sizeOfPixel is pixels per world unit; for example, a set 20 units wide spanning 2000
        // pixels gives 100.
        sizeOfPixel = sizeInPixel / setSize.x;

        // The clamp is done in pixels. With sizeOfPixel 100 and a 980-pixel screen, the lower
        // bound is 500, so a character at x = 2 (200 px) puts the camera at x = 5.
        followPosition.x = Mathf.Clamp(character.position.x * sizeOfPixel, Screen.width / 1.96f, sizeInPixel - Screen.width / 1.96f) / sizeOfPixel;
        followPosition.y = Mathf.Clamp(character.position.y, borderY, 0.0f);
        Camera.main.transform.position = followPosition;
    }

    private void Update()
    {
        if (isHint == true)
        {
            BoxCollider2D bc2D = hintObject.collider2D as BoxCollider2D;
            // The target is the object position plus twice the box collider's centre offset.
            followPosition.x = Mathf.Clamp((hintObject.transform.position.x + bc2D.center.x * 2) * sizeOfPixel, Screen.width / 1.96f, sizeInPixel - Screen.width / 1.96f) / sizeOfPixel;
            followPosition.y = Mathf.Clamp(hintObject.transform.position.y + bc2D.center.y * 2, borderY, 0.0f);
            if (Camera.main.transform.position != followPosition)
            {
                timeScaled = false;
                // MoveTowards moves at 100 world units per second of scaled time.
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, followPosition, Time.deltaTime * 100);
            }
            else if (timeScaled == false)
            {
                // Game time freezes once the camera arrives, except when currentLevels is 1 and
                // currentLevel is 0. timeScaled stops this from repeating each frame.
                if (LevelsController.currentLevels != 1 || LevelsController.currentLevel != 0)
                {
                    timeScaled = true;
                    Time.timeScale = 0;
                }
            }

            // Real time is used here because Time.timeScale may be 0. Every 0.5 s, the inventory
            // slot holding the item equal to withId blinks, if that item is held.
            if (hintBlinkTime < Time.realtimeSinceStartup)
            {
                if (setController.inventoryIds.IndexOf(withId) != -1) InventoryController.SlotBlink(setController.inventoryIds.IndexOf(withId));
                hintBlinkTime = Time.realtimeSinceStartup + 0.5f;
            }
            // Ending the hint restores the slot's look and normal time. From the next frame, the
            // camera follows the villain or the character again.
            if (hintShowTime < Time.realtimeSinceStartup)
            {
                if (setController.inventoryIds.IndexOf(withId) != -1) InventoryController.SlotWhite(setController.inventoryIds.IndexOf(withId));
                isHint = false;
                Time.timeScale = 1;
            }
        }

        else if (customScriptController.isVillianCamera == true && viliansController.levelsVilians[LevelsController.currentLevel].vilians[customScriptController.intVillian].IsTime == false)
        {
            ViliansController.BaseVilian baseV = viliansController.levelsVilians[LevelsController.currentLevel];

            followPosition.x = Mathf.Clamp(baseV.vilians[customScriptController.intVillian].vilian.transform.position.x * sizeOfPixel, Screen.width / 1.96f, sizeInPixel - Screen.width / 1.96f) / sizeOfPixel;
            followPosition.y = Mathf.Clamp(baseV.vilians[customScriptController.intVillian].vilian.transform.position.y, borderY, 0.0f);
            if (Camera.main.transform.position != followPosition)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, followPosition, Time.deltaTime * 100);
            }
        }
        else
        {
            // This default branch also runs when the selected villain's IsTime is true.
            followPosition.x = Mathf.Clamp(character.position.x * sizeOfPixel, Screen.width / 1.96f, sizeInPixel - Screen.width / 1.96f) / sizeOfPixel;
            followPosition.y = Mathf.Clamp(character.position.y, borderY, 0.0f);
            if (Camera.main.transform.position != followPosition)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, followPosition, Time.deltaTime * 100);
            }
        }
    }

    public void FindVillian(string vName)
    {
        // The name "character" returns the camera to the player. Otherwise the first villain of
        // the current level whose GameObject name matches is selected, and an unknown name leaves
        // the mode unchanged.
        if (vName == "character")
        {
            customScriptController.isVillianCamera = false;
        }
        else
        {
            List<ViliansController.BaseVilian.Vilian> villians = viliansController.levelsVilians[LevelsController.currentLevel].vilians;
            for (int i = 0; i < villians.Count; i++)
            {
                if (villians[i].vilian.name == vName)
                {
                    customScriptController.isVillianCamera = true;
                    customScriptController.intVillian = i;
                    return;
                }
            }
        }
    }


    public PolygonCollider2D GetRoomCollider()
    {
        // Room n uses roomColliders[n - 1], so the character must be inside a room.
        return roomColliders[CharacterRoom() - 1];
    }

    public Vector2 GetRoomPoint(int room)
    {
        // x is the midpoint of the left and right edges. y is the midpoint of top and bottom when
        // the bottom edge is at or below 0; for example, top -2 and bottom -8 give -5.
        return new Vector2((roomsRects[room - 1].width + roomsRects[room - 1].x) / 2, (Mathf.Abs(roomsRects[room - 1].height) - roomsRects[room - 1].y) * -0.5f);
    }

    public int CharacterRoom()
    {
        // Returns the first room that strictly contains the character, numbered from 1, or 0 when
        // the character is outside every room or on an edge.
        for (int i = 0; i < roomsRects.Length; i++)
        {
            if (characterController.Position.x > roomsRects[i].x)
            {
                if (characterController.Position.x < roomsRects[i].width)
                {
                    if (characterController.Position.y < roomsRects[i].y)
                    {
                        if (characterController.Position.y > roomsRects[i].height)
                        {
                            return i + 1;
                        }
                    }
                }
            }
        }
        return 0;
    }

    public int CharacterRoom(Vector3 position)
    {
        // This runs the same test for any point, so an object's room can be compared with the
        // character's.
        for (int i = 0; i < roomsRects.Length; i++)
        {
            if (position.x > roomsRects[i].x)
            {
                if (position.x < roomsRects[i].width)
                {
                    if (position.y < roomsRects[i].y)
                    {
                        if (position.y > roomsRects[i].height)
                        {
                            return i + 1;
                        }
                    }
                }
            }
        }
        return 0;
    }

}
