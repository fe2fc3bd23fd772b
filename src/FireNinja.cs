/*
 * A ninja that turns on its fire effect when shot and, on a contact outside InHolder and Shooted,
 * calls Destruct on the object the base handler stored in colGo if it has a Wood, Ice or TNTBox.
 */
using UnityEngine;

public class FireNinja : Ninja
{
	public GameObject	fireEffect;

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{		
		if (Status != NinjaStatus.InHolder && Status != NinjaStatus.Shooted)
		{
			base.OnCollisionEnter2D(col);

			Wood	wood	= colGo.GetComponent<Wood>();
			Ice		ice		= colGo.GetComponent<Ice>();
			TNTBox	tnt		= colGo.GetComponent<TNTBox>();

			// Only the first match in the order Wood, Ice, TNTBox is destroyed.
			if (wood != null)
			{
				wood.Destruct();
			}
			else			
			if(ice != null)
			{
				ice.Destruct();
			}
			else
			if(tnt != null)
			{
				tnt.Destruct();
			}
			
		}
	}
	#endregion

	#region -= Shot =-
	public override void Shot()
	{
		base.Shot();
		fireEffect.SetActive(true);
	}
	#endregion
}
