/*
 * Sets its UIToggle to the opposite of the saved sound setting, so checked means sounds are off.
 */
using UnityEngine;

public class MenuSoundOptionsButton : MonoBehaviour {
	
	UIToggle uiToggle;
	// Use this for initialization
	void Start () {
		uiToggle = GetComponent<UIToggle>();
		if(Global.Instance.GetSounds())
			uiToggle.Set(false);
		else
			uiToggle.Set(true);
	}

}
