/*
 * Sets its UIToggle to the opposite of the saved music setting, so checked means music is off.
 */
using UnityEngine;

public class MenuMusicOptionsButton : MonoBehaviour {
	
	UIToggle uiToggle;
	// Use this for initialization
	void Start () {
		uiToggle = GetComponent<UIToggle>();
		if(Global.Instance.GetMusic())
			uiToggle.Set(false);
		else
			uiToggle.Set(true);
	}

}
