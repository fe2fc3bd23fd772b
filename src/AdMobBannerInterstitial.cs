/*
 * Initializes the mobile ad plugin once, preloads an interstitial, then on start shows it with
 * probability `percent` outside the "Main menu" scene. It also exposes an id built from the scene
 * and object names.
 */
using UnityEngine;

public class AdMobBannerInterstitial : MonoBehaviour {
	
	public float percent = .5f;
	
	#region Unity callbacks
	void Awake() {
		if (!GoogleMobileAd.IsInited) GoogleMobileAd.Init();
	}
	void Start() {
		GoogleMobileAd.LoadInterstitialAd();
		ShowBanner();
	}
	
	#endregion
	
	#region AdMob methods

	public void ShowBanner() {
		if (Random.value <= percent && Application.loadedLevelName != "Main menu" && GoogleMobileAd.IsInterstitialReady) {
			GoogleMobileAd.ShowInterstitialAd();
			// Queue the next interstitial right after showing one, so a later ShowBanner call
			// finds one ready.
			GoogleMobileAd.LoadInterstitialAd();
		}
	}
	
	/// <summary>
	/// Get banner scene ID.
	/// </summary>
	/// <returns>
	/// The banner scene ID.
	/// </returns>
	public string sceneBannerId {
		get { return Application.loadedLevelName + "_" + this.gameObject.name; }
	}
	#endregion

}
