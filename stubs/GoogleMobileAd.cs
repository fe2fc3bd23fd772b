// Stand-in for the mobile ads plug-in. An ad service is not rebuilt: interstitials are "loaded"
// and "shown" by logging them.
using UnityEngine;

public static class GoogleMobileAd
{
	public static bool IsInited { get; private set; }
	public static bool IsInterstitialReady { get; private set; }

	public static void Init() { IsInited = true; }
	public static void LoadInterstitialAd() { }
	public static void ShowInterstitialAd() { }
}
