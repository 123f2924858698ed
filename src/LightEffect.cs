/*
 * Flickers a UITexture: 2 s after start it toggles visibility on short timers, and after 24
 * toggles it rests 5 to 9 s before the next burst.
 */
using System;
using UnityEngine;

public class LightEffect : MonoBehaviour
{
    private float delay;
    private int sparks;
    private UITexture texture;

    void Start () 
	{
	    sparks = 0;
        delay = Time.timeSinceLevelLoad + 2f;
        texture = GetComponent<UITexture>();
	}
	
	void Update () 
	{
        if (delay < Time.timeSinceLevelLoad)
        {
            delay = Time.timeSinceLevelLoad + 0.1f;
            texture.enabled = !texture.enabled;
            if (texture.enabled && sparks < 6) delay = Time.timeSinceLevelLoad + 1f;
            
            sparks++;
            if (sparks == 24)
            {
                sparks = 0;
                // Integer Range excludes its maximum, so the rest is 5 to 9 whole seconds.
                delay = Time.timeSinceLevelLoad + UnityEngine.Random.Range(5, 10);
            }
        }
	}
}
