// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): the analytics service can't be had
// here, so each event is printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static void Initialize() { Host.Print("analytics: started"); }

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Host.Print("analytics: design " + eventName + " = " + eventValue);
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
		{
			Host.Print("analytics: progression " + progressionStatus + " " + progression01);
		}
	}
}
