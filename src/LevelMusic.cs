using UnityEngine;

/// <summary>
/// Plays the level music once at start, only if music is on.
/// </summary>
public class LevelMusic : MonoBehaviour {
	
	public AudioSource music;
	// Use this for initialization
	void Start () {
		if(Global.Instance.music)
			music.Play();
	}

}
