/*
 * Button targets that activate or deactivate a given panel GameObject.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public void ShowPanel(GameObject go)
	{
		go.SetActive(true);
	}

	public void HidePanel(GameObject go)
	{
		go.SetActive(false);
	}
}
