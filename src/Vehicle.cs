/// <summary>
/// One vehicle of the strip. Stats and MaxStats are engine, fuel tank and tires; Cost is scaled by
/// Global_Controller.M like the cash.
/// </summary>
public class Vehicle
{
	public string Name;
	public float Cost;
	public bool Available;
	public int[] Stats;
	public int[] MaxStats;
}
