/*
 * A component that only stores an integer, hardLevel, which is set in the inspector.
 */
using UnityEngine;

public class HardLevelButton : MonoBehaviour {
	
	public int hardLevel;
}
