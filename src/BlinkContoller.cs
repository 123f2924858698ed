/*
 * Every eight seconds, picks the next level object that is active, has its collider enabled, has
 * withId 0 in the property entry selected by its id, is not a Venting object and lies in the
 * character's room, then plays a spinning grow-and-shrink highlight on it. blinkId keeps the
 * search position between cycles, so successive highlights step through the list.
 */
using System;
using UnityEngine;

public class BlinkContoller : OneController
{
    public GameObject blink;

    private float blinkTime;

    private int size = 1;

    private int blinkId = -1;

    private void Update()
    {
        if (Time.timeSinceLevelLoad > blinkTime)
        {
            blinkTime = Time.timeSinceLevelLoad + 8.0f;
            // The index wraps to 0 after the last index was highlighted. A scan that reaches the
            // end without a match also sets blinkId to -1, so the next cycle starts at index 0.
            if (blinkId + 1 >= setController.levelObjects.Count)
            {
                blinkId = -1;
            }
            blinkId = blinkId + 1;
            for (int i = blinkId; i < setController.levelObjects.Count; i++)
            {
                if (setController.levelObjects[i].gameObject.activeSelf == true)
                {
                    if (setController.levelObjects[i].collider2D.enabled == true)
                    {
                        if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].withId == 0)
                        {
                            if (setController.levelObjects[i].levelProperties[setController.levelObjectsIds[i]].useType != SetObject.BaseObject.UseType.Venting)
                            {
                                if (cameraController.CharacterRoom(setController.levelObjects[i].transform.position) == cameraController.CharacterRoom())
                                {
                                    blinkId = i;
                                    blink.SetActive(true);
                                    // The highlight starts at zero scale and grows at 1.2 per
                                    // second. It reaches 2.5 in about 2.1 s, then shrinks to 0.5
                                    // in about 1.7 s, well inside the 8 s cycle.
                                    blink.transform.localScale = Vector3.zero;
                                    size = 1;
                                    blink.transform.position = setController.levelObjects[i].transform.position;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            blinkId = -1;
        }
        if (blink.activeSelf == true)
        {
            blink.transform.Rotate(Vector3.back * Time.deltaTime * 100.0f);
            if (blink.transform.localScale.x >= 2.5f && size == 1)
            {
                size = -1;
            }
            else if (blink.transform.localScale.x <= 0.5 && size == -1)
            {
                blink.SetActive(false);
            }
            blink.transform.localScale = blink.transform.localScale + Vector3.one * Time.deltaTime * size * 1.2f;
        }

    }

}
