/*
 * Activates the selected clan's level list on enable and deactivates it on disable.
 */
using UnityEngine;

public class LevelsListTrigger : MonoBehaviour {
	
	public GameObject[] levelsList = new GameObject[5];
	
	void OnEnable() {
		// selectedClan counts from 1, so clan 1 uses index 0.
		levelsList[(Global.Instance.selectedClan - 1)].SetActive(true);
	}
	
	void OnDisable() {
		levelsList[(Global.Instance.selectedClan - 1)].SetActive(false);
	}
	
}
