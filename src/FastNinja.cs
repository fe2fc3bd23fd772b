/*
 * A ninja whose Awake sets its rigidbody's mass from the mass field, and whose contacts, after the
 * base damage handling, kill any Enemy outright and zero its health.
 */
using UnityEngine;

public class FastNinja : Ninja
{
	public float	mass = 1f;

	private void Awake()
	{
		base.Awake();
		if (GetComponent<Rigidbody2D>() != null)
			GetComponent<Rigidbody2D>().mass = mass;
	}

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{
		base.OnCollisionEnter2D(col);
		
		if (col.gameObject.GetComponent<Enemy>())
		{
			Enemy enemy = col.gameObject.GetComponent<Enemy>();
			enemy.Die();
			enemy.health = 0;
		}
	}
	#endregion
}
