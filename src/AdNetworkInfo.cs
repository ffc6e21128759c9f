/*
 * Holds one ad slot's settings (game state that shows it, network, ad type, priority) plus runtime
 * ready and load-failed flags.
 */
using UnityEngine;

[System.Serializable]
public class AdNetworkInfo
{
	public eGameStates showThisAdAt;
	public eAdsNetworkType adNetworkType;
	public eAdsType adType;
	public int adPriority;

	bool adReady;
	bool adFailedToLoad;

	public bool AdReady
	{
		get { return adReady;}
		set { adReady = value; }
	}

	public bool AdFailedToLoad
	{
		get { return adFailedToLoad;}
		set { adFailedToLoad = value; }
	}
}
