/*
 * Handles the in-level buttons. Pause and resume set LevelManager's status and broadcast a status
 * name. Restart, menu and next call Global.RestartLevel and then load a scene, and
 * Global.restarted records whether the load is a restart. Start looks up Global and LevelManager,
 * so the buttons rely on it having run.
 */
using UnityEngine;

public class InLeveButtonsControl : MonoBehaviour {
	
	private Global global;
	private LevelManager levelManager;
	public GameObject menu;
	
	// Use this for initialization
	void Start () {
		global = Object.FindObjectOfType(typeof(Global)) as Global;
		levelManager = Object.FindObjectOfType(typeof(LevelManager)) as LevelManager;
	}
	
	
	/*MANUAL BUTTONS ACTION*/
	
	
	public void PauseButton()
	{
		levelManager.levelStatus = LevelStatus.Paused;
		Messenger.Broadcast(LevelStatus.Paused.ToString());
	}
	
	public void BackButton()
	{
		levelManager.levelStatus = LevelStatus.Normal;
		Messenger.Broadcast(LevelStatus.InAction.ToString());
	}
	
	public void RestartButton()
	{
		// The flag is static, so it keeps its value through the scene load.
		Global.restarted = true;
		Debug.Log("Level name = " + Application.loadedLevelName);
		Global.Instance.RestartLevel();
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void MenuButton()
	{
		Global.restarted = false;
		Global.Instance.RestartLevel();
		Application.LoadLevel("Main menu");
	}
	
	public void NextButton(){
		Global.restarted = false;
		Global.Instance.RestartLevel();
		global.level++;
		// Scene names follow the pattern Level<N>Clan<M>. For example, level 3 incremented to 4 in
		// clan 2 loads Level4Clan2.
		Application.LoadLevel("Level" + global.level + "Clan" + global.selectedClan);
		
	}
	
}
