using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: plays the host's part. It registers the scenes, loads scene 0 and reads one command
/// a line from stdin. The saved settings' file is the first argument (PlayerPrefs.txt if none).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Reset(args.Length > 0 ? args[0] : "PlayerPrefs.txt", Environment.TickCount);
		Scenes.Register();
		Host.Load(0);
		string line;
		while (Host.Running && (line = Console.ReadLine()) != null)
		{
			Commands.Do(line);
		}
		if (Host.Running)
		{
			Application.Quit();
		}
	}
}

/// <summary>
/// The typed commands: wait, click, drag, key, hold, tilt, swipe, focus, show and quit.
/// </summary>
public static class Commands
{
	public static void Do(string line)
	{
		string[] w = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
		{
			return;
		}
		float x, y;
		switch (w[0])
		{
			case "wait":
				Host.Run(Number(w[1]));
				break;
			case "click":
				Vector3 at = w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
					? new Vector3(x, y) : Place(string.Join(" ", w, 1, w.Length - 1));
				Drag(at, at, 0);
				break;
			case "drag":
				Drag(Point(w, 1), Point(w, 3), 10);
				break;
			case "key":
			case "hold":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				Input.Hold(key, true);
				Host.Run(w[0] == "key" ? 1 / 60f : Number(w[2]));
				Input.Hold(key, false);
				Host.Frame();
				break;
			case "tilt":
				Input.acceleration = Point(w, 1);
				break;
			case "swipe":
				Swipe(Point(w, 1), Point(w, 3));
				break;
			case "focus":
				Host.Focus(w[1] == "on");
				break;
			case "show":
				Show();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Host.Print("unknown command: " + line);
				break;
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static Vector3 Point(string[] w, int i)
	{
		return new Vector3(Number(w[i]), Number(w[i + 1]));
	}

	/// <summary>
	/// An active object's place on the screen: its collider's centre, or its position.
	/// </summary>
	static Vector3 Place(string name)
	{
		GameObject go = Host.Find(name);
		if (go == null)
		{
			Host.Print("no active object named " + name);
			return new Vector3(-1, -1);
		}
		BoxCollider2D box = go.GetComponent<BoxCollider2D>();
		return Camera.main.WorldToScreenPoint(go.transform.position + (box != null ? (Vector3)box.offset : Vector3.zero));
	}

	/// <summary>
	/// Presses at from, moves to to over the given frames, releases, one frame more.
	/// </summary>
	static void Drag(Vector3 from, Vector3 to, int steps)
	{
		Input.mousePosition = from;
		Input.MouseHeld = true;
		Host.Frame();
		for (int i = 1; i <= steps; i++)
		{
			Input.mousePosition = from + (to - from) * ((float)i / steps);
			Host.Frame();
		}
		Input.MouseHeld = false;
		Host.Frame();
	}

	static void Swipe(Vector3 from, Vector3 to)
	{
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = from } };
		Host.Frame();
		for (int i = 1; i <= 10; i++)
		{
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = from + (to - from) * (i / 10f) } };
			Host.Frame();
		}
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = to } };
		Host.Frame();
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Prints the scene, each active text on the screen with its object's name, and the GUI drawn
	/// last frame.
	/// </summary>
	static void Show()
	{
		Host.Print("screen: " + Host.SceneName);
		foreach (GameObject go in Host.Scene)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
			if (go.activeInHierarchy && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
			{
				foreach (TextMesh t in go.GetComponents<TextMesh>())
				{
					Host.Print("  text " + go.name + ": " + t.text.Trim().Replace("\n", " / "));
				}
				foreach (TypogenicText t in go.GetComponents<TypogenicText>())
				{
					Host.Print("  text " + go.name + ": " + t.Text.Trim().Replace("\n", " / "));
				}
			}
		}
		foreach (string drawn in Host.Drawn)
		{
			if (drawn != "texture")
			{
				Host.Print("  gui " + drawn);
			}
		}
	}
}
