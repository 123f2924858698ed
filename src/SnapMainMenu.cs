/*
 * Scales texture height by width/2048 and publishes that ratio as aspect.
 */
using UnityEngine;

public class SnapMainMenu : MonoBehaviour
{
    public static float aspect;

    void Start()
    {
        UITexture t = GetComponent<UITexture>();
        t.height = (int)(t.height * (t.width / 2048f));
        aspect = t.width / 2048f;
    }
}
