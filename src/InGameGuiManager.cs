/*
 * Toggles the complete or failed menu tween when the Messenger broadcasts LevelComplete or
 * LevelFailed. The listeners are added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class InGameGuiManager : MonoBehaviour {
	
	public TweenPosition completeMenu;
	public TweenPosition failedMenu;
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener("LevelComplete", LevelComplete);
		Messenger.AddListener("LevelFailed", LevelFailed);
	}
	
	void OnDestroy()
	{
		// Removes exactly the two handlers that Start added.
		Messenger.RemoveListener("LevelComplete", LevelComplete);
		Messenger.RemoveListener("LevelFailed", LevelFailed);
	}
	
	void LevelComplete()
	{
		Debug.Log("complete");
		completeMenu.Toggle();
	}
	
	void LevelFailed()
	{
		failedMenu.Toggle();
	}
}
