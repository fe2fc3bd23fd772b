/*
 * Holds the audio sources a ninja picks from at random: hitSounds on impact, jumpSounds when shot.
 */
using UnityEngine;

public class NinjaSounds : MonoBehaviour
{
	public AudioSource[]	hitSounds;
	public AudioSource[]	jumpSounds;
}
