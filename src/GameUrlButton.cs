/*
 * Click opens the store details page for androidBundleId through a market URL.
 */
using UnityEngine;

public class GameUrlButton : MonoBehaviour
{
  public string IOSUrl;
  public string androidBundleId;

  public void Click()
  {
    print(123123);
    Application.OpenURL("market://details?id=" + androidBundleId);
  }
}
