/*
 * Shows or hides its own GameObject on request. ninjaType is a public setting that defaults to
 * NormalNinja.
 */
using UnityEngine;

public class HelpMessage : MonoBehaviour {
	
	private Catapult catapult;
	public NinjaType ninjaType = NinjaType.NormalNinja;
	
	private GameObject thisGameObject;
	
	// Use this for initialization
	void Start () {
		thisGameObject = this.gameObject;
	}
	
	public void ShowMessage()
	{
		gameObject.SetActive(true);
	}
	
	public void HideMessage(){
		gameObject.SetActive(false);
	}
}
