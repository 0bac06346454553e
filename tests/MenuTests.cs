/*
 * Drives the menu scene end to end through Play's helpers. Start takes saved settings as "type
 * name value" lines, Do runs input and wait steps, and the checks read printed output, drawn GUI,
 * saved prefs and objects found by name. Saved cash is on a different scale from displayed cash:
 * 24.3 saved shows as 10, so saved amounts are written in multiples of Global_Controller.M. Tests
 * that restart read the prefs file back with Start, so what one session saves is what the next one
 * loads.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartLoadsSettingsPlaysMusicAndKeepsOneGlobalObject()
	{
		Start();
		// With no saved settings, music volume starts at 0.7.
		Assert.Equal(0.7f, Global_Controller.MusicVolume);
		Assert.Contains("analytics: started", Printed.ToString());
		Assert.Contains("music: Menu intro at volume 0.7", Printed.ToString());
		// The wait is just past the 4-second menu intro set in Scenes, so the loop has started.
		Do("wait 4.1");
		Assert.Contains("music: Menu loop at volume 0.7", Printed.ToString());
		// Reloading scene 0 builds another "Global". The check below expects only one to remain.
		Application.LoadLevel(0);
		Do("wait 0.1");
		Assert.Single(System.Array.FindAll(Host.Scene, go => go.name == "Global"));
	}

	[Fact]
	public void StartReadsTheSavedSettings()
	{
		Start("float MusicVolume 0.25", "float SoundVolume 0.5", "float Cash 24.3", "int Vibrations 1", "int Gyroscope 1");
		AudioSource[] sources = Host.Find("Global").GetComponents<AudioSource>();
		// Source 0 carries the sound volume and source 1 the music volume.
		Assert.Equal(0.5f, sources[0].volume);
		Assert.Equal(0.25f, sources[1].volume);
		Assert.True(Global_Controller.Vibrations && Global_Controller.Gyroscope);
		Do("click Single player", "wait 1");
		// 24.3 saved is displayed as 10.
		Assert.Equal("10", Text("Cash"));
	}

	[Fact]
	public void MenuSlidesBetweenScreens()
	{
		Start();
		Do("click Single player", "wait 1");
		// The container moves to -12 to show the single-player screen, and to 12 for options.
		Assert.Equal(-12, Host.Find("Menu").transform.position.y);
		Do("click Single back", "wait 1", "click Options", "wait 1");
		Assert.Equal(12, Host.Find("Menu").transform.position.y);
		Do("key Escape", "wait 1");
		Assert.Equal(0, Host.Find("Menu").transform.position.y);
		// Escape on the main screen, with no screen to go back to, ends the run.
		Do("key Escape");
		Assert.False(Host.Running);
	}

	[Fact]
	public void OptionsSetAndSaveVolumesAndSwitches()
	{
		Start();
		Do("click Options", "wait 1");
		Vector3 music = Camera.main.WorldToScreenPoint(Host.Find("Music").transform.position);
		// A 500-pixel drag to the right clamps the music volume at 1.
		Do("drag " + music.x + " " + music.y + " " + (music.x + 500) + " " + music.y);
		Assert.Equal(1, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(1, Host.Find("Global").GetComponents<AudioSource>()[1].volume);
		Vector3 sound = Camera.main.WorldToScreenPoint(Host.Find("Sound").transform.position);
		// A press without moving, at the scroller's centre, sets 0.5 and plays a Crash sound at
		// that volume.
		Do("drag " + sound.x + " " + sound.y + " " + sound.x + " " + sound.y);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Contains("sound: Crash at volume 0.5", Printed.ToString());
		Do("click Vibration", "click Control");
		Assert.Equal(1, PlayerPrefs.GetInt("Vibrations"));
		Assert.True(Global_Controller.Gyroscope);
		// A second click on Control switches the gyroscope off and saves 0.
		Do("click Control");
		Assert.Equal(0, PlayerPrefs.GetInt("Gyroscope"));
	}

	[Fact]
	public void LinksOpenTheirPages()
	{
		Start();
		Do("click Rate", "click Facebook", "click Facebook page");
		RatingReminder.Remind();
		string printed = Printed.ToString();
		// Each page is opened twice: the rate page by its button and by the reminder, and the
		// other page by its button and by the page object.
		Assert.Equal(2, printed.Split("open page: https://www.microsoft.com").Length - 1);
		Assert.Equal(2, printed.Split("open page: https://www.facebook.com").Length - 1);
	}

	[Fact]
	public void RatingAndLikingGrantTheRewardOnce()
	{
		Start();
		Do("click Reward");
		// Rating alone removes only its own button and pays nothing. The reward is paid once
		// liking is also done, which closes the window.
		Do("click Reward rate");
		Assert.Null(Host.Find("Reward rate"));
		Assert.Equal(0, Global_Controller.Cash);
		Do("click Reward like");
		Assert.Null(Host.Find("Reward window"));
		Assert.Equal(1000 * Global_Controller.M, PlayerPrefs.GetFloat("Cash"));
		Do("quit");
		// Restarting from the saved prefs removes the reward button and keeps the paid cash.
		Start(System.IO.File.ReadAllLines(Prefs));
		Assert.Null(Host.Find("Reward"));
		Assert.Equal(1000 * Global_Controller.M, Global_Controller.Cash);
	}

	[Fact]
	public void StripSettlesOnAVehicleAndATapOnAnOwnedOneStartsTheRace()
	{
		Start();
		// A 200-pixel drag to the left settles the strip at x -6, centring vehicle 1. The engine
		// row then shows vehicle 1's price.
		Do("click Single player", "wait 1", "drag 300 560 100 560", "wait 2");
		Assert.Equal(-6, Host.Find("Vehicles").transform.position.x);
		Assert.Equal("3200", Host.Find("Engine").GetComponentInChildren<TextMesh>().text);
		Assert.Equal("5000", Host.Find("Vehicle 1").GetComponentInChildren<TextMesh>().text);
		Do("drag 100 560 300 560", "wait 2", "click Vehicle 0");
		Assert.Equal("Main", Host.SceneName);
		Assert.Equal(0, Global_Controller.Player_Car);
	}

	[Fact]
	public void BuyingALockedVehicleTakesTheCashAndUnlocksIt()
	{
		Start("float Cash 14580");
		// 14580 saved is 6000 displayed. That buys the 5000 vehicle and leaves 1000, too little
		// for the next one.
		Do("click Single player", "wait 1", "drag 300 560 100 560", "wait 2", "click Vehicle 1");
		Assert.True(Drawn("label: Are you sure you want to buy Pickup for 5000?"));
		// The dialog's button at (264, 331) closes it without buying, and the one at (150, 331)
		// confirms. Only one 5000 is taken below.
		Do("click 264 331", "wait 0.05");
		Assert.False(Drawn("button: Yes"));
		Do("click Vehicle 1", "click 150 331");
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle1"));
		Assert.Equal(14580 - 5000 * Global_Controller.M, PlayerPrefs.GetFloat("Cash"));
		Assert.False(Host.Find("Vehicle 1").transform.GetChild(1).gameObject.activeInHierarchy);
		Do("drag 300 560 100 560", "wait 2", "click Vehicle 2", "wait 0.05");
		Assert.True(Drawn("label: Sorry, you don't have enough cash to buy this."));
		// (207, 331) is the Ok of the not-enough-cash dialog; after it the menu takes input again.
		Do("click 207 331", "wait 0.1");
		Assert.False(Drawn("button: Ok"));
		Assert.True(Menu_Controller.Enabled);
	}

	[Fact]
	public void UpgradesTakeTheCashRaiseTheStatAndStopAtMax()
	{
		// Engine stat 4 is one below the maximum of 5. 9720 saved is 4000 displayed, enough for
		// one 3000 upgrade but not the tires after it.
		Start("float Cash 9720", "int Vehicle0Stat0 4");
		Do("click Single player", "wait 1", "click Upgrade engine");
		Assert.True(Drawn("label: Are you sure you want to upgrade engine for 3000?"));
		Do("click 264 331", "click Upgrade engine", "click 150 331", "wait 0.1");
		Assert.Equal(5, Vehicle_Controller.GetVehicleData(0).Stats[0]);
		Assert.Equal(9720 - 3000 * Global_Controller.M, PlayerPrefs.GetFloat("Cash"));
		Assert.Equal("Max", Host.Find("Engine").GetComponentInChildren<TextMesh>().text);
		Do("click Upgrade engine");
		// At the maximum, clicking the upgrade opens no dialog.
		Assert.False(Drawn("button: Yes"));
		Do("click Upgrade tires", "wait 0.05");
		Assert.True(Drawn("label: Sorry, you don't have enough cash to buy this."));
	}

	[Fact]
	public void CashShopBuyIsAnsweredUnpaidAndATapOutsideClosesIt()
	{
		Start();
		Do("click Single player", "wait 1", "click Cash button");
		foreach (string pack in new[] { "5000", "10500", "16000", "22500", "Remove ads" })
		{
			Assert.True(Drawn("label: " + pack));
		}
		// (300, 471) is the 5000 pack. The store reports it unpaid, so cash stays 0 and the price
		// button is still drawn.
		Do("click 300 471");
		Assert.Contains("store: coins_5000 not paid", Printed.ToString());
		Assert.Equal(0, Global_Controller.Cash);
		Assert.True(Drawn("button: 0.99$"));
		// (20, 20) is outside the shop window, and a tap there closes it.
		Do("click 20 20");
		Assert.False(Drawn("label: Remove ads"));
		Assert.True(Menu_Controller.Enabled);
	}

	[Fact]
	public void AchievementsCapResetAndPersist()
	{
		Start("float Achievement0 4", "float Achievement3 1", "float Achievement7 15", "float Achievement8 5");
		// Achievement 0 goes from 4 to 7. Achievement 1 is asked for 80 but saves 50. Reset(3)
		// zeroes it, while Reset(7) leaves its 15.
		Achievement_Controller.Progress(0, 3);
		Achievement_Controller.Progress(1, 80);
		Achievement_Controller.Reset(3);
		Achievement_Controller.Reset(7);
		Do("quit");
		Assert.Equal(7, PlayerPrefs.GetFloat("Achievement0"));
		Assert.Equal(50, PlayerPrefs.GetFloat("Achievement1"));
		Assert.Equal(0, PlayerPrefs.GetFloat("Achievement3"));
		Assert.Equal(15, PlayerPrefs.GetFloat("Achievement7"));
		Start(System.IO.File.ReadAllLines(Prefs));
		// After the reload, Reset(false) zeroes achievement 8 and keeps achievements 0 and 7.
		Achievement_Controller.Reset(false);
		Do("quit");
		Assert.Equal(7, PlayerPrefs.GetFloat("Achievement0"));
		Assert.Equal(15, PlayerPrefs.GetFloat("Achievement7"));
		Assert.Equal(0, PlayerPrefs.GetFloat("Achievement8"));
	}

	[Fact]
	public void LogViewerDrawsTheLatestLines()
	{
		Start();
		Do("click Options");
		// The log viewer shows the click as the clicked object's name followed by its type,
		// "Options (Button)".
		Assert.True(Drawn("label: Options (Button)"));
	}

	[Fact]
	public void SwipePushesTheObjectSidewaysWithinBounds()
	{
		Start();
		// A 22-pixel swipe toward smaller x pushes the object toward positive x, and each frame's
		// step is smaller than the one before. It settles at the bound of 15; a 300-pixel swipe
		// the other way ends at -15.
		Do("swipe 300 400 278 400");
		Transform clouds = Host.Find("Clouds").transform;
		float x = clouds.position.x;
		Host.Frame();
		float first = clouds.position.x - x;
		Host.Run(0.3f);
		x = clouds.position.x;
		Host.Frame();
		Assert.True(first > 0 && clouds.position.x - x < first);
		Do("wait 2");
		Assert.Equal(15, clouds.position.x);
		Do("swipe 100 400 400 400", "wait 1");
		Assert.Equal(-15, Host.Find("Clouds").transform.position.x);
		Do("swipe 300 400 278 400", "wait 1");
		Assert.True(Host.Find("Clouds").transform.position.x > -15);
	}
}
