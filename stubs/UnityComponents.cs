// Stand-in for the Unity engine (UnityEngine): renderers, text, particles, animation, audio,
// 2D physics and the immediate-mode GUI. Unity can't be had here: nothing is drawn or heard;
// what would be is kept for the host to print, or printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	/// <summary>
	/// Its bounds are centred on the object, of the size the host gives.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 0);
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public float startSpeed;
		public bool isStopped { get; private set; }
		public void Stop() { isStopped = true; }
	}

	public class ParticleEmitter : Component { }

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>
	/// A state lasts the length the host gives it and then passes to its next one.
	/// </summary>
	public class Animator : Behaviour
	{
		public float playbackTime;
		List<(string name, float length, string next)> states = new List<(string, float, string)>();
		string state;
		float inState;
		Dictionary<string, bool> parameters;

		public void AddState(string name, float length, string next)
		{
			states.Add((name, length, next));
			state = state ?? name;
		}

		public void Play(string name)
		{
			state = name;
			inState = 0;
		}

		public void SetBool(string name, bool value) { (parameters = parameters ?? new Dictionary<string, bool>())[name] = value; }
		public void SetTrigger(string name) { SetBool(name, true); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

		internal override void Tick()
		{
			var s = states.Find(x => x.name == state);
			if (enabled && s.next != null)
			{
				inState += Time.deltaTime;
				if (inState >= s.length)
				{
					Play(s.next);
				}
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }

	public static class AudioListener
	{
		public static bool pause;
	}

	/// <summary>
	/// Play keeps isPlaying true for the clip's length (for ever with loop), counted in real
	/// time while the listener is not paused.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public AudioClip clip;
		public AudioVelocityUpdateMode velocityUpdateMode;
		float left;

		public bool isPlaying { get { return clip != null && left > 0; } }

		public void Play()
		{
			left = loop ? float.PositiveInfinity : clip.length;
			Host.Print("music: " + clip.name + " at volume " + volume);
		}

		public void Stop() { left = 0; }

		public void PlayOneShot(AudioClip shot, float volumeScale = 1) { Host.Print("sound: " + shot.name + " at volume " + volume * volumeScale); }

		internal override void Tick()
		{
			if (!AudioListener.pause)
			{
				left -= 1 / 60f;
			}
		}
	}

	public enum ForceMode2D { Force, Impulse }

	/// <summary>
	/// An impulse changes the velocity, which moves the body each frame and fades by drag.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);
		}

		internal override void Tick()
		{
			transform.position += (Vector3)(velocity * Time.deltaTime);
			velocity *= Mathf.Max(0, 1 - drag * Time.deltaTime);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Bounds Area { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Bounds Area { get { return new Bounds(transform.position + (Vector3)offset, size); } }
	}

	public class Collision2D
	{
		public Rigidbody2D rigidbody;
		public Transform transform;
		public GameObject gameObject;
	}

	public static class Physics2D
	{
		internal static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		static List<Collider2D> Active()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Component c in Host.components)
			{
				if (c is Collider2D col && col.enabled && col.gameObject.activeInHierarchy)
				{
					list.Add(col);
				}
			}
			return list;
		}

		/// <summary>
		/// The colliders under the point, nearest (smallest z) first.
		/// </summary>
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			List<Collider2D> hits = Active().FindAll(c => c.Area.Contains(point));
			Collider2D[] sorted = hits.ToArray();
			float[] keys = Array.ConvertAll(sorted, c => c.transform.position.z);
			Array.Sort(keys, sorted);
			return sorted;
		}

		/// <summary>
		/// A pair is checked when both have a body, or one is a trigger and the other has a body.
		/// Both objects are told when the pair begins to overlap.
		/// </summary>
		internal static void Step()
		{
			List<Collider2D> all = Active();
			Rigidbody2D[] bodies = all.ConvertAll(c => c.GetComponent<Rigidbody2D>()).ToArray();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = bodies[i], rb = bodies[j];
					bool checkedPair = (ra != null && rb != null) || (a.isTrigger && rb != null) || (b.isTrigger && ra != null);
					if (!checkedPair || a.gameObject == b.gameObject || !Overlap(a.Area, b.Area))
					{
						continue;
					}
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair))
					{
						Enter(a, b, rb);
						Enter(b, a, ra);
					}
				}
			}
			touching = now;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}

		static void Enter(Collider2D self, Collider2D other, Rigidbody2D otherBody)
		{
			if (self.isTrigger || other.isTrigger)
			{
				Host.SendTo(self.gameObject, "OnTriggerEnter2D", other);
			}
			else
			{
				Host.SendTo(self.gameObject, "OnCollisionEnter2D", new Collision2D { rigidbody = otherBody, transform = other.transform, gameObject = other.gameObject });
			}
		}
	}

	public class GUIStyle { }

	public static class GUIUtility
	{
		/// <summary>
		/// Non-zero while a press that began on a GUI button lasts.
		/// </summary>
		public static int hotControl;
	}

	/// <summary>
	/// Each call is kept in the frame's list of what was drawn. The mouse is taken into GUI space
	/// (top-left origin) through GUI.matrix.
	/// </summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		internal static List<string> drawn = new List<string>();
		internal static int id;

		public static void Label(Rect position, string text) { drawn.Add("label: " + text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Box(Rect position, string text, GUIStyle style) { drawn.Add("box: " + text); }
		public static void DrawTexture(Rect position, Texture image) { drawn.Add("texture"); }

		/// <summary>
		/// True on the frame the mouse is released inside it after being pressed inside it.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			int me = ++id;
			drawn.Add("button: " + text);
			Vector3 m = Input.mousePosition;
			bool inside = position.Contains(matrix.InversePoint(new Vector3(m.x, Screen.height - m.y, 0)));
			if (Input.GetMouseButtonDown(0) && inside)
			{
				GUIUtility.hotControl = me;
			}
			if (Input.GetMouseButtonUp(0) && GUIUtility.hotControl == me)
			{
				GUIUtility.hotControl = 0;
				return inside;
			}
			return false;
		}
	}
}
