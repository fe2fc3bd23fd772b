/*
 * After the base handling, a contact outside InHolder and Shooted at speed 4 or more also hits the
 * struck construction for half or all of its current health, chosen at random; 7 health gives 3 or
 * 7.
 */
using UnityEngine;

public class ChakiNinja : Ninja
{
	int[]	randDamage = new int[2];

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{				
		if (Status != NinjaStatus.InHolder && Status != NinjaStatus.Shooted)
		{
			base.OnCollisionEnter2D(col);
			
			if (speed >= 4 && construction != null)
			{
				randDamage[0] = construction.currentHealth / 2;
				randDamage[1] = construction.currentHealth;
				construction.hit(randDamage[Random.Range(0, 2)]);
			}
		}
	}
	#endregion
}
