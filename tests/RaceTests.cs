/*
 * Runs races in the Main scene through Play's helpers and checks speed, steering, crashes,
 * bonuses, fuel, pause, help and the summary. QuietRace reaches top speed with no traffic. Place
 * and Ram put instances of Game_Control's first car prefab on the road and step Host one frame at
 * a time, so a collision lands between two checks. Most tests save FirstTime 1 so the help dialogs
 * stay away; HelpStepsThroughItsDialogsOnTheFirstRaceOnly leaves it out to see them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	static Transform Player { get { return Game_Control._Player.transform; } }

	static GameObject[] Traffic()
	{
		// Trucks are tagged "Car" too, so they are counted.
		return Array.FindAll(Host.Scene, go => go.tag == "Car");
	}

	/// <summary>
	/// A race with no more traffic than the test places itself, past the countdown, with a fuel
	/// tank upgraded to last 40 s.
	/// </summary>
	void QuietRace(params string[] saved)
	{
		// Fuel tank stat 5 is its maximum and is added to whatever the caller saves.
		Race(saved.Concat(new[] { "int Vehicle0Stat1 5" }).ToArray());
		Find<Game_Control>("Game").Difficulty = 1e9f;
		// The countdown shows "3" at 0.1 s, so 3.1 s is just past it. The cars spawned by then are
		// removed, and 5 more seconds bring the speed to its top.
		Do("wait 3.1");
		ClearTraffic();
		Do("wait 5");
	}

	static void ClearTraffic()
	{
		foreach (GameObject car in Traffic())
		{
			UnityEngine.Object.Destroy(car);
		}
	}

	/// <summary>
	/// One of Game_Control's cars, placed on the road.
	/// </summary>
	static Car Place(float x, float y)
	{
		GameObject prefab = Global_Controller.Game_Controller.CarPrefabs[0];
		return ((GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity)).GetComponent<Car>();
	}

	/// <summary>
	/// A car started on the road, then put at a place where it touches what is there.
	/// </summary>
	static Car Ram(Vector3 at)
	{
		// The car runs one frame on the road first, then is moved to the touching spot and run one
		// more frame.
		Car car = Place(6.15f, -8);
		Host.Frame();
		car.transform.position = at;
		Host.Frame();
		return car;
	}

	[Fact]
	public void RaceCountsDownSpawnsTrafficAndSpeedsUp()
	{
		Race("int FirstTime 1");
		Do("wait 0.1");
		Assert.True(Drawn("label: 3"));
		Do("wait 3");
		Assert.NotEmpty(Traffic());
		Do("wait 5");
		Assert.Equal(Game_Control.MaxSpeed, Game_Control.Speed);
		// Top speed is 0.4, checked to five decimal places.
		Assert.Equal(0.4f, Game_Control.MaxSpeed, 5);
		foreach (GameObject truck in Array.FindAll(Traffic(), go => go.name == "Truck"))
		{
			// Trucks appear only beyond x 3.5.
			Assert.True(truck.transform.position.x > 3.5f);
		}
		float points = float.Parse(Text("Points")), distance = float.Parse(Text("Distance")), cash = Global_Controller.Cash;
		Do("wait 1");
		Assert.True(float.Parse(Text("Points")) > points && float.Parse(Text("Distance")) > distance && Global_Controller.Cash > cash);
		Assert.NotEqual(Quaternion.identity, Host.Find("Speed needle").transform.rotation);
		Assert.InRange(Host.Find("Background").transform.position.y, -21.6f - 0.4f, 0);
	}

	[Fact]
	public void KeysMouseAndTiltSteerAndLeavingTheRoadEndsTheRun()
	{
		QuietRace("int FirstTime 1");
		float x = Player.position.x;
		Do("hold A 0.5");
		// Holding A moves the player to smaller x. A press 2 units to its right moves it the other
		// way, and 3 seconds of D drive it off the road.
		Assert.True(Player.position.x < x);
		x = Player.position.x;
		Vector3 right = Camera.main.WorldToScreenPoint(Player.position + new Vector3(2, 0, 0));
		Do("drag " + right.x + " " + right.y + " " + right.x + " " + right.y);
		Assert.True(Player.position.x > x);
		Do("hold D 3");
		Assert.False(Game_Control.Alive);
		Start("int FirstTime 1", "int Gyroscope 1");
		// The tilt before the race is the device's rest position, and the later tilt is measured
		// against it. This one moves the player right and forward.
		Do("click Single player", "wait 1", "tilt 0 -0.5", "click Vehicle 0", "wait 3.1", "tilt 0.5 -0.3");
		x = Player.position.x;
		float y = Player.position.y;
		Do("wait 0.5");
		Assert.True(Player.position.x > x && Player.position.y > y);
	}

	[Fact]
	public void CrashesScoreCombosAndAHeadOnCrashEndsTheRun()
	{
		QuietRace("int FirstTime 1", "int Vibrations 1");
		// Two cars placed 12 ahead bring up the warning arrow.
		Place(6.15f, 12);
		Place(6.15f, 12.5f);
		Do("wait 0.05");
		Assert.NotNull(Host.Find("Warning arrow"));
		// Both boxes are 2 high, so centres 1.9 apart overlap by 0.1. That is a hit from behind
		// the car, and the next Ram is a hit from in front of the player.
		Car first = Ram(Player.position + new Vector3(0, 1.9f, 0));
		Assert.True(first.hitByPlayer);
		Ram(Player.position - new Vector3(0, 1.9f, 0));
		Do("wait 0.05");
		Assert.Equal("combo 2", Find<TypogenicText>("Combo").Text);
		// A car pushed into the first car still counts as hit by the player and raises the combo
		// to 3.
		Car pushed = Ram(first.transform.position + new Vector3(0, 1.9f, 0));
		Assert.True(pushed.hitByPlayer);
		Assert.Equal(3, Game_Control.ComboCount);
		ClearTraffic();
		Do("wait 0.5", "hold A 1.5");
		// After a move to the left lane, a car placed 6 ahead crashes head on. The run ends, with
		// an explosion, crash sound and vibration; the explosion is gone 1.5 seconds later.
		Place(Player.position.x, Player.position.y + 6);
		Do("wait 0.2");
		Assert.False(Game_Control.Alive);
		Assert.NotNull(Host.Find("Explosion"));
		Assert.Contains("sound: Crash", Printed.ToString());
		Assert.Contains("the phone vibrates", Printed.ToString());
		Do("wait 1.5");
		Assert.Null(Host.Find("Explosion"));
		Do("quit");
		Assert.Equal(3, PlayerPrefs.GetInt("BestCombo"));
	}

	[Fact]
	public void NoCollisionAndOpposingLaneBonusesAreBankedWhenTheStreakEnds()
	{
		QuietRace("int FirstTime 1");
		// Three seconds with no collision shows the no-collision bonus, and 3.2 s of A puts the
		// player in the opposing lane.
		Do("wait 3");
		TypogenicText bonus = Find<TypogenicText>("Bonus");
		Assert.StartsWith("No collision: ", bonus.Text);
		Do("hold A 3.2");
		Assert.Contains("Opposing lane: ", bonus.Text);
		float points = Game_Control.NewPoints[2];
		// Steering back and waiting banks the opposing-lane points: the label goes and
		// NewPoints[2] returns to 0. A hit then ends the no-collision streak the same way.
		Do("hold D 1.5", "wait 1.6");
		Assert.DoesNotContain("Opposing lane: ", bonus.Text);
		Assert.Equal(0, Game_Control.NewPoints[2]);
		Ram(Player.position + new Vector3(0, 1.9f, 0));
		Do("wait 2");
		Assert.DoesNotContain("No collision: ", bonus.Text);
		Assert.Equal(0, Game_Control.NewPoints[1]);
	}

	[Fact]
	public void FuelBurnsTanksRefillAndAnEmptyTankEndsTheRun()
	{
		QuietRace("int FirstTime 1");
		Player player = Game_Control._Player;
		float fuel = player.CurrentFuel;
		Do("wait 1");
		// At top speed 0.4 the tank loses 1.5 + 0.4/3, about 1.63, in one second, checked to one
		// decimal place.
		Assert.Equal(fuel - (1.5f + 0.4f / 3), player.CurrentFuel, 1);
		player.CurrentFuel = 10;
		StaticObject tank = Find<ROG>("ROG").Objects[0];
		tank.transform.position = Player.position;
		Do("wait 0.05");
		// Touching the tank refills at least a fifth of MaxFuel, less 0.2 of slack, and the tank
		// moves to y -15.
		Assert.True(player.CurrentFuel > 10 + 0.2f * player.MaxFuel - 0.2f);
		Assert.Equal(-15, tank.transform.position.y);
		player.CurrentFuel = player.MaxFuel - 1;
		// Healing past the maximum stops at MaxFuel.
		player.Heal(20);
		Assert.Equal(player.MaxFuel, player.CurrentFuel);
		player.CurrentFuel = 0.1f;
		Do("wait 1");
		// With 0.1 fuel left the car slows below 0.35 within a second and stops within 5 more. The
		// "Out of fuel" message follows 4.5 seconds later.
		Assert.True(Game_Control.Speed < 0.4f - 0.05f);
		Do("wait 5");
		Assert.False(Game_Control.Alive);
		Do("wait 4.5");
		Assert.NotNull(Host.Find("Out of fuel"));
	}

	[Fact]
	public void PauseResumesRestartsAndGoesBack()
	{
		QuietRace("int FirstTime 1");
		Do("wait 3", "click Pause");
		// Pausing drops Time.timeScale to near 0. Escape resumes, and losing focus pauses again.
		Assert.True(Game_Control.Paused && Time.timeScale < 0.001f);
		Assert.NotNull(Host.Find("Play sign"));
		Do("key Escape");
		Assert.False(Game_Control.Paused);
		Do("focus off");
		Assert.True(Game_Control.Paused);
		Do("focus on", "click Pause", "click Pause restart");
		// Restart loads Main a second time, unpaused and with an empty bonus text.
		Assert.Equal(2, Printed.ToString().Split("scene: Main").Length - 1);
		Assert.False(Game_Control.Paused);
		Do("wait 0.1");
		Assert.Equal(string.Empty, Find<TypogenicText>("Bonus").Text);
		Do("wait 1", "click Pause", "click Pause back", "wait 1");
		Assert.Equal("Menu", Host.SceneName);
		// Going back lands on the menu's single-player screen, with the container at -12.
		Assert.Equal(-12, Host.Find("Menu").transform.position.y);
	}

	[Fact]
	public void HelpStepsThroughItsDialogsOnTheFirstRaceOnly()
	{
		Race();
		Do("wait 0.1");
		// With no saved FirstTime, the race opens paused on the first help dialog. Each tap at
		// (200, 300) steps to the next dialog.
		Assert.True(Game_Control.Paused);
		Assert.Contains("Touch sides", Text("Help text"));
		Do("click 200 300");
		Assert.Contains("gas is limited", Text("Help text"));
		Do("click 200 300");
		Assert.False(Game_Control.Paused);
		// 14 seconds into the race the third dialog pauses it again. The last tap removes the help
		// and saves FirstTime.
		Do("wait 14");
		Assert.Contains("Catch gas tanks", Text("Help text"));
		Assert.True(Game_Control.Paused);
		Do("click 200 300", "wait 0.1");
		Assert.Null(Host.Find("Help"));
		Assert.Null(Host.Find("Help text"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		Application.LoadLevel(1);
		Do("wait 0.1");
		Assert.Null(Host.Find("Help"));
		Assert.False(Game_Control.Paused);
	}

	[Fact]
	public void SummaryCountsUpSavesTheHighScoreAndOffersBackAndRestart()
	{
		QuietRace("int FirstTime 1");
		Do("hold D 3", "wait 4.5");
		// Leaving the road shows "Crashed" 4.5 seconds later, along with the banner ad and the
		// score event named for the Hatchback.
		Assert.NotNull(Host.Find("Crashed"));
		Assert.Contains("ad: banner shown", Printed.ToString());
		Assert.Contains("analytics: design Score:Hatchback", Printed.ToString());
		Do("click 200 300");
		float score = PlayerPrefs.GetFloat("Highscore");
		Assert.True(score > 0);
		// The displayed score is the saved high score divided by Global_Controller.M and rounded.
		// On the first run it is also the high score.
		Assert.Equal(Mathf.Round(score / Global_Controller.M).ToString(), Text("Score"));
		Assert.Equal(Text("Score"), Text("High score"));
		Do("click Summary restart", "wait 0.1");
		Assert.Equal(2, Printed.ToString().Split("scene: Main").Length - 1);
		// After a restart, a second run ends the same way, and Summary back returns to the menu.
		Do("hold D 6", "wait 4.5", "click Summary back");
		Assert.Equal("Menu", Host.SceneName);
	}
}
