/*
 * Maps each MouthType to a named sprite on the tk2dSprite found in Awake, so SetMouth works only
 * after Awake has run.
 */
using UnityEngine;

public class Mouth : MonoBehaviour
{

	public MouthType currentMouth;
	private tk2dSprite sprite;

	void Awake ()
	{
		sprite = gameObject.GetComponent<tk2dSprite> ();
	}

	public void SetMouth (MouthType type)
	{
		switch (type) {
		case MouthType.Angry:
			sprite.SetSprite ("MouthAngry1");
			break;
		case MouthType.Happy:
			sprite.SetSprite ("MouthSmile2");
			break;
		case MouthType.Original:
			sprite.SetSprite ("MouthNormal");
			break; 
		case MouthType.Sad:
			sprite.SetSprite ("MouthSad");
			break;
		}
	}
}

public enum MouthType
{
	Angry,
	Happy,
	Original,
	Sad
}
