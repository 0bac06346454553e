using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class RulesTests : Play
{
	[Fact]
	public void OwnershipAndUpgradesAreSavedAndStatsStopAtTheirMaximum()
	{
		Start();
		Assert.True(Vehicle_Controller.GetVehicleData(0).Available);
		Assert.False(Vehicle_Controller.GetVehicleData(1).Available);
		Vehicle_Controller.BuyVehicle(1);
		for (int i = 0; i < 5; i++)
		{
			Vehicle_Controller.UpgradeVehicle(1, 2);
		}
		// Starts again from the lines saved so far, so the assertions below only pass if the
		// purchase and upgrades were written out and read back.
		Start(File.ReadAllLines(Prefs));
		Vehicle pickup = Vehicle_Controller.GetVehicleData(1);
		Assert.True(pickup.Available);
		// Five upgrades of stat 2 end at 6, equal to its maximum, so further upgrades must not
		// push it past that.
		Assert.Equal(new[] { 3, 3, 6 }, pickup.Stats);
		Assert.Equal(6, pickup.MaxStats[2]);
	}

	[Fact]
	public void APaidPurchaseGrantsItsPackOrRemovesTheAdsRow()
	{
		Start();
		// The flag is static, so the finally block resets it to keep other tests from getting free
		// purchases.
		UnityPurchasing.PaysForTest = true;
		try
		{
			Do("click Single player", "wait 1", "click Cash button", "click 300 411");
			Assert.Equal(10500 * Global_Controller.M, PlayerPrefs.GetFloat("Cash"));
			Do("click 300 231", "wait 0.05");
			Assert.Equal(.5234f, PlayerPrefs.GetFloat("Ads"));
			Assert.False(Drawn("label: Remove ads"));
			Assert.True(Drawn("label: 22500"));
		}
		finally
		{
			UnityPurchasing.PaysForTest = false;
		}
	}

	[Fact]
	public void AButtonClicksOnlyWhenThePressStaysOnIt()
	{
		Start();
		Vector3 options = Camera.main.WorldToScreenPoint(Host.Find("Options").transform.position);
		// The press starts on Options but ends at 20 20, so the menu must stay where it is.
		Do("drag " + options.x + " " + options.y + " 20 20", "wait 1");
		Assert.Equal(0, Host.Find("Menu").transform.position.y);
	}

	[Fact]
	public void CrashPointsGrowWithTheComboAndTheSpeedAndStopWithTheRun()
	{
		Game_Control.NewPoints = new float[3];
		Game_Control.PointsTimer = new float[2];
		Game_Control.Alive = true;
		Game_Control.ComboCount = 0;
		Game_Control.Speed = 0.6f;
		Game_Control.AddPoints(100);
		Game_Control.AddPoints(100);
		Assert.Equal(700 * Global_Controller.M, Game_Control.NewPoints[0], 2);
		Game_Control.Speed = 0.1f;
		Game_Control.AddPoints(100);
		// At speed 0.1 the call adds nothing, while at 0.3 it adds 300·M.
		Assert.Equal(700 * Global_Controller.M, Game_Control.NewPoints[0], 2);
		Game_Control.Speed = 0.3f;
		Game_Control.AddPoints(100);
		Assert.Equal(1000 * Global_Controller.M, Game_Control.NewPoints[0], 2);
		Game_Control.Alive = false;
		Game_Control.AddPoints(100, 2);
		// Once the run has ended, points for slot 2 are no longer recorded.
		Assert.Equal(0, Game_Control.NewPoints[1]);
	}
}
