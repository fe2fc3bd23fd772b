/*
 * Runs one level. On Start it gathers every Ninja, Enemy, Construction and the catapult in the
 * scene, computes the constructions' average position and a target score, and subscribes to the
 * death and destruction messages that shrink those lists. Camera moves are requested through the
 * "MoveCameraTo" message, which carries the name of the method to run next and this GameObject, so
 * a level plays as a catapult pan followed by a charge. A coroutine polls every two seconds for
 * enemies and active constructions to come to rest, then ends the level as complete or failed.
 * levelStatus leaves Normal at most once, so only one outcome is broadcast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using TouchScript.InputSources;


public class LevelManager : MonoBehaviour {

	public LevelStatus levelStatus;
	private LevelSettings levelSettings;
	
	public List<Ninja> ninjasList;
	public List<Enemy> enemysList;
	public List<Construction> constructionsList;
	
	public Vector2 constrPosition;
	public int goodScore;

	public Catapult catapult;

	public GameObject cameraGameObject;
	public Transform cameraTransform;
	public CameraManager cameraMove;
	
	private GameObject thisGameObject;
	
	private TouchScript.InputSources.MobileInput mobileInput;
	
	private void Awake()
	{
		byte[][] chunks = new byte[1024][];
		for (int i = 0; i < 1024; i++)
		{
			chunks[i] = new byte[1024]; // alloc 1kb
		}
		chunks = null;
	}
	
	private void Start () {
		
		
		mobileInput = FindObjectOfType<TouchScript.InputSources.MobileInput>();
		
		int cTotalScore = 0;
		int eTotalScore = 0;
		int nTotalScore = 0;
		
		thisGameObject = gameObject;
		
		Ninja[] ninjas = FindObjectsOfType<Ninja>();
		Enemy[] enemiess = FindObjectsOfType<Enemy>();
		Construction[] constructions = FindObjectsOfType<Construction>();
		catapult = FindObjectOfType<Catapult>();
		cameraGameObject = FindObjectOfType<tk2dCamera>().gameObject;
		cameraTransform = cameraGameObject.transform;
		cameraMove = cameraGameObject.GetComponent<CameraManager>();
		
		foreach(Ninja ninja in ninjas)
		{
			ninjasList.Add(ninja);
			// Records the ninja's position at registration; later removals do not renumber it.
			ninja.lmIndex = ninjasList.IndexOf(ninja);
			nTotalScore += ninja.ScorePoints;
		}
		
		foreach(Enemy enemy in enemiess)
		{
			enemysList.Add(enemy);
			eTotalScore += enemy.scorePoints;
		}
		
		enemiess = null;
		
		foreach(Construction construction in constructions)
		{
			constructionsList.Add(construction);
			cTotalScore += construction.score;
		}
		
		constructions = null;
		
		// Average position of all constructions; indexing [0] requires at least one Construction
		// in the scene.
		constrPosition = new Vector2(
			constructionsList[0].thisTransform.position.x,
			constructionsList[0].thisTransform.position.y
		);
		
		for(int i=1; i<constructionsList.Count; i++)
		{
			constrPosition = constrPosition + new Vector2(
				constructionsList[i].thisTransform.position.x,
				constructionsList[i].thisTransform.position.y
			);
		}
		
		constrPosition = constrPosition / constructionsList.Count;
		
		// Example: a ninja total of 46, an enemy total of 100 and a construction total of 50 give
		// 46/2.3 = 20, plus 100, plus 50/4 = 12 (integer division), for 132.
		goodScore = Mathf.RoundToInt(nTotalScore / 2.3f + eTotalScore + cTotalScore / 4);
		
		Global.Instance.SaveGoodScore(goodScore);
		
		// The handler signatures must match the RemoveListener calls in OnDestroy exactly.
		Messenger.AddListener<Ninja, int>("Ninja die", NinjaDie);
		Messenger.AddListener<Enemy, int>("Enemy die", EnemyDie);
		Messenger.AddListener<Construction, int>("Construction destruct", ConstructionDestruct);
		
		
		
		StartLevel();
		
		StartCoroutine("CanComplete");
		
	}
	
	private void OnDestroy()
	{
		Messenger.RemoveListener<Ninja, int>("Ninja die", NinjaDie);
		Messenger.RemoveListener<Enemy, int>("Enemy die", EnemyDie);
		Messenger.RemoveListener<Construction, int>("Construction destruct", ConstructionDestruct);

		StopAllCoroutines();
	}
	
	
	private void StartLevel()
	{
		// Delayed two seconds; the catapult pan disables touch input until ChargeCatapult
		// re-enables it.
		Invoke("MoveCameraToCatapult", 2);
	}
	
	protected void MoveCameraToConstrs()
	{	
		
		Messenger.Broadcast<float, string, GameObject>(
			"MoveCameraTo", 
			constrPosition.x, 
			"MoveCameraToCatapult",
			thisGameObject
		);
	}
	
	protected void MoveCameraToCatapult()
	{
		
		mobileInput.enabled = false;
		
		Messenger.Broadcast<float, string, GameObject>(
			"MoveCameraTo", 
			catapult.thisTransform.position.x, 
			"ChargeCatapult",
			thisGameObject
		);
	}
	
	protected void MoveCameraToCatapult(string onComplete)
	{
		
		Messenger.Broadcast<float, string, GameObject>(
			"MoveCameraTo", 
			catapult.thisTransform.position.x, 
			onComplete,
			thisGameObject
		);
	}
	
	protected void ChargeCatapult()
	{
		mobileInput.enabled = true;
		Messenger.Broadcast("CatapultCharge");
	}
	
	/// <summary>
	/// Acts only once everything has settled. With no enemies left, the camera is freed, stopped
	/// and sent back to the catapult with "LevelComplete" as its follow-up. With no ninjas but
	/// enemies remaining, the level fails. Either outcome ends the loop; otherwise polling
	/// continues.
	/// </summary>
	private IEnumerator CanComplete()
	{
		while(true)
		{
			yield return new WaitForSeconds(2f);
			
			
			
			if(CheckObjectsSleeping())
			{
				if(enemysList.Count == 0)
				{
					Messenger.Broadcast<Transform>("ChangeCameraTarget", null);
					iTween.Stop(cameraGameObject);
					MoveCameraToCatapult("LevelComplete");
					break;
					
				}
				else if(ninjasList.Count == 0 && enemysList.Count > 0)
				{
					LevelFailed();
					break;
				}
			}
			
		}
		
	}
	
	
	private IEnumerator MoveCameraToCatapultAfterShot()
	{
		
		while(true)
		{
			yield return new WaitForSeconds(1);
			
			if(levelStatus == LevelStatus.Normal && CheckObjectsSleeping())
			{
				if(Vector2.Distance(
					new Vector2(cameraTransform.position.x, 0), 
					new Vector2(constrPosition.x, 0)
				) < 10)
				{
					iTween.Stop(cameraGameObject);
					
					iTween.MoveTo(cameraGameObject, iTween.Hash(
						"x", catapult.thisTransform.position.x,
						"delay", 0.5f,
						"time", 1 , 
						"easetype", iTween.EaseType.easeOutSine
					));
				}
				break;
			}
			else if(levelStatus != LevelStatus.Normal)
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// Enemies count whether or not they are active, constructions only while active; empty lists
	/// report sleeping.
	/// </summary>
	private bool CheckObjectsSleeping()
	{
		int count = enemysList.Count;
		
		for(int i=0; i<count; i++)
		{
			if(enemysList[i].thisRigidBody2D.IsAwake())
			{
				return false;
			}
		}
		
		count = constructionsList.Count;
		
		for(int i=0; i<count; i++)
		{
			if(constructionsList[i].thisTransform.gameObject.activeSelf)
			{
				if(constructionsList[i].thisRigidBody2D.IsAwake())
				{
					return false;
				}
			}
		}
		
		return true;
		
	}
	
	private void ConstructionDestruct(Construction constr, int points)
	{
		// Reports the construction's own score, not the points argument, and only the first time,
		// since it is removed right after.
		if(constructionsList.Contains(constr))
			Messenger.Broadcast<int>("ScoreChanged", constr.score);
		
		constructionsList.Remove(constr);
	}
	private void NinjaDie(Ninja ninja, int score)
	{
		//dodajemy punkty za ninja
		Messenger.Broadcast<int>("ScoreChanged", score);
		
		ninjasList.Remove(ninja);
		
		//jeżeli nie zakończony poziom, ładuj ponownie katapultę
		if(!CheckLevelComplete())
		{
			ChargeCatapult();
		}
	}
	
	private void EnemyDie(Enemy enemy, int score)
	{
		//dodajemy punkty za enemy
		Messenger.Broadcast<int>("ScoreChanged", score);
		
		enemysList.Remove(enemy);
	}
	
	private bool CheckLevelComplete()
	{
		if(enemysList.Count == 0)
		{
			return true;
		}
		else if(ninjasList.Count == 0 && enemysList.Count > 0)
		{
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Remaining ninjas die two seconds apart and the completion message follows after the last
	/// one. With 3 ninjas, Die runs at 0, 2 and 4 seconds and SendCompleteMessage at 6; with none
	/// it is sent at once. The count is taken before any Die runs.
	/// </summary>
	protected void LevelComplete()
	{
		int count = ninjasList.Count;
		
		for(int i=0; i<count;i++)
		{
			ninjasList[i].Invoke("Die", 2*i);
		}
		
		Invoke("SendCompleteMessage", count*2);
	}
	
	private void SendCompleteMessage()
	{
		// The Normal check makes complete and failed mutually exclusive, and each can fire only
		// once.
		if(levelStatus == LevelStatus.Normal)
		{
			levelStatus = LevelStatus.Successed;
			Messenger.Broadcast("LevelComplete");
		}
	}
	
	private void LevelFailed ()
	{
		if(levelStatus == LevelStatus.Normal)
		{
			Messenger.Broadcast("LevelFailed");
			levelStatus = LevelStatus.Failed;
		}
	}
	
}

public enum LevelStatus
{
	Normal,
	Successed,
	Failed,
	Paused,
	InAction
}
