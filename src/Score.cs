/*
 * Shows a running in-level score in a UILabel, adding each ScoreChanged value. When the level has
 * a saved best, that best appears in brackets, for example 150 (900).
 */
using UnityEngine;

public class Score : MonoBehaviour {
	
	public UILabel scoreText;
	public int score;
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener<int>("ScoreChanged", ScoreChanged);

		scoreText = GetComponent< UILabel >();
		// A saved score of zero hides the brackets, so a new level shows just 0.
		scoreText.text = (Global.Instance.LoadLevel(Global.Instance.level) == 0 )? "0" : "0 (" + Global.Instance.LoadLevel(Global.Instance.level)+ ")";
	}
	
	void ScoreChanged(int value)
	{
		score += value;
		scoreText.text = (Global.Instance.LoadLevel(Global.Instance.level) == 0 )? score.ToString() : score.ToString()+ " (" + Global.Instance.LoadLevel(Global.Instance.level)+ ")";
	}
	
	void pulse(GameObject go)
	{
		// Scales up to 1.3 over 0.2 seconds, then back to 1 after a 0.2-second delay.
		iTween.ScaleTo(go, iTween.Hash("x",1.3f,"y",1.3f,"time",.2f));
		iTween.ScaleTo(go, iTween.Hash("x",1f,"y",1f,"delay",.2f,"time",.2f));
	}
	
}
