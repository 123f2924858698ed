// Stand-in for the Unity engine's built-in components: renderers and sprites, colliders and the 2D
// point query, the animator, audio and the orthographic camera. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;

		public virtual Bounds bounds { get { return new Bounds(); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;

		public override Bounds bounds { get { return sprite == null ? new Bounds() : sprite.bounds; } }
	}

	public class Sprite : Object
	{
		public Rect rect;
		public Bounds bounds;

		/// <summary>
		/// A blank sprite of the given size in pixels, at the given pixels per world unit.
		/// </summary>
		public static Sprite Create(string name, float width, float height, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.name = name;
			s.rect = new Rect(0, 0, width, height);
			s.bounds.size = new Vector3(width / pixelsPerUnit, height / pixelsPerUnit, 0);
			return s;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Collider2D : Behaviour
	{
		internal virtual bool Holds(Vector2 point) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = new Vector2(1, 1);

		/// <summary>
		/// Centre and size are scaled by the object's own scale.
		/// </summary>
		internal override bool Holds(Vector2 point)
		{
			Vector3 scale = transform.localScale;
			Vector2 c = (Vector2)transform.position + new Vector2(center.x * scale.x, center.y * scale.y);
			float w = Mathf.Abs(size.x * scale.x) / 2, h = Mathf.Abs(size.y * scale.y) / 2;
			return point.x >= c.x - w && point.x <= c.x + w && point.y >= c.y - h && point.y <= c.y + h;
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		internal override bool Holds(Vector2 point)
		{
			Vector2 p = point - (Vector2)transform.position;
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				if ((points[i].y > p.y) != (points[j].y > p.y)
					&& p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
					inside = !inside;
			}
			return inside;
		}
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Transform transform;
	}

	public static class Physics2D
	{
		/// <summary>
		/// A point query: the first enabled collider on an active object in the mask whose shape
		/// holds the origin. A miss has a null transform and a zero point.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			foreach (Collider2D c in Engine.AllComponents().OfType<Collider2D>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				if (c.Holds(origin))
					return new RaycastHit2D { point = origin, transform = c.transform };
			}
			return new RaycastHit2D();
		}
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1;

		public void Play(string stateName) { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		private bool playing;

		public bool isPlaying { get { return playing && enabled; } }

		/// <summary>
		/// A disabled source does not play; enabling it starts its clip when playOnAwake is set.
		/// </summary>
		public void Play() { playing = enabled; }

		public void Stop() { playing = false; }

		internal override void OnEnabledChanged()
		{
			if (enabled && playOnAwake) playing = true;
			if (!enabled) playing = false;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 8;

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get { return Engine.AllComponents().OfType<Camera>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")); }
		}

		private float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 cam = transform.position;
			return new Vector3((p.x - cam.x) * PixelsPerUnit + Screen.width / 2f, (p.y - cam.y) * PixelsPerUnit + Screen.height / 2f, p.z - cam.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 cam = transform.position;
			return new Vector3(cam.x + (s.x - Screen.width / 2f) / PixelsPerUnit, cam.y + (s.y - Screen.height / 2f) / PixelsPerUnit, cam.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			return new Ray(ScreenToWorldPoint(s), new Vector3(0, 0, 1));
		}
	}
}
