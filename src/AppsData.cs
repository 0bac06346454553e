using UnityEngine;

/// <summary>
/// Opens a game's rating and like pages.
/// </summary>
public static class AppsData
{
	public static void GoToAppRate(Games game)
	{
		RatingReminder.Remind();
	}

	public static void GoToLikeSite(Games game)
	{
		Application.OpenURL("https://www.facebook.com/ExampleStudio/?fref=ts");
	}
}
