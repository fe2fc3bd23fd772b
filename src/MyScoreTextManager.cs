/*
 * At Start, writes the current level's saved score into its UILabel and prints the same value to
 * the log.
 */
using UnityEngine;

public class MyScoreTextManager : MonoBehaviour {
	
	private UILabel text;

	// Use this for initialization
	void Start () {
		text = this.GetComponent<UILabel>();
		text.text = Global.Instance.LoadLevel(Global.Instance.level).ToString();
		print(Global.Instance.LoadLevel(Global.Instance.level).ToString());
	}

}
