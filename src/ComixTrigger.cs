/*
 * Unless this is the first start, this object hides itself on start and shows the main menu.
 */
using UnityEngine;

public class ComixTrigger : MonoBehaviour
{
  public Transform mainMenu;
	// Use this for initialization
	void Start ()
	{
	  if (!Global.Instance.firstStart)
	  {
	    gameObject.SetActive(false);
	    mainMenu.gameObject.SetActive(true);
	  }
	}
}
