/*
 * Exposes level data through a static Instance set in Awake. Start looks up LeftTrigger,
 * RightTrigger and BottomTrigger by name, so those objects must exist in the scene, and then
 * subscribes to "ScoreChanged".
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour {
	public static LevelSettings Instance { get; private set; }
	
	public int hardLevel;
	public int level;
	public int clan;

	public Ninja[] ninjasList;

	public int ninjasCount;
	public int Score = 0;
	public int goodScore;
	public Transform leftTrigger; 
	public Transform rightTrigger; 
	public Transform bottomTrigger; 

	private void Awake()
	{
		Instance = this;
	}

	private void Start () {
		leftTrigger = GameObject.Find("LeftTrigger").transform;
		rightTrigger = GameObject.Find("RightTrigger").transform;
		bottomTrigger = GameObject.Find("BottomTrigger").transform;

		Messenger.AddListener<int> ("ScoreChanged", addScore);
	}

	private void addScore(int s){
	
	}

}
