using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as examples/Play does: a fresh engine, the game's statics as at
/// launch, an empty save unless the test prepares one, and scene 0.
/// </summary>
public abstract class Play : IDisposable
{
	protected StringWriter Printed = new StringWriter();
	protected string Prefs = Path.GetTempFileName();

	/// <summary>
	/// Starts from a save holding these lines (type, key, value), as a prepared save file.
	/// </summary>
	protected void Start(params string[] saved)
	{
		File.WriteAllLines(Prefs, Array.ConvertAll(saved, s => s.Replace(' ', '\t')));
		Global_Controller.Instance = false;
		Global_Controller.Menu_State = MenuState.Main;
		Global_Controller.Player_Car = 0;
		Menu_Controller.Enabled = true;
		Vehicle_Selector.waiting = false;
		Game_Control.Paused = false;
		Pause.IsPaused = false;
		Printed = new StringWriter();
		Host.Out = Printed;
		Host.Reset(Prefs, 1);
		Scenes.Register();
		Host.Load(0);
		Host.Frame();
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			Commands.Do(line);
		}
	}

	protected static T Find<T>(string name) where T : class
	{
		return Host.Find(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Find<TextMesh>(name).text;
	}

	protected static bool Drawn(string what)
	{
		return Array.IndexOf(Host.Drawn, what) >= 0;
	}

	/// <summary>
	/// From the menu to the race with the first vehicle, help already seen unless asked.
	/// </summary>
	protected void Race(params string[] saved)
	{
		Start(saved);
		Do("click Single player", "wait 1", "click Vehicle 0");
	}

	public void Dispose()
	{
		Host.Out = Console.Out;
		File.Delete(Prefs);
		Assert.True(Host.Errors == 0, Printed.ToString());
	}
}
