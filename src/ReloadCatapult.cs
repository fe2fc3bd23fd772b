/*
 * Reload broadcasts CatapultFree, freeing the catapult and stopping camera auto-move.
 */
using UnityEngine;

public class ReloadCatapult : MonoBehaviour
{
    public void Reload()
    {
        Messenger.Broadcast("CatapultFree");
    }
}
