using UnityEngine;

/// <summary>
/// The five vehicles of the strip. Ownership and stats are kept in PlayerPrefs as "Vehicle" + index
/// and "Vehicle" + index + "Stat" + stat; the first vehicle is owned from the start.
/// </summary>
public static class Vehicle_Controller
{
	static string[] Names = { "Hatchback", "Pickup", "Sports car", "Muscle car", "Supercar" };
	// Prices in displayed units; GetVehicleData scales them by M.
	static float[] Costs = { 0, 5000, 10000, 20000, 40000 };
	static int[][] StartStats = { new[] { 2, 2, 2 }, new[] { 3, 3, 3 }, new[] { 4, 3, 4 }, new[] { 5, 4, 5 }, new[] { 6, 5, 6 } };
	static int[][] MaxStats = { new[] { 5, 5, 5 }, new[] { 6, 6, 6 }, new[] { 7, 7, 7 }, new[] { 8, 8, 8 }, new[] { 10, 10, 10 } };

	public static Vehicle GetVehicleData(int id)
	{
		Vehicle vehicle = new Vehicle();
		vehicle.Name = Names[id];
		vehicle.Cost = Costs[id] * Global_Controller.M;
		vehicle.Available = id == 0 || PlayerPrefs.GetInt("Vehicle" + id) == 1;
		vehicle.MaxStats = MaxStats[id];
		vehicle.Stats = new int[3];
		for (int i = 0; i < 3; i++)
		{
			vehicle.Stats[i] = PlayerPrefs.GetInt("Vehicle" + id + "Stat" + i, StartStats[id][i]);
		}
		return vehicle;
	}

	public static void BuyVehicle(int id)
	{
		PlayerPrefs.SetInt("Vehicle" + id, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Raises one stat by one, never past its maximum.
	/// </summary>
	public static void UpgradeVehicle(int id, int stat)
	{
		Vehicle vehicle = GetVehicleData(id);
		if (vehicle.Stats[stat] < vehicle.MaxStats[stat])
		{
			PlayerPrefs.SetInt("Vehicle" + id + "Stat" + stat, vehicle.Stats[stat] + 1);
			PlayerPrefs.Save();
		}
	}
}
