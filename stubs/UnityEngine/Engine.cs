// Stand-in for the Unity engine's runtime: the frame loop on simulated time, scene loading by build
// index, the MonoBehaviour messages and coroutines. Its public members are the stand-in's own small
// surface, used by the player (player/) and the tests to load scenes, step time and give input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Simulated seconds per frame.
		/// </summary>
		public const float FrameStep = 1f / 30f;

		/// <summary>
		/// Builds a scene's objects for a build index; set by the player.
		/// </summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

		/// <summary>
		/// Where Debug.Log and the stand-ins print.
		/// </summary>
		public static TextWriter Out = Console.Out;

		/// <summary>
		/// The buttons that GUI.Button drew in the last frame's OnGUI, with their rects (y from the
		/// top) and texts.
		/// </summary>
		public static readonly List<KeyValuePair<Rect, string>> GuiButtons = new List<KeyValuePair<Rect, string>>();

		internal static bool building;
		internal static int pendingLevel = -1;
		internal static bool quit;
		internal static int frameCount;
		internal static Vector3 mousePosition;
		internal static bool mouseDown, mouseUp;
		internal static KeyCode? keyDown;
		internal static Vector2? guiClick;

		private static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Component> components = new List<Component>();
		private static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
		private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static bool QuitRequested { get { return quit; } }

		/// <summary>
		/// Counts the scenes loaded, so a caller can tell that a frame ended in a load.
		/// </summary>
		public static int SceneLoads { get; private set; }

		public static void Print(string line)
		{
			Out.WriteLine(line);
		}

		/// <summary>
		/// Builds the scene registered for the index now, after destroying all but the
		/// DontDestroyOnLoad objects; Application.LoadLevel does this at the end of a frame.
		/// </summary>
		public static void LoadScene(int index)
		{
			pendingLevel = -1;
			SceneLoads++;
			foreach (GameObject root in roots.ToArray())
				if (!root.persistent) DestroyNow(root);
			Application.level = index;
			Time.timeSinceLevelLoad = 0;
			int first = roots.Count;
			building = true;
			Scenes[index]();
			building = false;
			foreach (GameObject root in roots.Skip(first).ToArray())
				if (root.activeInHierarchy) Activate(root);
		}

		/// <summary>
		/// Runs one frame: pending Starts, Updates, coroutines, OnGUI, then the end of the frame.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			Time.unscaledDeltaTime = FrameStep;
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.realtimeSinceStartup += FrameStep;

			foreach (MonoBehaviour mb in Behaviours())
				if (Running(mb) && !mb.started)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			foreach (MonoBehaviour mb in Behaviours())
				if (Running(mb) && mb.started) Send(mb, "Update");
			foreach (CoroutineState c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.Ready()) Step(c);
			GuiButtons.Clear();
			foreach (MonoBehaviour mb in Behaviours())
				if (Running(mb)) Send(mb, "OnGUI");

			guiClick = null;
			keyDown = null;
			mouseDown = mouseUp = false;
			foreach (var d in destroys.ToArray())
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			if (pendingLevel >= 0) LoadScene(pendingLevel);
			PlayerPrefs.Flush();
		}

		/// <summary>
		/// Runs frames until the given simulated seconds have passed, or the player quits.
		/// </summary>
		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f && !quit; t += FrameStep) Frame();
		}

		public static void MouseDown(Vector3 screen)
		{
			mousePosition = screen;
			mouseDown = true;
		}

		public static void MouseMove(Vector3 screen)
		{
			mousePosition = screen;
		}

		public static void MouseUp(Vector3 screen)
		{
			mousePosition = screen;
			mouseUp = true;
		}

		public static void KeyDown(KeyCode key)
		{
			keyDown = key;
		}

		/// <summary>
		/// A click on the immediate-mode GUI at a screen point, y from the top, seen by the next
		/// frame's OnGUI.
		/// </summary>
		public static void GuiClick(float x, float y)
		{
			guiClick = new Vector2(x, y);
		}

		/// <summary>
		/// Keeps an object out of the scene as an asset, such as a prefab that Resources.Load
		/// returns.
		/// </summary>
		public static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			RemoveRoot(go);
		}

		internal static bool Running(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			return components.OfType<MonoBehaviour>().ToArray();
		}

		internal static IEnumerable<Component> AllComponents()
		{
			return components.Where(c => !c.destroyed);
		}

		internal static IEnumerable<GameObject> Roots()
		{
			return roots.ToArray();
		}

		internal static void AddRoot(GameObject go)
		{
			if (!go.isAsset) roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
		}

		internal static void AddComponent(Component c)
		{
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !building && c.gameObject.activeInHierarchy) Wake(mb);
		}

		private static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (!mb.destroyed && mb.enabled && !mb.enableSent && mb.gameObject.activeInHierarchy)
			{
				mb.enableSent = true;
				Send(mb, "OnEnable");
			}
		}

		/// <summary>
		/// Awake (once) and OnEnable, parent first and depth first; an object that an earlier
		/// Awake deactivated gets none.
		/// </summary>
		internal static void Activate(GameObject go)
		{
			if (building || !go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (!mb.destroyed) Wake(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		/// <summary>
		/// Activates or deactivates an object whose activeInHierarchy may have changed from was.
		/// </summary>
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				Disable(mb);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) Disable(mb);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			if (go.activeInHierarchy) Deactivate(go);
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				components.Remove(c);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
			go.destroyed = true;
		}

		/// <summary>
		/// Stops a behaviour's coroutines and sends OnDisable if it was sent OnEnable.
		/// </summary>
		private static void Disable(MonoBehaviour mb)
		{
			StopCoroutines(mb);
			if (mb.enableSent)
			{
				mb.enableSent = false;
				Send(mb, "OnDisable");
			}
		}

		/// <summary>
		/// Calls a message method found by name up the class chain, private ones of base classes
		/// too; the most derived one wins. Exceptions are printed and the frame goes on, as in
		/// Unity.
		/// </summary>
		internal static void Send(MonoBehaviour mb, string message)
		{
			MethodInfo method = FindMessage(mb.GetType(), message);
			if (method == null) return;
			try
			{
				object result = method.Invoke(mb, null);
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				PrintException(e.InnerException);
			}
		}

		private static void PrintException(Exception e)
		{
			string[] lines = e.ToString().Split('\n');
			Print(string.Join("\n", lines.Take(3)).TrimEnd());
		}

		private static MethodInfo FindMessage(Type type, string message)
		{
			MethodInfo method;
			if (messages.TryGetValue((type, message), out method)) return method;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
				method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			messages[(type, message)] = method;
			return method;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			CoroutineState c = new CoroutineState { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			coroutines.RemoveAll(c => c.owner == (object)owner);
		}

		private static void Step(CoroutineState c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				PrintException(e);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			object current = c.routine.Current;
			c.resumeFrame = frameCount + 1;
			c.resumeTime = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0;
		}

		private class CoroutineState
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int resumeFrame;
			public float resumeTime;

			public bool Ready()
			{
				return frameCount >= resumeFrame && Time.time >= resumeTime - 0.00001f;
			}
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
