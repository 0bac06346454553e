/*
 * Builds the menu and race scenes in code and registers their builders with Host by name. Small
 * factories make a named object at a position relative to its parent, then add a collider, button,
 * text, sprite, switch or scroller to it. The two scene builders call these factories and fill the
 * public fields of the game's controllers with what they made, so the scripts find the objects
 * they look up. The tests click, drag and find these objects by their names, positions and sizes,
 * so renaming or moving one changes what the tests reach. In the race scene, the objects made
 * while Host.MakingPrefabs is true become templates handed to Game_Control and the other spawners.
 */
using UnityEngine;

/// <summary>
/// The host's part: the two scenes built in code, with the objects, children, components and
/// field values that the scripts look up. Art is left blank.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Menu is registered first and Main second. This is the same order as the scene numbers on the
	/// builders below, and the tests use Application.LoadLevel(0) for the menu and LoadLevel(1) for
	/// the race.
	/// </summary>
	public static void Register()
	{
		Host.Register("Menu", MenuScene);
		Host.Register("Main", MainScene);
	}

	/// <summary>
	/// The position is set after SetParent, so x, y and z are offsets from the parent. For example,
	/// "Vehicle 3" sits 18 units along its strip. With a null parent the object is a root, and
	/// local and world positions are the same.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The box is centred on the object's origin unless the caller moves its offset afterwards, as
	/// the vehicle strip does.
	/// </summary>
	static BoxCollider2D Box(GameObject go, float width, float height)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	/// <summary>
	/// Every button gets the same 1.6 by 0.8 box, which is the area the tests hit when they click a
	/// button by name.
	/// </summary>
	static Button MakeButton(string name, Transform parent, float x, float y, float z = 0)
	{
		GameObject go = Make(name, parent, x, y, z);
		Box(go, 1.6f, 0.8f);
		return go.AddComponent<Button>();
	}

	static TextMesh Text(string name, Transform parent, float x, float y, string text)
	{
		TextMesh t = Make(name, parent, x, y).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Only width and height are used; the z of the size is always 0.
	/// </summary>
	static SpriteRenderer Sprite(GameObject go, float width, float height)
	{
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		sprite.size = new Vector3(width, height, 0);
		return sprite;
	}

	/// <summary>
	/// The camera is a root object at z -10. Its orthographic size is half the visible height, so
	/// the menu's size 6 shows 12 units, the same spacing as the menu's three screens. The race's
	/// size 10 shows 20 units.
	/// </summary>
	static void MainCamera(float size)
	{
		Make("Main Camera", null, 0, 0, -10).AddComponent<Camera>().orthographicSize = size;
	}

	/// <summary>
	/// Clip names are numbered from 1, so Clips("Laugh", 2) gives "Laugh 1" and "Laugh 2", each 1
	/// long. A count of 0 gives an empty array.
	/// </summary>
	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
		{
			clips[i] = new AudioClip(name + " " + (i + 1), 1);
		}
		return clips;
	}

	/// <summary>
	/// The knob starts at x -1.2, near the left end of the 2.8-wide box, whose half width is 1.4.
	/// </summary>
	static Switch MakeSwitch(string name, Transform parent, float y)
	{
		GameObject go = Make(name, parent, 0, y);
		Box(go, 2.8f, 0.8f);
		Make(name + " knob", go.transform, -1.2f, 0);
		return go.AddComponent<Switch>();
	}

	/// <summary>
	/// The box is slightly larger than the 2-wide track sprite, and the bar starts at the centre.
	/// The menu tests read a press at the centre as 0.5 and a long drag to the right as 1, with max
	/// set to 100.
	/// </summary>
	static Scroller MakeScroller(string name, Transform parent, float y)
	{
		GameObject go = Make(name, parent, 0, y);
		Box(go, 2.2f, 0.6f);
		Sprite(go, 2, 0.4f);
		Make(name + " bar", go.transform, 0, 0);
		Scroller scroller = go.AddComponent<Scroller>();
		scroller.max = 100;
		return scroller;
	}

	/// <summary>
	/// Scene 0: the global object, the menu container with its Main (y 0), Options (y -12) and
	/// Single (y 12) screens, the links, the reward offer and the swipe object.
	/// </summary>
	static void MenuScene()
	{
		MainCamera(6);

		// The two sources are added in a fixed order. The tests read the sound volume from the
		// first source and the music volume from the second, so swapping them swaps the volumes.
		GameObject global = Make("Global", null, 0, 0);
		global.AddComponent<AudioSource>();
		global.AddComponent<AudioSource>();
		Sounds_Controller sounds = global.AddComponent<Sounds_Controller>();
		sounds.Laugh = Clips("Laugh", 2);
		sounds.Hit = Clips("Hit", 2);
		sounds.Screech = Clips("Screech", 2);
		sounds.Bulp = new AudioClip("Bulp", 1);
		sounds.Buy = new AudioClip("Buy", 1);
		sounds.Button = new AudioClip("Button", 1);
		sounds.Crash = new AudioClip("Crash", 1);
		// The order is race intro, race loop, menu intro, menu loop. The lengths matter: the menu
		// test waits 4.1 seconds, just past the 4-second menu intro, and then expects the menu
		// loop.
		sounds.MusicLoop = new[] { new AudioClip("Race intro", 6), new AudioClip("Race loop", 60), new AudioClip("Menu intro", 4), new AudioClip("Menu loop", 60) };
		global.AddComponent<Achievement_Controller>();
		global.AddComponent<Reporter>();
		global.AddComponent<ReporterGUI>();
		global.AddComponent<Global_Controller>();

		GameObject menu = Make("Menu", null, 0, 0);
		Transform m = menu.transform;
		Menu_Controller controller = menu.AddComponent<Menu_Controller>();
		controller.ButtonSinglePlayer = MakeButton("Single player", m, 0, 1.5f);
		controller.ButtonOptions = MakeButton("Options", m, 0, 0.3f);
		controller.ButtonFacebook = MakeButton("Facebook", m, -1.5f, -1.5f);
		controller.ButtonRate = MakeButton("Rate", m, 1.5f, -1.5f);
		// Box returns the collider, so .gameObject reaches the page-link object to add its script.
		// The box gives that object an area the tests can click.
		Box(Make("Facebook page", m, -1.5f, -3), 1.6f, 0.8f).gameObject.AddComponent<loadFacebook>();

		SomethingForController reward = menu.AddComponent<SomethingForController>();
		reward.game = Games.goblin_racer;
		reward.cashValue = 1000;
		reward.SomethingForButton = MakeButton("Reward", m, 1.5f, -3);
		// The 20 by 20 blocker sits at z -2, in front of the menu buttons at z 0 and behind the
		// reward window at z -3. It covers the whole 12-unit-tall view and stays off until the
		// offer opens.
		reward.SomethingForCollider = Box(Make("Reward blocker", m, 0, 0, -2), 20, 20).gameObject;
		reward.SomethingForCollider.SetActive(false);
		reward.SomethingForWindow = Make("Reward window", m, 0, 0, -3);
		Transform window = reward.SomethingForWindow.transform;
		Text("Reward offer", window, 0, 1.5f, "Rate and like us for 1000 coins");
		Button rate = MakeButton("Reward rate", window, -1, 0, -1);
		// The window's three buttons call the reward controller's methods through onMouseClick,
		// set here rather than in the controller. Rate and like also keep their GameObjects, so
		// the controller can remove them one at a time.
		rate.onMouseClick += reward.OpenRate;
		reward.RateButtonGameObject = rate.gameObject;
		Button like = MakeButton("Reward like", window, 1, 0, -1);
		like.onMouseClick += reward.OpenLike;
		reward.LikeButtonGameObject = like.gameObject;
		MakeButton("Reward close", window, 0, -1.5f, -1).onMouseClick += reward.HideSomethingForWindow;
		// The window is hidden only after its children are built. Hiding the parent hides the
		// offer text and all three buttons with it.
		reward.SomethingForWindow.SetActive(false);

		// The swipe object is a root at z 5. The menu tests see it stop at x 15 and x -15.
		Make("Clouds", null, 0, 0, 5).AddComponent<SwipeControl>();

		// Screens lie opposite to where the menu container moves. With the container at y 12 the
		// options screen (y -12) is at world y 0, and with the container at -12 the single-player
		// screen is shown.
		Transform options = Make("Options screen", m, 0, -12).transform;
		controller.MusicScroller = MakeScroller("Music", options, 2);
		controller.SoundsScroller = MakeScroller("Sound", options, 0.8f);
		controller.VibrationsSwitch = MakeSwitch("Vibration", options, -0.6f);
		controller.ControlSwitch = MakeSwitch("Control", options, -1.8f);
		Button optionsBack = MakeButton("Options back", options, 0, -4);

		Transform single = Make("Single screen", m, 0, 12).transform;
		GameObject strip = Make("Vehicles", single, 0, 0);
		// The 36-wide box is offset by 12, so it spans x -6 to 30. That covers the vehicles at 0
		// to 24 (each 2.5 wide) at their height of 3.5, so a drag anywhere on the strip lands on
		// its collider.
		Box(strip, 36, 2).offset = new Vector2(12, 3.5f);
		for (int i = 0; i < 5; i++)
		{
			GameObject vehicle = Make("Vehicle " + i, strip.transform, 6 * i, 3.5f, 1);
			Box(vehicle, 2.5f, 1.5f);
			Sprite(Make("Body", vehicle.transform, 0, 0), 2.5f, 1.5f);
			// Each vehicle's child 0 is "Body" and child 1 is "Lock". The purchase test checks
			// GetChild(1) to see that the lock is gone. The price text starts empty and is filled
			// by the scripts.
			Text("Price", Make("Lock", vehicle.transform, 0, 0, -0.1f).transform, 0, -0.5f, "");
		}
		Vehicle_Selector selector = strip.AddComponent<Vehicle_Selector>();
		// 0 and 24 are the x positions of the first and last of the five vehicles, which are
		// placed 6 apart.
		selector.Bounds = new Vector2(0, 24);
		// One-pixel textures and empty styles are enough for the selector's GUI to draw with no
		// art.
		selector.Pixel = new Texture2D(1, 1);
		selector.Coin = new Texture2D(1, 1);
		selector.ButtonStyle = new GUIStyle();
		selector.TextStyle = new GUIStyle();
		selector.WindowStyle = new GUIStyle();
		// Row i is at local y -0.8·i under Stats at y 0.8, so rows sit at 0.8, 0 and -0.8. This
		// matches the y of each row's upgrade button, made in the same pass.
		selector.Stats = Make("Stats", single, -0.8f, 0.8f).transform;
		string[] stats = { "Engine", "Fuel tank", "Tires" };
		selector.Upgrades = new Button[3];
		for (int i = 0; i < 3; i++)
		{
			Transform row = Make(stats[i], selector.Stats, 0, -0.8f * i).transform;
			for (int j = 0; j < 10; j++)
			{
				// Ten 0.2-wide segments step by 0.25 from x -1.5 to 0.75, one for each stat level.
				Sprite(Make("Segment " + j, row, -1.5f + 0.25f * j, 0), 0.2f, 0.4f);
			}
			Text("Price", row, 1.4f, 0, "");
			// The names become "Upgrade engine", "Upgrade fuel tank" and "Upgrade tires". The
			// index i is also the stat number, so the saved Vehicle0Stat1 is the fuel tank.
			selector.Upgrades[i] = MakeButton("Upgrade " + stats[i].ToLower(), single, 2.6f, 0.8f - 0.8f * i);
		}
		selector.Cash = Text("Cash", single, 0, 5.2f, "");
		// Under the shop's window, so the click that opens the shop is not taken for a tap outside it.
		selector.CashButton = MakeButton("Cash button", single, -1.8f, -2.3f);
		// The order is options back first, single-player back second.
		controller.BackButtons = new[] { optionsBack, MakeButton("Single back", single, -2.6f, 5.2f) };
	}

	/// <summary>
	/// Scene 1: the race, with its prefabs made outside the scene.
	/// </summary>
	static void MainScene()
	{
		MainCamera(10);

		// Everything made until the flag is cleared is a template, not a scene object. The flag
		// must be false again before the Game object, or the scene's own objects would be made as
		// templates too.
		Host.MakingPrefabs = true;
		// There are five players, as many as the vehicles on the menu strip.
		GameObject[] players = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			players[i] = Make("Player " + i, null, 0, 0);
			players[i].tag = "Player";
			players[i].AddComponent<Player>();
			players[i].AddComponent<Rigidbody2D>().drag = 3;
			Box(players[i], 1, 2);
			players[i].AddComponent<Animator>();
			players[i].AddComponent<AudioSource>().clip = new AudioClip("Engine", 1);
			// The two trails sit at the rear corners of the 1 by 2 box: x ±0.4, and y -1 (half its
			// height). The exhaust sits just behind them at -1.2.
			foreach (float x in new[] { -0.4f, 0.4f })
			{
				GameObject trail = Make("Trail", players[i].transform, x, -1);
				trail.AddComponent<TrailRenderer>();
				trail.AddComponent<SetTrialRenderLayerOrder>();
			}
			Make("Exhaust", players[i].transform, 0, -1.2f).AddComponent<ParticleSystem>();
		}
		GameObject[] cars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Indexes 0–2 are 1 by 2 cars and 3–4 are 1.2 by 3.5 trucks, split the same way when
			// handed to Game_Control. All five are tagged "Car", so traffic counts include trucks.
			cars[i] = Make(i < 3 ? "Car" : "Truck", null, 0, 0);
			cars[i].tag = "Car";
			cars[i].AddComponent<Car>();
			cars[i].AddComponent<Rigidbody2D>().drag = 3;
			Box(cars[i], i < 3 ? 1 : 1.2f, i < 3 ? 2 : 3.5f);
		}
		GameObject explosion = Make("Explosion", null, 0, 0);
		explosion.AddComponent<Explosion>();
		Animator blast = explosion.AddComponent<Animator>();
		// The explosion's animator has two states, Explode followed by End. The race test sees the
		// explosion object gone 1.5 seconds after a crash.
		blast.AddState("Explode", 1, "End");
		blast.AddState("End", 0, null);
		GameObject arrow = Make("Warning arrow", null, 0, 0);
		arrow.AddComponent<Warning>();
		Sprite(arrow, 1, 1);
		Host.MakingPrefabs = false;

		GameObject game = Make("Game", null, 0, 0);
		Game_Control control = game.AddComponent<Game_Control>();
		control.PlayerPrefabs = players;
		control.CarPrefabs = new[] { cars[0], cars[1], cars[2] };
		control.TruckPrefabs = new[] { cars[3], cars[4] };
		// The background is a root at z 5. The race test expects its y to stay between about -22
		// and 0.
		control.Background = Make("Background", null, 0, 0, 5).transform;
		Make("Bonus", game.transform, 0, 4, -4).AddComponent<TypogenicText>();
		control.pointsStyle = new GUIStyle();
		control.timerStyle = new GUIStyle();
		control.warningStyle = new GUIStyle();

		// The summary's buttons sit at local z -0.5, in front of its texts.
		GameObject summary = Make("Summary", null, 0, 0, -10.5f);
		Summary panel = summary.AddComponent<Summary>();
		summary.AddComponent<Animator>().AddState("Summary", 0, null);
		Transform values = Make("Values", summary.transform, 0, 0).transform;
		string[] names = { "Score", "Cash", "High score", "Best combo", "Distance" };
		for (int i = 0; i < 5; i++)
		{
			// The value texts sit at y 4 down to 0 in the order of names; the tests find them by
			// these names.
			Text(names[i], values, 1, 4 - i, "");
		}
		panel.Buttons = new[] { MakeButton("Summary back", summary.transform, -1.5f, -3, -0.5f), MakeButton("Summary restart", summary.transform, 1.5f, -3, -0.5f) };
		Text("Title", summary.transform, 0, 6, "Summary");
		// Both end messages are made hidden at the same spot. The race tests find "Crashed" or
		// "Out of fuel" only after a run ends that way.
		Text("Crashed", summary.transform, 0, -1.5f, "You crashed!").gameObject.SetActive(false);
		Text("Out of fuel", summary.transform, 0, -1.5f, "Out of fuel!").gameObject.SetActive(false);
		control._Summary = panel;

		control.Explosions = Make("Explosions", null, 0, 0).AddComponent<Explosion_Controller>();
		control.Explosions.Explosion = explosion;

		GameObject combo = Make("Combo", null, 0, 6, -4);
		control._Combo = combo.AddComponent<Combo>();
		combo.AddComponent<TypogenicText>();
		combo.AddComponent<Animator>();

		// The help object is built hidden. The race test shows it only on a first race, without a
		// saved FirstTime.
		GameObject help = Make("Help", null, 13, 0);
		control.HelpWindow = help.AddComponent<Help>();
		Text("Help text", help.transform, 0, 0, "");
		control.HelpWindow.Arrow = Make("Arrow", help.transform, 0, 0).transform;
		control.HelpWindow.Touch = Make("Touch", help.transform, 0, -3).transform;
		control.HelpWindow.Gyro = Make("Gyro", help.transform, 0, -3).transform;
		help.SetActive(false);

		// In the top-right corner of the race view: with half-height 10, the 1 by 1 box reaches y
		// 9.8 and stays inside the view.
		GameObject pause = Make("Pause", null, 4.6f, 9.3f, -6);
		Box(pause, 1, 1);
		Pause pausing = pause.AddComponent<Pause>();
		pausing.PauseButton = pause.AddComponent<Button>();
		// The play sign starts hidden and the pause sign shown. The race test finds "Play sign"
		// once the game is paused.
		Make("Play sign", pause.transform, 0, 0).SetActive(false);
		Make("Pause sign", pause.transform, 0, 0);
		pausing.PauseWindowTransform = Make("Pause window", null, 13, 0).transform;
		Text("Paused", pausing.PauseWindowTransform, 0, 2, "Paused");
		pausing.BackButton = MakeButton("Pause back", pausing.PauseWindowTransform, -2, -2, -1);
		pausing.RestartButton = MakeButton("Pause restart", pausing.PauseWindowTransform, 0, -2, -1);
		pausing.PlayButton = MakeButton("Pause play", pausing.PauseWindowTransform, 2, -2, -1);

		Transform dashboard = Make("Dashboard", null, 0, 0).transform;
		Text("Points", dashboard, 1, -1, "");
		Text("Distance", dashboard, 1, -2, "");
		foreach (string part in new[] { "Speed needle", "Fuel needle", "Speedometer", "Fuel gauge", "Low fuel" })
		{
			Make(part, dashboard, 2, -3);
		}
		dashboard.gameObject.AddComponent<Dashboard>();

		GameObject warnings = Make("Warnings", null, 0, 8.5f, -4);
		Sprite(warnings, 10, 1);
		// The arrow handed over here is the template made among the prefabs above, not a scene
		// object.
		warnings.AddComponent<Warning_Controller>()._Warning = arrow;

		ROG rog = Make("ROG", null, 0, 0).AddComponent<ROG>();
		// Two fuel tanks start at y -20 with trigger boxes. In the fuel test a tank the player
		// touches moves to y -15.
		rog.Objects = new StaticObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject tank = Make("Fuel tank", null, 0, -20, 0.05f);
			Box(tank, 0.8f, 0.8f).isTrigger = true;
			rog.Objects[i] = tank.AddComponent<StaticObject>();
			rog.Objects[i].Type = ObjectType.Fuel;
		}
	}
}
