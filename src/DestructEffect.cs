using System.Collections;
using UnityEngine;

public class DestructEffect : MonoBehaviour
{
    public ParticleSystem ps;
    public GameObject go;

    void Start()
    {
    }

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    /// <summary>
    ///     Check every half second if the particle effect is alive
    /// </summary>
    IEnumerator CheckIfAlive()
    {
        // Loops until ps is unassigned or destroyed; a destroyed Unity object compares equal to
        // null.
        while (ps != null)
        {
            // The first check comes half a second after enabling.
            yield return new WaitForSeconds(0.5f);
            if (!ps.IsAlive(true))
            {
                go.SetActive(false);
                // This effect only needs to be disable because it is probably
                // destroyed by the obstacle.
            }
        }
    }
}
