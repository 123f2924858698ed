// Stand-in for the NGUI library: the widgets, toggles, buttons, scroll view, tweens, typewriter and
// localization that the game's scripts call. Nothing is drawn; the tweens move their transforms.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public int depth;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UITexture : UIWidget { }

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

/// <summary>
/// Toggles of one nonzero group are exclusive: setting one on sets the others off.
/// </summary>
public class UIToggle : MonoBehaviour
{
	private static readonly List<UIToggle> all = new List<UIToggle>();
	public int group;
	private bool isOn;

	public UIToggle()
	{
		all.RemoveAll(t => !t);
		all.Add(this);
	}

	public bool value
	{
		get { return isOn; }
		set
		{
			isOn = value;
			if (!value || group == 0) return;
			foreach (UIToggle t in all.ToArray())
				if (t && t != this && t.group == group) t.isOn = false;
		}
	}

	/// <summary>
	/// A click turns a grouped toggle on and flips a lone one.
	/// </summary>
	void OnClick()
	{
		value = group != 0 || !value;
	}
}

public class UIButton : MonoBehaviour { }

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Moves the content back to its start.
	/// </summary>
	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
	}
}

/// <summary>
/// Runs on unscaled time, so a tween plays while the game is paused. A Once tween that ends
/// disables itself and then calls its finish callbacks.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<Action> onFinished = new List<Action>();
	private float factor;
	private float direction = 1f;

	public void ResetToBeginning()
	{
		factor = 0f;
		direction = 1f;
		Sample(0f);
	}

	void Update()
	{
		factor += direction * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f);
		if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = Mathf.Clamp01(factor);
			direction = -direction;
		}
		Sample(Mathf.Clamp01(factor));
		if (style == Style.Once && factor >= 1f)
		{
			enabled = false;
			foreach (Action callback in onFinished.ToArray()) callback();
		}
	}

	protected abstract void Sample(float t);

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return a + (b - a) * t;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float t) { transform.localPosition = Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float t) { transform.localEulerAngles = Lerp(from, to, t); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float t) { transform.localScale = Lerp(from, to, t); }
}

/// <summary>
/// Types the label's text out, a number of characters a second, and starts again when the text
/// is changed from outside.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	private UILabel label;
	private string fullText, shown;
	private float typed;

	void Update()
	{
		if (label == null) label = GetComponent<UILabel>();
		if (label.text != shown)
		{
			fullText = label.text;
			typed = 0f;
		}
		if (shown == fullText && typed > 0f) return;
		typed += Time.unscaledDeltaTime * charsPerSecond;
		shown = fullText.Substring(0, Mathf.Min(fullText.Length, (int)typed));
		label.text = shown;
	}
}

public static class Localization
{
	public static string language = "English";
}
