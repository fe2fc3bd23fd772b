/*
 * Sets up a level-select button from saved progress. It labels the button with levelNumber and
 * enables it only for level 1, or when the previous level has a saved score above zero. It also
 * colours star sprites by comparing the saved score with the level's good score. SetLevel stores
 * the chosen level in Global and loads the matching scene.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	
	public int levelNumber;
	private int levelScore;
	private int levelGoodScore;
	private int starsNumber;
	private UILabel text;
	private Global global;
	private UIButton uiButton;
	public UISprite[] stars = new UISprite[3];
	
	// Use this for initialization
	void Awake () {
		text = this.gameObject.GetComponentInChildren< UILabel >();
		text.text = levelNumber.ToString();
		uiButton = GetComponent<UIButton>();
		uiButton.isEnabled = false;
		levelScore = Global.Instance.LoadLevel(levelNumber);
		levelGoodScore = Global.Instance.LoadLevelGoodScore(levelNumber);
		// With no saved score, or no good score, every star is blackened first.
		if(levelGoodScore == 0 || levelScore == 0)
		{
			setStars(0);
		}
		if(levelNumber == 1)
		{
			// An unplayed level 1 has a score of 0 and a good score of 0. CalcStars then picks 3,
			// which changes nothing, so the stars stay black from the step above.
			CalcStars();
			uiButton.isEnabled = true;
		}else
		if(levelNumber > 1 && Global.Instance.LoadLevel(levelNumber-1)>0){
			CalcStars();
			uiButton.isEnabled = true;
		}else
		{
			uiButton.isEnabled = false;
			setStars(0);
		}
	}
	
	void CalcStars()
	{
		// With a good score of 1000: a score of 700 is at least 600 and gives 2 stars, 350 gives 1
		// star, and 200 gives none.
		if(levelScore >= levelGoodScore)
		{
			setStars(3);
		}else
		if(levelScore >= 0.6f * levelGoodScore)
		{
			setStars(2);
		}else
		if(levelScore >= 0.3f * levelGoodScore)
		{
			setStars(1);
		}else
		{
			setStars(0);
		}
		
	}
	
	private void setStars(int starsActive)
	{
		if(stars!=null)
		{
			// Stars keep their scene colour unless blackened. Each case blackens only the stars
			// above the count, so a count of 3 leaves all three unchanged.
			switch(starsActive)
			{
				case 0:{
					stars[0].color = Color.black;
					stars[1].color = Color.black;
					stars[2].color = Color.black;
					break;
				}
				case 1:{
					stars[1].color = Color.black;
					stars[2].color = Color.black;
					break;
				}
				case 2:{
					stars[2].color = Color.black;
					break;
				}
					
			}
		}
	}
	
	public void SetLevel()
	{

		Global.Instance.level = levelNumber;
		// For example, level 5 with clan 2 loads the scene Level5Clan2.
		Application.LoadLevel("Level" + levelNumber.ToString() + "Clan" + Global.Instance.selectedClan.ToString());
	}
}
