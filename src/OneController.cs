/*
 * Base component that, on Awake, fetches seven controller components from its own GameObject and
 * keeps them in protected fields for derived classes.
 */
using UnityEngine;

public class OneController : MonoBehaviour {

	protected CharacterController characterController;

	protected ViliansController viliansController;

	protected CameraController cameraController;

	protected SetController setController;

	protected InputController inputController;

	protected CustomScriptController customScriptController;

	protected HintController hintController;

	// контроллер игры  
	private void Awake () 
	{
		// GetComponent returns null when the GameObject lacks that component, so derived code
		// cannot assume every field is set.
		characterController = GetComponent<CharacterController> ();

		viliansController = GetComponent<ViliansController> ();

		cameraController = GetComponent<CameraController> ();

		setController = GetComponent<SetController> ();

		inputController = GetComponent<InputController> ();

		customScriptController = GetComponent<CustomScriptController> ();

		hintController = GetComponent<HintController> ();
	}
}
