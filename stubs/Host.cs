// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs for the game's
// scripts, and the host's side of it (scenes, input, what is printed). Unity can't be had here;
// examples/Play and the tests drive the game through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Where the engine prints what would be heard or shown: logs, sounds, pages, scene loads.
		/// </summary>
		public static TextWriter Out = Console.Out;
		/// <summary>
		/// While set, new game objects are prefabs: kept outside any scene, they get no messages.
		/// </summary>
		public static bool MakingPrefabs;
		public static bool Running { get; private set; }
		public static int Errors { get; private set; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static int defer;
		internal static int level = -1, pendingLoad = -1;
		internal static List<string> sceneNames = new List<string>();
		static List<Action> scenes = new List<Action>();
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static GameObject pressed, hovered;

		public static void Print(string line) { Out.WriteLine(line); }

		/// <summary>
		/// Starts a new run: no scenes, no objects, time at zero, saved settings read from prefsPath.
		/// </summary>
		public static void Reset(string prefsPath, int seed)
		{
			objects.Clear();
			components.Clear();
			scenes.Clear();
			sceneNames.Clear();
			level = pendingLoad = -1;
			defer = Errors = 0;
			pressed = hovered = null;
			Time.time = 0;
			Time.timeScale = 1;
			Random.InitState(seed);
			Input.Reset();
			GUIUtility.hotControl = 0;
			AudioListener.pause = false;
			Physics2D.touching.Clear();
			Debug.lines.Clear();
			PlayerPrefs.Load(prefsPath);
			Running = true;
		}

		public static void Register(string name, Action build)
		{
			sceneNames.Add(name);
			scenes.Add(build);
		}

		/// <summary>
		/// Replaces the scene now: objects not kept by DontDestroyOnLoad go, the new scene is built
		/// and woken, and the kept objects get OnLevelWasLoaded.
		/// </summary>
		public static void Load(int index)
		{
			foreach (GameObject go in objects)
			{
				if (!go.prefab && !go.transform.Root.gameObject.keep)
				{
					go.destroyed = true;
				}
			}
			RemoveDestroyed();
			List<Component> kept = new List<Component>(components);
			level = index;
			Print("scene: " + sceneNames[index]);
			defer++;
			scenes[index]();
			defer--;
			AwakeActive();
			foreach (Component c in kept)
			{
				Send(c, "OnLevelWasLoaded", index);
			}
		}

		/// <summary>
		/// One frame of 1/60 s of game time: Start, mouse messages, Update, the engine's own
		/// work, 2D overlaps, OnGUI, then removals and a requested scene load.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			for (int i = 0; i < components.Count; i++)
			{
				if (components[i] is MonoBehaviour mb && !mb.started && Live(mb))
				{
					mb.started = true;
					Send(mb, "Start");
				}
			}
			Mouse();
			int count = components.Count;
			for (int i = 0; i < count; i++)
			{
				if (components[i] is MonoBehaviour mb && mb.started && Live(mb))
				{
					Send(mb, "Update");
				}
			}
			foreach (Component c in components.ToArray())
			{
				if (c.gameObject.activeInHierarchy)
				{
					c.Tick();
				}
			}
			Physics2D.Step();
			GUI.drawn.Clear();
			GUI.id = 0;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.started && Live(mb))
				{
					GUI.matrix = Matrix4x4.identity;
					GUI.color = Color.white;
					Send(mb, "OnGUI");
				}
			}
			if (Input.GetMouseButtonUp(0))
			{
				GUIUtility.hotControl = 0;
			}
			Input.EndFrame();
			foreach (GameObject go in objects)
			{
				if (go.Dying)
				{
					go.destroyed = true;
				}
			}
			RemoveDestroyed();
			if (pendingLoad >= 0)
			{
				int index = pendingLoad;
				pendingLoad = -1;
				Load(index);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60) && Running; i++)
			{
				Frame();
			}
		}

		/// <summary>
		/// The app loses or regains focus: OnApplicationPause reaches the active scripts.
		/// </summary>
		public static void Focus(bool focused)
		{
			SendAll("OnApplicationPause", !focused);
		}

		internal static void Quit()
		{
			SendAll("OnApplicationQuit");
			PlayerPrefs.Save();
			Running = false;
		}

		/// <summary>
		/// The first active object in the scene with this name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in objects)
			{
				if (!go.prefab && go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] Scene
		{
			get { return objects.FindAll(go => !go.prefab).ToArray(); }
		}

		public static string SceneName { get { return sceneNames[level]; } }

		/// <summary>
		/// What the GUI drew in the last frame, one line a call.
		/// </summary>
		public static string[] Drawn { get { return GUI.drawn.ToArray(); } }

		internal static void Added(Component c)
		{
			if (!c.gameObject.prefab)
			{
				components.Add(c);
				AwakeActive();
			}
		}

		internal static void AwakeActive()
		{
			if (defer > 0)
			{
				return;
			}
			for (int i = 0; i < components.Count; i++)
			{
				if (components[i] is MonoBehaviour mb && !mb.awoken && Live(mb))
				{
					mb.awoken = true;
					Send(mb, "Awake");
				}
			}
		}

		static bool Live(MonoBehaviour mb)
		{
			return mb.enabled && !mb.gameObject.Dying && mb.gameObject.activeInHierarchy;
		}

		static void RemoveDestroyed()
		{
			foreach (GameObject go in objects)
			{
				if (go.destroyed && go.transform.parent != null && !go.transform.parent.gameObject.destroyed)
				{
					go.transform.SetParent(null);
				}
			}
			objects.RemoveAll(go => go.destroyed);
			components.RemoveAll(c => c.gameObject.destroyed);
		}

		internal static void SendAll(string message, params object[] args)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb && Live(mb))
				{
					Send(mb, message, args);
				}
			}
		}

		internal static void SendTo(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && Live(mb))
				{
					Send(mb, message, args);
				}
			}
		}

		/// <summary>
		/// Calls the message by name, private ones included, as Unity does; an exception is logged
		/// and the loop goes on.
		/// </summary>
		static void Send(Component c, string message, params object[] args)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == message && m.GetParameters().Length == args.Length)
						{
							method = m;
						}
					}
				}
				messages[key] = method;
			}
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(c, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Errors++;
				Print("exception: " + e.InnerException);
			}
		}

		/// <summary>
		/// A press over a collider goes to the nearest one's object; drags and the release go to
		/// that object; leaving a collider sends OnMouseExit.
		/// </summary>
		static void Mouse()
		{
			Camera cam = Camera.main;
			GameObject over = null;
			if (cam != null)
			{
				Collider2D[] under = Physics2D.OverlapPointAll(cam.ScreenToWorldPoint(Input.mousePosition));
				over = under.Length > 0 ? under[0].gameObject : null;
			}
			if (hovered != null && hovered != over)
			{
				SendTo(hovered, "OnMouseExit");
			}
			hovered = over;
			if (Input.GetMouseButtonDown(0))
			{
				pressed = over;
				if (over != null)
				{
					SendTo(over, "OnMouseDown");
				}
			}
			else if (Input.GetMouseButton(0) && pressed != null)
			{
				SendTo(pressed, "OnMouseDrag");
			}
			if (Input.GetMouseButtonUp(0) && pressed != null)
			{
				SendTo(pressed, "OnMouseUp");
				pressed = null;
			}
		}
	}
}
