/*
 * Fills a UIWrapContent with copies of one clan's ninjas. Awake picks the clan array from
 * selectedClan, then instantiates each ninja's GameObject as an active child of the container.
 */
using UnityEngine;

public class ManualNinjaSelect : MonoBehaviour {

	public UIWrapContent container;
	public Ninja[] clan1;
	public Ninja[] clan2;
	public Ninja[] clan3;
	public Ninja[] clan4;
	public Ninja[] clan5;

	Ninja[] ninjas;
	int selectedClan = 1;
	
	void Awake () {
		switch(selectedClan){
		case 1:
			ninjas = clan1;
			break;
		case 2:
			ninjas = clan2;
			break;
		case 3:
			ninjas = clan3;
			break;
		case 4:
			ninjas = clan4;
			break;
		case 5:
			ninjas = clan5;
			break;
		}
		
		for (int i=0; i < ninjas.Length; i++)
		{
			// Each prefab's GameObject is copied, so the originals in the arrays are left as they
			// are.
			Spawn(ninjas[i].gameObject);
		}
	}
	
	void Spawn(GameObject go)
	{
		GameObject child = Instantiate(go) as GameObject;
		child.transform.parent = container.gameObject.transform;
		// The position is set after reparenting and is in world space, so each copy starts at the
		// world origin.
		child.transform.position = new Vector3(0,0,0);
		child.SetActive(true);
	}

}
