using System;
using UnityEngine;

/// <summary>
/// Helpers that make the blank placeholder objects of a scene.
/// </summary>
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> init = null) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		if (init != null) init(c);
		return c;
	}

	public static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		return Add<UILabel>(Obj(name, parent), l => l.text = text);
	}

	public static UITexture Texture(string name, GameObject parent, int width = 100, int height = 100)
	{
		return Add<UITexture>(Obj(name, parent), t => { t.width = width; t.height = height; });
	}

	/// <summary>
	/// A button with a ClickAction; the label child comes first, as the Hint and ShopHint buttons
	/// read child 0.
	/// </summary>
	public static ClickAction Button(string name, GameObject parent, ClickAction.ActionType action, float x = 0)
	{
		GameObject go = Obj(name, parent, x);
		Label(name + "Label", go, name);
		Add<UIButton>(go);
		Add<BoxCollider>(go);
		return Add<ClickAction>(go, c => c.action = action);
	}

	/// <summary>
	/// A label child that stands in for the art of a placeholder object, so that the state shows
	/// the object while it is active.
	/// </summary>
	public static GameObject Caption(GameObject go, string text)
	{
		Label(go.name + "Label", go, text);
		return go;
	}

	public static GameObject Panel(GameObject ui, PanelType.Type type)
	{
		GameObject go = Obj(type.ToString(), ui);
		Add<PanelType>(go, p => p.panelType = type);
		return go;
	}

	public static TweenScale Pop(GameObject panel)
	{
		return Add<TweenScale>(panel, t => { t.from = Vector3.zero; t.to = Vector3.one; t.duration = 0.3f; t.enabled = false; });
	}

	public static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
}
