/*
 * Keeps one persistent audio source in static fields so static calls can switch clips and toggle
 * it. Before Awake runs, those calls do nothing.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	public AudioClip[] clips;
	public AudioSource aus;
	static AudioClip[] _clips;
	static AudioSource _as;
	
	void Awake () {
		DontDestroyOnLoad(this);
		_clips = clips;
		_as = aus;
		_as.enabled = false;
		_as.clip = _clips[0];
		_as.Play();
	}

	public static void PlayMusic (int id) {
		if(_as == null) {
			return;
		}
		_as.clip = _clips[id];
		_as.Play();
	}

	public static void Toogle () {
		if(_as == null) {
			return;
		}
		_as.enabled = !_as.enabled;
		// Stores 0 when music is on and 1 when it is off, then saves.
		UIController.isMusic = _as.enabled ? 0 : 1;
		UIController.Save();
	}

	public static bool Enbaled () {
		if(_as == null) {
			return false;
		}
		return _as.enabled;
	}
}
