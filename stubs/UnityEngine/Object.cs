// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour
// and MonoBehaviour. Messages, activation, coroutines and the frame loop live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// A destroyed object compares to null and tests false, as in Unity.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns the bare name, unlike Unity, which adds the type in brackets after the name.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go != null) return go.Clone();
			Component c = (Component)original;
			GameObject copy = c.gameObject.Clone();
			return copy.components[c.gameObject.components.IndexOf(c)];
		}

		/// <summary>
		/// The rotation argument is ignored in this stub, so the copy keeps the original's angles,
		/// unlike Unity, which gives the copy that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
			go.transform.position = position;
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.AllComponents().Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
		}

		internal virtual Object CloneObject() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool persistent;
		internal bool isAsset;
		private Transform ownTransform;

		public string tag = "Untagged";
		public int layer;


		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.ownerObject = this;
			components.Add(ownTransform);
			Engine.AddRoot(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfFlag) return false;
				return ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy;
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			Engine.ActiveChanged(this, was);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// Active objects only, this object first, then its children depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found) where T : Component
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T && !c.destroyed) found.Add((T)c);
			foreach (Transform child in ownTransform.children)
				child.gameObject.Collect(found);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.ownerObject = this;
			components.Add(c);
			Engine.AddComponent(c);
			return c;
		}

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				if (!mb.destroyed) Engine.Send(mb, methodName);
		}

		/// <summary>
		/// Any active object with that name, in the order the objects were made.
		/// </summary>
		public static GameObject Find(string name)
		{
			// A name holding '/' is matched whole against object names here, unlike Unity, which
			// reads it as a path through the hierarchy.
			foreach (GameObject root in Engine.Roots())
			{
				GameObject found = root.FindActive(name);
				if (found != null) return found;
			}
			return null;
		}

		private GameObject FindActive(string objName)
		{
			if (!activeInHierarchy) return null;
			if (name == objName) return this;
			foreach (Transform child in ownTransform.children)
			{
				GameObject found = child.gameObject.FindActive(objName);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>
		/// Copies this object, its children and their components; references that point inside
		/// the copied hierarchy are pointed at the copies, the rest are shared.
		/// </summary>
		internal GameObject Clone()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool building = Engine.building;
			Engine.building = true;
			GameObject copy = CloneInto(null, map);
			Engine.building = building;
			foreach (Object o in map.Values)
			{
				Component c = o as Component;
				if (c == null || c is Transform) continue;
				foreach (var field in AllFields(c.GetType()))
				{
					object value = field.GetValue(c);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped))
						field.SetValue(c, mapped);
				}
			}
			copy.transform.position = transform.position;
			if (!building && copy.activeInHierarchy) Engine.Activate(copy);
			return copy;
		}

		private GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			map[this] = copy;
			copy.tag = tag;
			copy.layer = layer;
			copy.activeSelfFlag = activeSelfFlag;
			copy.transform.localPosition = ownTransform.localPosition;
			copy.transform.localScale = ownTransform.localScale;
			copy.transform.localEulerAngles = ownTransform.localEulerAngles;
			map[ownTransform] = copy.transform;
			if (parent != null) copy.transform.SetParentLocal(parent);
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)c.CloneObject();
				cc.ResetForClone();
				cc.ownerObject = copy;
				copy.components.Add(cc);
				Engine.AddComponent(cc);
				map[c] = cc;
			}
			foreach (Transform child in ownTransform.children.ToArray())
				child.gameObject.CloneInto(copy.transform, map);
			return copy;
		}

		private static IEnumerable<System.Reflection.FieldInfo> AllFields(Type t)
		{
			for (; t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					yield return f;
		}
	}

	public class Component : Object
	{
		internal GameObject ownerObject;

		public GameObject gameObject { get { return ownerObject; } }
		public Transform transform { get { return ownerObject.transform; } }

		public override string name
		{
			get { return ownerObject.name; }
			set { ownerObject.name = value; }
		}

		public string tag
		{
			get { return ownerObject.tag; }
			set { ownerObject.tag = value; }
		}

		public Renderer renderer { get { return ownerObject.renderer; } }
		public Collider2D collider2D { get { return ownerObject.collider2D; } }

		public bool CompareTag(string t) { return ownerObject.CompareTag(t); }
		public T GetComponent<T>() where T : Component { return ownerObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return ownerObject.GetComponentInChildren<T>(); }

		internal virtual void ResetForClone() { destroyed = false; }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		/// <summary>
		/// The parent's position plus localPosition; rotation and scale do not carry over.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position, as in Unity.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				bool was = gameObject.activeInHierarchy;
				SetParentLocal(value);
				position = world;
				Engine.ActiveChanged(gameObject, was);
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.RemoveRoot(gameObject);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			else Engine.AddRoot(gameObject);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// A direct child by name, active or not.
		/// </summary>
		public Transform Find(string childName)
		{
			// Only exact names of direct children match here, unlike Unity, which also takes a
			// '/'-separated path to reach deeper children.
			foreach (Transform child in children)
				if (child.name == childName) return child;
			return null;
		}

		public Transform FindChild(string childName) { return Find(childName); }

		/// <summary>
		/// Adds the angles to localEulerAngles axis by axis, where Unity composes a rotation about
		/// the local axes, so the results differ once more than one axis turns.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) { localEulerAngles = localEulerAngles + eulerAngles; }
	}

	public class Behaviour : Component
	{
		private bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag) return;
				enabledFlag = value;
				OnEnabledChanged();
			}
		}

		internal virtual void OnEnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableSent;

		internal override void OnEnabledChanged()
		{
			if (!awoken || Engine.building || !gameObject.activeInHierarchy) return;
			if (enabled && !enableSent)
			{
				enableSent = true;
				Engine.Send(this, "OnEnable");
			}
			else if (!enabled && enableSent)
			{
				enableSent = false;
				Engine.Send(this, "OnDisable");
			}
		}

		internal override void ResetForClone()
		{
			base.ResetForClone();
			awoken = started = enableSent = false;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
