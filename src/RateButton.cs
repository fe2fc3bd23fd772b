/*
 * Shows a rate button until the player presses it, saves that choice in PlayerPrefs, and opens the
 * store page that matches the app's bundle identifier.
 */
using UnityEngine;

public class RateButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The button is hidden only when the saved flag reads true.
		if (PlayerPrefs.HasKey ("RateGame") && bool.Parse(PlayerPrefs.GetString ("RateGame")))
		{
			gameObject.SetActive (false);
		}
	}

	public void Rate () {

		// The flag is saved before the identifier check, so the button hides on its next Start
		// even if no store page opens.
		PlayerPrefs.SetString ("RateGame", "true");

		if (Application.bundleIdentifier == "com.DortaNex.AngryNinjaLegends")
		{
			Application.OpenURL ("market://details?id=com.DortaNex.AngryNinjaLegends");
		}
		else
		if (Application.bundleIdentifier == "com.DortaNex.AngryNinjaLegends.Pro")
		{
			Application.OpenURL ("market://details?id=com.DortaNex.AngryNinjaLegends.Pro");
		}
	}
}
