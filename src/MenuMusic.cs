/*
 * Plays the menu music at Start if Global's music setting is on, then starts or stops it whenever
 * MusicOnOff is broadcast with true or false.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour {
	
	public AudioSource music;
	// Use this for initialization
	void Start () {
		if(Global.Instance.music)
			StartMusic();
		Messenger.AddListener<bool>("MusicOnOff", Music);
	}
	
	void OnDestroy()
	{
		// Removes the same handler that Start added.
		Messenger.RemoveListener<bool>("MusicOnOff", Music);
	}
	
	void Music(bool value)
	{
		if(value)
			StartMusic();
		else
			StopMusic();
		
	}
	
	public void StartMusic()
	{
		music.Play();
	}
	
	public void StopMusic()
	{
		music.Stop();
	}

}
