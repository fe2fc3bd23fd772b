/*
 * At Start, checks its UIToggle if its language is the current one. SelectLanguage makes its
 * language current.
 */
using UnityEngine;

public class SelectLanguageButton : MonoBehaviour {
	
	
	UIToggle toggle;
	
	public string language;
	
	// Use this for initialization
	void Start () {
		toggle = GetComponent<UIToggle>();
		if(Localization.language == language)
		{
			toggle.Set(true);
		}
	}
	
	public void SelectLanguage()
	{
		Localization.language = language;
	}
}
