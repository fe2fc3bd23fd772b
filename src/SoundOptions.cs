/*
 * Stores and broadcasts the inverse of each toggle, so a checked toggle means off, written as the
 * "True"/"False" text that Global parses.
 */
using UnityEngine;

public class SoundOptions : MonoBehaviour 
{
	public void setSound(UIToggle value)
	{
		Debug.Log ("Set sound"+value.value);
		PlayerPrefs.SetString ("Sounds", (!value.value).ToString());
		Messenger.Broadcast<bool> ("SoundsOnOff", !value.value);
	}

	public void setMusic(UIToggle value)
	{
		Debug.Log ("Set music"+value.value);
		PlayerPrefs.SetString ("Music", (!value.value).ToString());
		Messenger.Broadcast<bool> ("MusicOnOff", !value.value);
	}
}
