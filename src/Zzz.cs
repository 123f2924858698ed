/*
 * Removes this component, not its GameObject, three seconds after Awake.
 */
using UnityEngine;

public class Zzz : MonoBehaviour
{
	void Awake()
	{
		Destroy(this, 3f);
	}
}
