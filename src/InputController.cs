/*
 * On mouse-button release, when no room change, hint or non-GameMenu panel is active, casts a 2D
 * ray from the cursor and turns the hit into waypoints for characterController.MoveToPoint. Every
 * path method clears and refills one shared points list and passes that same list on. CreatePath
 * builds an in-room walk from the room collider's vertices. Venting paths keep the character's
 * height. ChangeRoom hides the character and blocks input for a while.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputController : OneController {

    private bool isRoomChanging;
    
    private PolygonCollider2D polygonCollider;
    /// <summary>
    /// Cleared and refilled by each path method, then handed as the same instance to MoveToPoint.
    /// </summary>
    private List<Vector2> points = new List<Vector2>();

    /// <summary>
    /// Added to every collider vertex before CreatePath compares it with world positions.
    /// </summary>
    Vector2 backPosition = new Vector2(0, 8);
    
    void Update () {
        if(isRoomChanging || CameraController.isHint || UIController.current.panelType != PanelType.Type.GameMenu) {
            return;
        }
        if (Input.GetMouseButtonUp(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            
            RaycastHit2D hit;
            // Venting casts against layer 12 only, walking against layer 8 only; both rays reach
            // 10 units.
            if (characterController.isVenting) {
                hit = Physics2D.Raycast(ray.origin, ray.direction, 10f, 1 << 12);
            } else {
                hit = Physics2D.Raycast(ray.origin, ray.direction, 10f, 1 << 8);
            }
            // A default hit has point zero, so a zero point counts as nothing hit.
            if(hit.point == Vector2.zero) {
                return;
            }
            
            if(characterController.isVenting) {
                CreateVentingPath(hit.point);
            } else {
                CreatePath(hit.point);
            }
        }
    }

    public void CreateVentingPath(Vector2 hit, SetController.ActionType action = SetController.ActionType.None) {
        // Only x is taken from the target; y stays at the character's height, so the move is
        // horizontal.
        hit.y = characterController.Position.y;
        points.Clear();
        points.Add(hit);
        characterController.MoveToPoint(points, action);
    }

    /// <summary>
    /// Same as the overload above, but also passes the exit point to MoveToPoint.
    /// </summary>
    public void CreateVentingPath(Vector2 hit, SetController.ActionType action, Vector2 exit) {
        hit.y = characterController.Position.y;
        points.Clear();
        points.Add(hit);
        characterController.MoveToPoint(points, action, exit);
    }
    
    public void ChangeRoom(Vector2 hit, float time) {
        isRoomChanging = true;
        points.Clear();
        points.Add(hit);
        characterController.MoveToPoint(points);
        // Input stays blocked until the coroutine ends, at 1.5 times the given time.
        StartCoroutine(ChangeRoomCoroutine(time));
    }

    public void StartRoom(int room) {
        characterController.character.transform.position = cameraController.GetRoomPoint(room);
    }

    IEnumerator ChangeRoomCoroutine(float time) {
        characterController.character.GetComponent<Renderer>().enabled = false;
        // Expects the character to have a first child with a Renderer.
        characterController.character.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(time * 1.5f);
        characterController.character.GetComponent<Renderer>().enabled = true;
        characterController.character.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
        isRoomChanging = false;
    }
    
    /// <summary>
    /// Starts the walk to hit and tells whether it started; a target the rules below refuse gives
    /// false.
    /// </summary>
    public bool CreatePath(Vector2 hit, SetController.ActionType action = SetController.ActionType.None, Vector3 direction = new Vector3()) {
        // In room 2 a Lamp action ignores hit and the room check, walking straight to a fixed
        // point.
        if(action == SetController.ActionType.Lamp && cameraController.CharacterRoom() == 2) {
            points.Clear();
            points.Add(new Vector3(26.46f, -6.1f, 0));
            characterController.character.GetComponent<Renderer>().enabled = true;
            characterController.MoveToPoint(points, action, direction);
            return true;
        }
        
        // On level set 2 in room 6, while the named set object is inactive or not rendered,
        // targets at x <= 46 are refused.
        if(LevelsController.currentLevels == 2 && cameraController.CharacterRoom() == 6) {
            for (int i = 0; i < setController.objects.Count; i++) {
                if(setController.objects[i].name == "set_2_0005_23") {
                    if(!setController.objects[i].gameObject.activeSelf || !setController.objects[i].GetComponent<Renderer>().enabled) {
                        if(hit.x <= 46) {
                            return false;
                        }
                    }
                }
            }
        }
        
        if(cameraController.CharacterRoom() != cameraController.CharacterRoom(hit)) {
            return false;
        }
        polygonCollider = cameraController.GetRoomCollider();
        
        // A shifted vertex is kept when its x lies between the character and target and its y is
        // no higher than the higher of the two. Example: character (0,0), hit (10,2) keeps x in
        // [0,10], y <= 2.
        float minX = Mathf.Min(characterController.Position.x, hit.x);
        float maxX = Mathf.Max(characterController.Position.x, hit.x);
        float maxY = Mathf.Max(characterController.Position.y, hit.y);
        // If no vertex qualifies, minY stays at MaxValue and the path is just the hit.
        float minY = float.MaxValue;
        
        points.Clear();
        for (int i = 0; i < polygonCollider.points.Length; i++) {
            if(polygonCollider.points[i].x + backPosition.x >= minX && polygonCollider.points[i].x + backPosition.x <= maxX && polygonCollider.points[i].y + backPosition.y <= maxY) {
                if(minY > polygonCollider.points[i].y + backPosition.y) minY = polygonCollider.points[i].y + backPosition.y;
                points.Add(polygonCollider.points[i] + backPosition);
            }
        }
        
        // Kept points are lowered to the lowest kept height. Points within 1 unit of the character
        // are dropped, and i-- stops the next element from being skipped.
        for (int i = 0; i < points.Count; i++) {
            if(points[i].y > minY) {
                points[i] = new Vector2(points[i].x, minY);
            }
            
            if(Vector2.Distance(characterController.Position, points[i]) < 1) {
                points.RemoveAt(i);
                i--;
            }
        }
        
        if (points.Count > 1) {
            // Sorts by ascending distance from the character, so the walk runs outward.
            points.Sort((Vector2 x, Vector2 y) => {
                if(Vector2.Distance(characterController.Position, x) == Vector2.Distance(characterController.Position, y)) {
                    return 0;
                }
                if (Vector2.Distance(characterController.Position, x) > Vector2.Distance(characterController.Position, y)) {
                    return 1;
                }
                return -1;
            });
        }
        
        
        // Added after sorting, so the target is always the final waypoint.
        points.Add(hit);
        
        characterController.character.GetComponent<Renderer>().enabled = true;
        characterController.MoveToPoint(points, action, direction);
        return true;
    }
}
