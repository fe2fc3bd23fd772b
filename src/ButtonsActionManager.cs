using UnityEngine;

/// <summary>
/// Class for work with buttons.
/// </summary>
public class ButtonsActionManager : MonoBehaviour
{
    #region Public methods

    /// <summary>
    /// Saves the chosen hard level.
    /// </summary>
    /// <param name="hardLevel">New hard level.</param>
    public void HardLevelButoon(int hardLevel)
    {
        // The "HardLevel" key must match the key used wherever the difficulty is read back; the
        // value is stored as given, with no range check.
        PlayerPrefs.SetInt("HardLevel", hardLevel);
    }

	#endregion
}
