// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// Unity can't be had here; this keeps the members that the game's scripts call, doing their plain work.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		/// <summary>
		/// A destroyed object compares equal to null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || !a.Alive;
			bool bNull = (object)b == null || !b.Alive;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Removes the game object and its children at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				go.pendingDestroy = true;
			}
		}
		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).transform.Root.gameObject.keep = true; }

		/// <summary>
		/// Clones a game object with its children and components (fields copied), then wakes the
		/// clone's active components.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Host.defer++;
			GameObject clone = Clone((GameObject)original, null);
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			Host.defer--;
			Host.AwakeActive();
			return clone;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					Component copy = (Component)c.MemberwiseClone();
					if (copy is MonoBehaviour mb)
					{
						mb.awoken = mb.started = false;
					}
					go.Attach(copy);
				}
			}
			foreach (Transform child in source.transform.children)
			{
				Clone(child.gameObject, go.transform);
			}
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep, pendingDestroy, prefab;

		public GameObject(string name)
		{
			this.name = name;
			prefab = Host.MakingPrefabs;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool Dying
		{
			get { return pendingDestroy || ((object)transform.parent != null && transform.parent.gameObject.Dying); }
		}

		/// <summary>
		/// Components of an object that becomes active for the first time are woken.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value)
			{
				Host.AwakeActive();
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Host.Added(c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t)
				{
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Self first, then the children depth first in order; inactive objects are left out.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list) where T : class
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children)
			{
				Collect(child.gameObject, list);
			}
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Alive { get { return !destroyed && gameObject.Alive; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }

		/// <summary>
		/// The engine's own work for this component each frame (animation, sound, movement).
		/// </summary>
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		internal Transform Root { get { return parent == null ? this : parent.Root; } }

		/// <summary>
		/// Keeps the local position, so a builder can place children relative to their parent.
		/// </summary>
		public void SetParent(Transform p)
		{
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = p;
			if (p != null)
			{
				p.children.Add(this);
			}
		}

		/// <summary>
		/// Moves along the object's own rotated axes.
		/// </summary>
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}
}
