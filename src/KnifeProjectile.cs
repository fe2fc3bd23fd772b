/*
 * On any collision, deals a Construction or Enemy it strikes damage equal to that target's health,
 * then deactivates itself.
 */
using UnityEngine;

public class KnifeProjectile : Projectile
{
	private void Awake()
	{
		base.Start();
	}

	private void OnCollisionEnter2D(Collision2D col) {
		GameObject go = col.gameObject;
		Construction c = go.GetComponent<Construction> ();
		Enemy e = go.GetComponent<Enemy> ();

		if (c != null) {
			c.hit (c.health);
		}

		if (e != null) {
			e.Damage(e.health);
		}

		thisTransform.gameObject.SetActive (false);
	}
}
