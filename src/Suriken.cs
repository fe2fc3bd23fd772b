/*
 * Projectile that kills any Enemy it hits by dealing damage equal to that enemy's health.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
public class Suriken : Projectile
{

	private void Awake()
	{
		// Caches components early so Launch works before Unity calls Start.
		Start ();
	}

	protected override void OnCollisionEnter2D(Collision2D col)
	{
		base.OnCollisionEnter2D(col);

		var enemy = col.gameObject.GetComponent<Enemy>();
		if (enemy != null)
		{
			enemy.Damage(enemy.health);
		}

		thisRigidBody2D.isKinematic = false;
	}

}
