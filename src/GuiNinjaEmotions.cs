/*
 * Animates a face by switching which eye and mouth GameObjects are active. On enable it picks a
 * random eye and mouth, and it starts two coroutines: one that picks again every 3 to 10 seconds
 * while randomEmotion is set, and one that blinks by alternating closedEyes with the eyes shown
 * before it. SwitchEyes records prevEyes so that the blink can restore them. currentEyes and
 * currentMouth must be assigned before the first switch, because each switch deactivates them.
 */
using UnityEngine;
using System.Collections;

public class GuiNinjaEmotions : MonoBehaviour {

	public GameObject[] eyes;
	public GameObject[] mouth;

	public GameObject closedEyes;
	private GameObject prevEyes;
	public GameObject currentEyes;
	
	private GameObject prevMouth;
	public GameObject currentMouth;
	
	public bool randomEmotion = true;
	public bool blink = true;

	void Start () {
	
	}
	
	void OnEnable () 
	{
		if(randomEmotion)
			StartCoroutine("RandomEmotion");
		
		SetEmotion();
		
		StartCoroutine("BlinkEmotion");
	}
	
	
	void OnDisable () 
	{
		// Coroutines started by name can be stopped by name, so these calls match the string
		// StartCoroutine calls in OnEnable.
		StopCoroutine("RandomEmotion");
		StopCoroutine("BlinkEmotion");
	}
	
	private IEnumerator RandomEmotion()
	{
		while(randomEmotion)
		{
			yield return new WaitForSeconds(Random.Range(3f, 10f));
			int emotionID = Random.Range(0, 3);
			if(randomEmotion)
				SetEmotion();
		}
	}
	
	private IEnumerator BlinkEmotion()
	{
		while(blink)
		{
			float min, max;
			// Open eyes stay open for 2 to 4 seconds, and closed eyes stay shut for 0.1 to 0.4
			// seconds.
			if(currentEyes != closedEyes)
			{
				min = 2f;
				max = 4f;
			}
			else
			{
				min = 0.1f;
				max = 0.4f;
			}
			                         
			yield return new WaitForSeconds(Random.Range(min, max));
			if(currentEyes != closedEyes)
				SwitchEyes(closedEyes);
			else
				SwitchEyes(prevEyes);
		}
		// When blink is turned off, the loop ends and the eyes are left closed.
		SwitchEyes(closedEyes);
	}
	
	
	
	public void SetEmotion()
	{
		SwitchMouth( mouth[Random.Range(0, mouth.Length)]);
		SwitchEyes(eyes[Random.Range(0, eyes.Length)]);
	}
	
	
	private void SwitchMouth(GameObject show)
	{
		currentMouth.SetActive(false);
		show.SetActive(true);
		currentMouth = show;
	}
	
	private void SwitchEyes(GameObject show)
	{
		currentEyes.SetActive(false);
		show.SetActive(true);
		prevEyes = currentEyes;
		currentEyes = show;
	}
}
