/*
 * Enables or disables the object's UIPlaySound from Global's sounds setting at Start, then follows
 * SoundsOnOff messages until OnDestroy removes the listener.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes sure the UIPlaySound looked up in Start exists.
/// </summary>
[RequireComponent (typeof (UIPlaySound))]
public class SoundTrigger : MonoBehaviour {
	UIPlaySound playSound;

	void Start () {
		playSound = GetComponent<UIPlaySound>();
		if(Global.Instance.sounds){
			EnableSound();
		}else{
			DisableSound();
		}
		Messenger.AddListener<bool>("SoundsOnOff", Sound);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener<bool>("SoundsOnOff", Sound);
	}
	
	void Sound(bool value)
	{
		// true enables the click sound and false silences it.
		playSound.enabled = (value);
	}
	
	void EnableSound()
	{
		playSound.enabled = (true);
	}
	
	void DisableSound()
	{
		playSound.enabled = (false);
	}
}
