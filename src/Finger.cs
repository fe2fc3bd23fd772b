/*
 * Shows or hides the finger object when the ShowFinger and HideFinger messages arrive.
 */
using UnityEngine;

public class Finger : MonoBehaviour
{

  NinjaTapAction tapAction;
  public GameObject finger;

  void Start()
  {
    // Both messages are marked permanent and subscribed here; OnDestroy unsubscribes them so no
    // handler stays registered on a destroyed component.
    Messenger.MarkAsPermanent("ShowFinger");
    Messenger.AddListener("ShowFinger",ShowFinger);Messenger.MarkAsPermanent("HideFinger");
    Messenger.AddListener("HideFinger",HideFinger);
  }

  void OnDestroy()
  {
    Messenger.RemoveListener("ShowFinger", ShowFinger);
    Messenger.RemoveListener("HideFinger",HideFinger);
  }

  void OnDeactivate()
  {
    Messenger.RemoveListener("ShowFinger", ShowFinger);
    Messenger.RemoveListener("HideFinger", HideFinger);
  }

  void ShowFinger()
  {
    finger.SetActive(true);
  }

  void HideFinger()
  {
    finger.SetActive(false);
  }

}
