/*
 * On its first handled contact, releases its virus effect and makes every Enemy within 4 units die
 * one second later.
 */
using UnityEngine;

public class VirusNinja : Ninja
{
	public GameObject	virusEffect;
	public GameObject	achooEffect;
	private Transform	virusEffectTransform;

	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();
		virusEffectTransform = virusEffect.transform;
	}
	#endregion

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{		
		// Hit is false only until the base handler's first run, so this fires once.
		if (Status != NinjaStatus.InHolder && Status != NinjaStatus.Shooted && !Hit)
		{			
			base.OnCollisionEnter2D(col);

			Vector2 pos = new Vector2(thisTransform.position.x, thisTransform.position.y);
			Collider2D[] hits = Physics2D.OverlapCircleAll(pos, 4.0f, 1 << LayerMask.NameToLayer("Enemy"));			
			Enemy enemy;
			
			int L = hits.Length;
			
			// Unparented so the effect stays where the contact happened when the ninja moves or is
			// hidden.
			virusEffectTransform.parent = null;
			virusEffect.SetActive(true);

			for (int i = 0; i < L; i++)
			{
				enemy = hits[i].GetComponent<Enemy>();
				if (enemy != null)
				{
					enemy.Invoke("Die", 1);
				}
			}
		}
	}
	#endregion
}
