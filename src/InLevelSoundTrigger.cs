/*
 * Disables its AudioSource on Awake when Global's sounds setting is off.
 */
using UnityEngine;

public class InLevelSoundTrigger : MonoBehaviour {
	
	public AudioSource source;
	
	void Awake()
	{
		if(!Global.Instance.sounds)
			source.enabled = false;
	}
}
