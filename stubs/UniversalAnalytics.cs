// Stand-in for the game's analytics service: nothing is sent, the screen view is kept and printed.
using UnityEngine;

/// <summary>Logs analytics events.</summary>
public static class UniversalAnalytics
{
	public static string lastScreenView;

	public static void LogScreenView(string screenName)
	{
		lastScreenView = screenName;
		Debug.Log("[analytics] screen view: " + screenName);
	}
}
