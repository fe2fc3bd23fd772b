/*
 * Shows or hides a level list to match its UIToggle: in Awake when the toggle starts active, and
 * in ChangeList from its current value.
 */
using UnityEngine;

public class LevelsList : MonoBehaviour {

	public GameObject levelList;
	
	private UIToggle toggle;
	

	// Use this for initialization
	void Awake () {
		toggle = GetComponent<UIToggle>();
		if(toggle.startsActive)
		{
			levelList.SetActive(true);
		}
	}
	
	public void ChangeList()
	{
		if(toggle.value){
			levelList.SetActive(true);
		}else{
			levelList.SetActive(false);
		}
	}
	
}
