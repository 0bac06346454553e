// Stand-in for the ad service (AdManager): no ads can be had here, so a banner is only printed.
using UnityEngine;

public class AdManager
{
	public static AdManager instance = new AdManager();

	public void ShowBanner() { Host.Print("ad: banner shown"); }
}
