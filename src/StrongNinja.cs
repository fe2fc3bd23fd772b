/*
 * Calls Destruct on a Construction it strikes outside InHolder and Shooted, on the first such hit
 * and again on any later contact with speed above 4; thisHit is set only when a construction is
 * struck.
 */
using UnityEngine;

public class StrongNinja : Ninja
{
	private bool	thisHit;
	public float	mass = 1f;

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
			
			if(!thisHit || speed > 4)
			{
				Construction construction = col.gameObject.GetComponent<Construction>();
		
				if (construction != null)
				{		
					thisHit = true;
					construction.Destruct();
				}
				
				thisRigidbody2D.velocity = thisRigidbody2D.velocity ;
			}
		}
	}
	#endregion
}
