/*
 * Drives a face's expression. Start finds the Eyes and Mouth components among the children, sets
 * Happy and starts the coroutines. RandomEmotion switches among four emotions at random intervals,
 * and BlinkEmotion toggles the eyes between closed and the eyes of the current emotion. SetEmotion
 * builds the Emotion subclass and draws one eyes and one mouth entry from its arrays.
 */
using UnityEngine;
using System.Collections;

public class Emotion
{
	public EmotionType emotion;
    public EyesType[] eyes;
    public MouthType[] mouth;
	
	public EyesType currentEyes;
	public MouthType currentMouth;
}

public class EmotionsManager : MonoBehaviour
{
	public Emotion prevEmotion;
	public Emotion emotion;
    private Eyes eyes;
    private Mouth mouth;
	public bool randomEmotion = true;
	public bool blink = true;

	void Start ()
	{
        eyes = gameObject.GetComponentInChildren<Eyes> ();
        mouth = gameObject.GetComponentInChildren<Mouth> ();
		if (randomEmotion)
			StartCoroutine ("RandomEmotion");
		
		// The random coroutine has only reached its first wait of at least 3 seconds, so Happy is
		// the first emotion shown, and emotion.currentEyes is set before BlinkEmotion reads it.
		SetEmotion (EmotionType.Happy);
        StartCoroutine ("BlinkEmotion");
        
        
	}

	IEnumerator RandomEmotion ()
	{
		while (randomEmotion) {
			yield return new WaitForSeconds (Random.Range (3.0f, 10.0f));
            // The int overload excludes 4, so IDs 0 to 3 map to the four cases below, and Die, the
            // hits and CloseEyes are never picked here.
            int emotionID = Random.Range (0, 4);
			// Checked again because the flag may have been cleared during the wait.
			if (randomEmotion) {
				switch (emotionID) {
				case 0:
					SetEmotion (EmotionType.Angry);
					break;
				case 1:
					SetEmotion (EmotionType.Happy);
					break;
				case 2:
					SetEmotion (EmotionType.Sad);
					break;
				case 3:
					SetEmotion (EmotionType.Original);
					break;
				}
			}
		}
	}

	IEnumerator BlinkEmotion ()
	{
		while (blink) {
			// в закрытом состоянии смотрим чаще
			float min;
			float max;
			// Open eyes stay open 2 to 4 seconds before closing; closed eyes reopen after 0.1 to
			// 0.4 seconds, which keeps each blink short.
			if (eyes.currentEyes != EyesType.Closed) {
				min = 2f;
                max = 4f;
			} else {
				min = 0.1f;
				max = 0.4f;
			}
			yield return new WaitForSeconds (Random.Range (min, max));
			if (eyes.currentEyes != EyesType.Closed) {
				eyes.SetEyes(EyesType.Closed);
			} else {
				eyes.SetEyes(emotion.currentEyes);
			}
		}
		// When blink is turned off, the loop ends by showing the emotion's eyes rather than
		// leaving them closed.
		eyes.SetEyes(emotion.currentEyes);
	}

	public void SetEmotion (EmotionType type)
	{
		emotion = null;
		switch (type) {
		case EmotionType.Angry:
			emotion = new AngryEmotion ();
			break;
		case EmotionType.Die:
			emotion = new DieEmotion ();
			break;
		case EmotionType.Happy:
			emotion = new HappyEmotion ();
			break;
		case EmotionType.Hit1:
			emotion = new Hit1Emotion ();
			break;
		case EmotionType.Hit2:
			emotion = new Hit2Emotion ();
			break;
		case EmotionType.Original:
			emotion = new OriginalEmotion ();
			break;
		case EmotionType.Sad:
			emotion = new SadEmotion ();
			break;
		case EmotionType.CloseEyes:
			emotion = new CloseEyesEmotion ();
			break;
		}
		if (emotion.eyes != null) {
			// Upper bound is exclusive for ints, so the index runs from 0 to Length - 1.
			int eyestype = Random.Range (0, emotion.eyes.Length);
			eyes.SetEyes (emotion.eyes [eyestype]);
			// Stored so that BlinkEmotion reopens to these same eyes instead of drawing new ones.
			emotion.currentEyes = emotion.eyes [eyestype];
		}
		
		// This is null for CloseEyesEmotion, so that emotion leaves the mouth sprite as it was.
		if (emotion.mouth != null) {
			int mouthtype = Random.Range (0, emotion.mouth.Length);
			mouth.SetMouth (emotion.mouth [mouthtype]);
			emotion.currentMouth = emotion.mouth [mouthtype];
		}
	}

}

public enum EmotionType
{
	Angry,
	Die,
	Happy,
	Hit1,
	Hit2,
	Original,
	Sad,
	CloseEyes
}
