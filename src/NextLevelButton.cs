/*
 * Hides the next-level button at Start when the current level is at or above maxLevels.
 */
using UnityEngine;

public class NextLevelButton : MonoBehaviour {

	private GameObject thisGameObject;
	
	// Use this for initialization
	void Start () {
		thisGameObject = this.gameObject;
		if(Global.Instance.level >= Global.Instance.maxLevels)
			thisGameObject.SetActive(false);
	}
}
