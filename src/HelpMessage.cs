using UnityEngine;

/// <summary>
/// Help popup tied to one ninja type; shown and hidden by turning its own object on and off.
/// </summary>
public class HelpMessage : MonoBehaviour {
	
	private Catapult catapult;
	public NinjaType ninjaType = NinjaType.NormalNinja;
	
	private GameObject thisGameObject;
	
	// Use this for initialization
	void Start () {
		// Cached in Start, so ShowMessage and HideMessage must not be called before Start has run.
		thisGameObject = this.gameObject;
	}
	
	public void ShowMessage()
	{
		thisGameObject.SetActive(true);
	}
	
	public void HideMessage(){
		thisGameObject.SetActive(false);
	}
}
