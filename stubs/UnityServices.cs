// Stand-in for the Unity engine (UnityEngine): time, random numbers, input, screen, camera,
// application, logging, saved settings and the phone's vibration. Unity can't be had here; the
// host (examples/Play, the tests) sets the input, and what a phone would do is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// Unlike Unity, whose float Range can return max itself, NextDouble stays below 1 here, so
		/// max is never returned.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public enum KeyCode { A, D, S, W, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public class Gyroscope
	{
		public bool enabled;
	}

	/// <summary>
	/// The host sets what is held; a key or button is down or up only on the frame of the change.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static bool mouseBefore;
		public static bool MouseHeld;
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Gyroscope gyro = new Gyroscope();
		public static Touch[] touches = new Touch[0];

		public static void Hold(KeyCode key, bool down)
		{
			if (down)
			{
				held.Add(key);
			}
			else
			{
				held.Remove(key);
			}
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked here, so the right and middle buttons always read as up, while
		/// Unity reports them.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && MouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && MouseHeld && !mouseBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !MouseHeld && mouseBefore; }

		internal static void EndFrame()
		{
			before = new HashSet<KeyCode>(held);
			mouseBefore = MouseHeld;
		}

		internal static void Reset()
		{
			held.Clear();
			before.Clear();
			MouseHeld = mouseBefore = false;
			mousePosition = acceleration = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The stub fixes a 414 by 736 portrait size, while Unity reports the real display
		/// resolution.
		/// </summary>
		public static int width = 414;
		public static int height = 736;
		public static int sleepTimeout;
	}

	/// <summary>
	/// Orthographic: a pixel maps to the world through the camera's place and size.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				// The stub takes the first camera on an active object and ignores the MainCamera
				// tag and the camera's enabled flag, both of which Unity's Camera.main requires.
				foreach (Component c in Host.components)
				{
					if (c is Camera cam && cam.gameObject.activeInHierarchy)
					{
						return cam;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Unlike Unity, the stub ignores the camera's rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float half = orthographicSize, aspect = (float)Screen.width / Screen.height;
			Vector3 at = transform.position;
			return new Vector3(at.x + (p.x / Screen.width * 2 - 1) * half * aspect, at.y + (p.y / Screen.height * 2 - 1) * half, at.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float half = orthographicSize, aspect = (float)Screen.width / Screen.height;
			Vector3 at = transform.position;
			return new Vector3(((p.x - at.x) / (half * aspect) + 1) / 2 * Screen.width, ((p.y - at.y) / half + 1) / 2 * Screen.height, p.z - at.z);
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel { get { return Host.level; } }
		public static void LoadLevel(int index) { Host.pendingLoad = index; }
		public static void LoadLevel(string name) { Host.pendingLoad = Host.sceneNames.IndexOf(name); }
		/// <summary>
		/// Sends OnApplicationQuit, saves the settings and ends the loop.
		/// </summary>
		public static void Quit() { Host.Quit(); }
		public static void OpenURL(string url) { Host.Print("open page: " + url); }
	}

	public static class Debug
	{
		internal static List<string> lines = new List<string>();

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("error: " + message); }

		static void Write(string line)
		{
			lines.Add(line);
			if (lines.Count > 100)
			{
				lines.RemoveAt(0);
			}
			Host.Print("log: " + line);
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Host.Print("the phone vibrates"); }
	}

	/// <summary>
	/// Kept in a plain text file, one setting a line: type, key and value, tab separated.
	/// </summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Load(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 3)
					{
						values[parts[1]] = parts[0] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : float.Parse(parts[2], CultureInfo.InvariantCulture);
					}
				}
			}
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				lines.Add((kv.Value is int ? "int" : "float") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}
	}
}
