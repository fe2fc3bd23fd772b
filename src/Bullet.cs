using UnityEngine;

/// <summary>
/// Data holder only; mass is read by other components.
/// </summary>
public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Mass of the object
    /// </summary>
    public float mass;
}
