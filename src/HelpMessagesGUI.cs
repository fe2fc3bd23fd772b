/*
 * Keeps a UIToggle in step with the saved ShowMessage flag. Awake restores the flag, and SaveState
 * writes the current value.
 */
using UnityEngine;

public class HelpMessagesGUI : MonoBehaviour {
	
	private UIToggle toggle;
	
	void Awake()
	{
		toggle = GetComponent<UIToggle>();
		// If no key is stored, the toggle keeps its scene default.
		if(Global.Instance.CheckKeyExist("ShowMessage"))
		{
			toggle.Set(Global.Instance.LoadData("ShowMessage"));
		}
	}
	
	
	public void SaveState()
	{
		Global.Instance.SaveData("ShowMessage", toggle.value);
	}
}
