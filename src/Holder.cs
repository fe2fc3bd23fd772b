using UnityEngine;
using System.Collections;

/// <summary>
/// A class for the store ninjas.
/// </summary>
public class Holder : MonoBehaviour
{
    #region Public fields

    /// <summary>
    /// A list of ninjas.
    /// </summary>
    public ArrayList ninjasList;
    /// <summary>
    /// The max ninjas.
    /// </summary>
    public int maxNinjas;
    /// <summary>
    /// The index of current ninja.
    /// </summary>
    public int currentIndex;

    #endregion
}
