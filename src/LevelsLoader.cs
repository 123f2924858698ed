using UnityEngine;

/// <summary>
/// Loads a scene by its build index; complete turns true once the scene asked for has loaded.
/// </summary>
public class LevelsLoader : MonoBehaviour
{
	private static int level = -1;

	public static bool complete
	{
		get { return Application.loadedLevel == level && !Application.isLoadingLevel; }
	}

	public static void LoadLevel(int index)
	{
		level = index;
		Application.LoadLevel(index);
	}
}
