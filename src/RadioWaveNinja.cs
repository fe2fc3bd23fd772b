/*
 * On its first contact outside Shooted, slows time to 0.4, turns off its gravity and shows its
 * effect for half a second, and schedules every Wood within 3 units to destruct.
 */
using UnityEngine;
using System.Collections;

public class RadioWaveNinja : Ninja
{
	public GameObject	effect;
	private bool		thisHit;

	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();
	}
	#endregion

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{		
		base.OnCollisionEnter2D(col);
		if (!thisHit && Status != NinjaStatus.Shooted)
		{
			thisHit = true;
			base.StartCoroutine("EffectTimer");
			Time.timeScale = 0.4f;
			thisRigidbody2D.gravityScale = 0f;
			effect.SetActive(true);
			
			Vector2 pos = new Vector2(thisTransform.position.x, thisTransform.position.y);
			// Every layer but the ninjas' and the enemies'.
			Collider2D[] hits = Physics2D.OverlapCircleAll(pos, 3.0f, ~(1 << LayerMask.NameToLayer("Ninja") | 1 << LayerMask.NameToLayer("Enemy")));			
			
			int L = hits.Length;
			Wood wood;
			for (int i = 0; i < L; i++)
			{
				wood = hits[i].GetComponent<Wood>();
				if (wood != null)
				{
					// 0.05 scaled seconds is 0.125 real seconds at the slowed scale.
					wood.Invoke("Destruct", 0.05f);
				}
			}
		}
	}

	IEnumerator EffectTimer()
	{ 		
		while (true)
		{	
			// WaitForSeconds runs on scaled time, so at scale 0.4 this half second lasts 1.25 real
			// seconds.
			yield return new WaitForSeconds(0.5f);
			Time.timeScale = 1;
			thisRigidbody2D.gravityScale = 1;
			break;
		}
	}
	#endregion
}
