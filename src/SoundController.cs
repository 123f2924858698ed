using UnityEngine;

/// <summary>
/// Звуковой контроллер
/// </summary>
public class SoundController : MonoBehaviour
{
	/// <summary>
	/// Клипы
	/// </summary>
	public AudioClip[] clips;

	/// <summary>
	/// Аудио источник
	/// </summary>
	public AudioSource aus;

	/// <summary>
	/// Клипы
	/// </summary>
	private static AudioClip[] _clips;

    /// <summary>
    /// Аудио источник
    /// </summary>
    private static AudioSource _as;
    
	void Awake()
	{
		// The inspector values are copied to statics so that PlaySound can be called without an
		// instance. Until Awake runs, every static method returns early.
		_clips = clips;
		_as = aus;
	}

    /// <summary>
    /// Играть звук
    /// </summary>
    /// <param name="id">Id звука</param>
    public static void PlaySound(int id)
	{
		if(_as == null)
		{
			return;
		}

		_as.loop = false;
		
		// Only clips 6, 7 and 10 loop. Every other clip plays once, and StopSound leaves them
		// alone.
		if (id == 6
		    || id == 7
		    || id == 10)
		{
			_as.loop = true;
		}

		// The id must be a valid index into clips, or this throws.
		_as.clip = _clips[id];
		_as.Play();
	}

	/// <summary>
	/// Остановить звук
	/// </summary>
   public static void StopSound()
   {
		if(_as == null)
		{
			return;
		}

		if(_as.loop)
		{
			_as.Stop();
		}
	}

	/// <summary>
	/// Включить звук
	/// </summary>
	public static void Toogle()
	{
		if(_as == null)
		{
			return;
		}

		_as.enabled = !_as.enabled;
		// isSound is stored inverted: 0 means sound is on and 1 means it is off.
		UIController.isSound = _as.enabled ? 0 : 1;

		UIController.Save();
	}

	public static bool Enbaled()
	{
		if(_as == null)
		{
			return false;
		}
		
		return _as.enabled;
	}
}
