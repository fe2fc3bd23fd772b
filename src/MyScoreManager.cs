/*
 * Hides its GameObject at Start when the current level's saved score is zero.
 */
using UnityEngine;

public class MyScoreManager : MonoBehaviour {
	
	private GameObject thisGameObject;

	// Use this for initialization
	void Start () {
		thisGameObject = this.gameObject;
		if(Global.Instance.LoadLevel(Global.Instance.level) == 0)
			thisGameObject.SetActive(false);
	}

}
