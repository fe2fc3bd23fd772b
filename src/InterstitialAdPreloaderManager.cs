/*
 * Shows or hides a preloader sprite in response to the ShowAdPreloader and HideAdPreloader
 * messages.
 */
using UnityEngine;

public class InterstitialAdPreloaderManager : MonoBehaviour {
	
	public GameObject sprite;
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener("ShowAdPreloader", ShowPreloader);
		Messenger.AddListener("HideAdPreloader", HidePreloader);
	}
	
	void ShowPreloader()
	{
		sprite.SetActive(true);
	}
	
	void HidePreloader()
	{
		sprite.SetActive(false);
	}
}
