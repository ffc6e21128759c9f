/// <summary>
/// The game's states, at which an ad slot may show.
/// </summary>
public enum eGameStates { }

/// <summary>
/// The ad networks an ad slot may use.
/// </summary>
public enum eAdsNetworkType { }

/// <summary>
/// The kinds of ad an ad slot may show.
/// </summary>
public enum eAdsType { }
