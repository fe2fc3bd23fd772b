/*
 * When SetClan runs while its UIToggle is checked, it sets Global's selectedClan to clanNumber.
 */
using UnityEngine;

public class SelectClanButton : MonoBehaviour {

	public int clanNumber;
	
	private UIToggle toggle;
	void Start () {
		toggle = GetComponent<UIToggle>();
	}
	
	public void SetClan()
	{
		// toggle is null until Start runs, so calls made before that do nothing.
		if(toggle && toggle.value){
			Global.Instance.selectedClan = clanNumber;
		}
	}
}
