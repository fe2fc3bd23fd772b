using UnityEngine;

/// <summary>
/// Disables the ads object in the paid edition, which is told apart by its bundle identifier.
/// </summary>
public class AdmobController : MonoBehaviour
{
	#region Private methods

    private void Awake()
    {
        // The identifier must match the paid build's bundle ID exactly, or ads stay active there.
        if (Application.bundleIdentifier == "com.SampleDeveloper.AngryNinjaLegends.Pro")
        {
            // Deactivating the whole GameObject also stops any ad components attached to it.
            gameObject.SetActive(false);
        }
    }

    #endregion
}
