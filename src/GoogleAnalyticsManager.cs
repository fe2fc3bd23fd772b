/*
 * Attached to a scene object, its Awake and quit hooks contain no code.
 */
using UnityEngine;

public class GoogleAnalyticsManager : MonoBehaviour {
	
	void Awake () {
	}
	
	void OnApplicationQuit() 
	{
	}
}
