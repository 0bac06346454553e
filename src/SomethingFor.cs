using UnityEngine;

/// <summary>
/// Opens the rating and like pages and remembers in PlayerPrefs that each was done.
/// </summary>
public static class SomethingFor
{
	public static bool IsLiked()
	{
		return PlayerPrefs.GetInt("Liked") == 1;
	}

	public static bool IsRated()
	{
		return PlayerPrefs.GetInt("Rated") == 1;
	}

	public static void OpenRate(Games game)
	{
		AppsData.GoToAppRate(game);
		PlayerPrefs.SetInt("Rated", 1);
	}

	public static void OpenLike(Games game)
	{
		AppsData.GoToLikeSite(game);
		PlayerPrefs.SetInt("Liked", 1);
	}
}
