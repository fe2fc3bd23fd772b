/*
 * Makes a ninja hop at random every 3 to 6 whole seconds for as long as its status is Shooted; the
 * coroutine ends at the first check that finds any other status.
 */
using UnityEngine;
using System.Collections;

public class NinjaRandomJump : MonoBehaviour
{
	private Ninja	ninja;

	private void Start()
	{
		ninja = GetComponent<Ninja>();
		base.StartCoroutine("NinjaJump");
	}

	private void OnDestroy()
	{
		base.StopCoroutine("NinjaJump");
	}

	private IEnumerator NinjaJump()
	{
		while (true)
		{			
			yield return new WaitForSeconds (Random.Range(3, 7));

			if (ninja.Status != NinjaStatus.Shooted)
				break;

			if (ninja.thisRigidbody2D.velocity.y < 0.1f)
			{
				// 0 to 100 inclusive, so 81 of 101 draws add a spin.
				bool	rotate = Random.Range(0, 101) <= 80 ? true : false;
				float	jumpVelocity = 2 * Random.Range(2.1f, 2.4f);

				ninja.thisRigidbody2D.AddForce(Vector2.up * ninja.thisRigidbody2D.mass * jumpVelocity, ForceMode2D.Impulse);

				if (rotate)
				{
					int		rotationDirection	= Random.Range(0, 2) == 1 ? 1 : -1;
					// With jumpVelocity 4.5 and gravity y of -9.81, the spin lasts 18 / 9.81,
					// about 1.83 seconds.
					float	rotateTime			= Mathf.Abs((jumpVelocity * 4) / Physics2D.gravity.y);
					iTween.RotateBy(ninja.thisGameObject, new Vector3(0, 0, rotationDirection), rotateTime);
				}
			}
		}
	}
}
