/*
 * After the base handling, a contact outside InHolder and Shooted kills any Enemy struck by
 * dealing one more damage than its health.
 */
using UnityEngine;

public class SwordNinja : Ninja
{
	private bool	thisHit;

	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();
	}
	#endregion

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{		
		if (Status != NinjaStatus.InHolder && Status != NinjaStatus.Shooted)
		{
			base.OnCollisionEnter2D(col);
			Enemy enemy = col.gameObject.GetComponent<Enemy>();
			
			if (enemy != null)
			{
				enemy.Damage(enemy.health+1);
			}
		}
	}
	#endregion
}
