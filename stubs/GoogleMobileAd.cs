// Stand-in for the mobile ads plug-in. An ad service is not rebuilt: an interstitial is "loaded"
// and "shown" by logging it.
using UnityEngine;

public static class GoogleMobileAd
{
	public static bool IsInited { get; private set; }
	public static bool IsInterstitialReady { get; private set; }

	public static void Init()
	{
		IsInited = true;
		Debug.Log("GoogleMobileAd: initialized");
	}

	public static void LoadInterstitialAd()
	{
		if (!IsInited)
		{
			Debug.LogError("GoogleMobileAd: LoadInterstitialAd before Init");
			return;
		}
		IsInterstitialReady = true;
		Debug.Log("GoogleMobileAd: interstitial loaded");
	}

	public static void ShowInterstitialAd()
	{
		if (!IsInterstitialReady) return;
		IsInterstitialReady = false;
		Debug.Log("GoogleMobileAd: interstitial shown");
	}
}
