// Stand-in for the game's ad service: no ad is fetched; it keeps and prints whether the banner shows.
using UnityEngine;

/// <summary>Shows and hides the banner ad.</summary>
public static class AdsManager
{
	public static bool isBannerShown;

	public static void HideBannerAd() { ShowBanner(false); }
	public static void ShowBannerAd() { ShowBanner(true); }

	static void ShowBanner(bool shown)
	{
		isBannerShown = shown;
		Debug.Log("[ads] banner " + (shown ? "shown" : "hidden"));
	}
}
