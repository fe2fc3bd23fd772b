/*
 * While enabled, checks the attached particle system every half second and deactivates this object
 * once it has no live particles.
 */
using UnityEngine;
using System.Collections;

public class DestructConstructionAfterEffect : MonoBehaviour
{
  private ParticleSystem ps;

	private void OnEnable()
	{
	  ps = GetComponent<ParticleSystem>();
	  StartCoroutine("CheckIfAlive");
	}

  private IEnumerator CheckIfAlive()
  {
    while (ps != null)
    {
      yield return new WaitForSeconds(0.5f);
      if (!ps.IsAlive())
      {
        gameObject.SetActive(false);
      }
    }
  }
}
