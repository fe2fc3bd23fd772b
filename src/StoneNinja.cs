/*
 * After the base handling, a contact outside InHolder and Shooted calls Destruct on the struck
 * object if it has a Stone.
 */
using UnityEngine;

public class StoneNinja : Ninja
{
	public GameObject	stoneEffect;

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{	
		if (Status != NinjaStatus.InHolder && Status != NinjaStatus.Shooted)
		{
			base.OnCollisionEnter2D(col);
			Stone stone = colGo.GetComponent<Stone>();
			
			if (stone != null)
			{
				stone.Destruct();
			}
		}
	}
	#endregion
}
