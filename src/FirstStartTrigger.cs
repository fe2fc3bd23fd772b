/*
 * Shows language selection on later starts and clan selection on the first start.
 */
using UnityEngine;

public class FirstStartTrigger : MonoBehaviour
{
  public Transform selectClan;
  public Transform selectLanguage;
  
	// Use this for initialization
	void Start ()
	{
	  if (!Global.Instance.firstStart)
	  {
	    selectLanguage.gameObject.SetActive(true);
	  }
	  else
	  {
	    selectClan.gameObject.SetActive(true);
	  }
	}
}
