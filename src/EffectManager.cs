using System.Collections;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public ParticleSystem thisParticleSystem;
    public GameObject thisGameObject;

    // Use this for initialization
    void Start()
    {
        // Unity's bool check also treats destroyed references as missing, so those fall back to
        // this object and its own ParticleSystem.
        if (!thisGameObject)
            thisGameObject = gameObject;
        if (!thisParticleSystem)
            thisParticleSystem = GetComponent<ParticleSystem>();
    }

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    /// <summary>
    /// Check every second if the particle effect is alive
    /// </summary>
    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            // Start runs before this first check, so both fields are filled by then.
            yield return new WaitForSeconds(1f);
            if (!thisParticleSystem.IsAlive(true))
            {
                // This effect only needs to be disable because it is probably
                // destroyed by the obstacle.
                if (thisGameObject)
                    thisGameObject.SetActive(false);
                // Polling stops here; re-enabling starts a fresh check through OnEnable.
                break;
            }
        }
    }
}
