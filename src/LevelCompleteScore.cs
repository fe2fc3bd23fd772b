/*
 * Keeps the running score during a level, shows it in a label and lights up to three star sprites
 * against the level's good score. When LevelComplete arrives, it saves the score only if it beats
 * the stored best.
 */
using UnityEngine;

public class LevelCompleteScore : MonoBehaviour {
	
	public UILabel scoreText;
	private GameObject thisGameObject;
	
	public int score = 0;
	public int i =1;
	private int levelGoodScore;
	
	public UISprite[] stars = new UISprite[3];
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener<int>("ScoreChanged", ScoreChanged);
		Messenger.AddListener("LevelComplete", LevelComplete);

		scoreText = GetComponent< UILabel >();
		thisGameObject = this.gameObject;
		scoreText.text = "0" ;
	}
	
	private void LevelComplete()
	{

		// Only a higher score replaces the saved one. SaveLevel is given just the score, with no
		// level number.
		if(Global.Instance.LoadLevel(Global.Instance.level) < score)
			Global.Instance.SaveLevel(score);
		

	}
	
	
	void ScoreChanged(int value)
	{

		// The good score is reloaded on every change rather than cached.
		levelGoodScore = Global.Instance.LoadLevelGoodScore(Global.Instance.level);
		// For example, a score of 500 plus a value of 150 gives 650. Against a good score of 1000
		// that is at least 600, so two stars light.
		score += value;
		scoreText.text = score.ToString();
		// Same 100%, 60% and 30% thresholds as LevelButton; each case lights the stars below its
		// count and turns the rest black.
		if(score >= levelGoodScore)
			setStars(3);
		else
		if(score >= 0.6f*levelGoodScore)
			setStars(2);
		else
		if(score >= 0.3f*levelGoodScore)
			setStars(1);
		else
			setStars(0);
	}
	
	private void setStars(int starsActive)
	{
		if(stars!=null)
		{
			switch(starsActive)
			{
				case 0:{
					stars[0].color = Color.black;
					stars[1].color = Color.black;
					stars[2].color = Color.black;
					break;
				}
				case 1:{
					stars[0].color = Color.white;
					stars[1].color = Color.black;
					stars[2].color = Color.black;
					break;
				}
				case 2:{
					stars[0].color = Color.white;
					stars[1].color = Color.white;
					stars[2].color = Color.black;
					break;
				}
				case 3:{
					stars[0].color = Color.white;
					stars[1].color = Color.white;
					stars[2].color = Color.white;
					break;
				}
					
			}
		}
	}
	
}
