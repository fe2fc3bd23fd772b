/*
 * Explodes on its first collision while its rigidbody is not kinematic. It spawns and activates a
 * copy of boomEffect at its position, calls Explosion.CircleExplosion with explosionRadius and
 * force, broadcasts "CameraShake" and deactivates itself; boom stops a second explosion.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
public class Bomb : Projectile
{
	private bool	boom;
	public GameObject	boomEffect;
	public float		force = 10f;
	public float		explosionRadius = 1.5f;

	private void Awake()
	{
		Start();
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		if (!thisRigidBody2D.isKinematic && !boom)
		{
			Boom();
			boom = true;
		}
	}

	private void Destruct()
	{
		thisTransform.gameObject.SetActive(false);
	}

	private void Boom()
	{
		GameObject boomEff = (GameObject)Instantiate(boomEffect, thisTransform.position, 
		                                             Quaternion.identity);
		boomEff.SetActive(true);
		
		Explosion.CircleExplosion(thisTransform.position, explosionRadius, force);
		
		Messenger.Broadcast("CameraShake");
		
		Destruct();
	}
}
