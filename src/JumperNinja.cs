/*
 * Bounces on each contact outside InHolder and Shooted until its jumps run out, every bounce
 * weaker than the one before.
 */
using UnityEngine;

public class JumperNinja : Ninja
{
	public int jumps = 5;
	public float jumpDistance = 5;

	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();
	}
	#endregion

	#region -= Jump =-
	private void Jump()
	{
		thisRigidbody2D.velocity = Vector2.zero;
		// Upward impulse is 3 per remaining jump: with jumps = 5 the bounces get 15, 12, 9, 6 and
		// 3.
		thisRigidbody2D.AddForce(new Vector2(0.5f, 3f * jumps), ForceMode2D.Impulse);
		jumps--;
	}
	#endregion

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{
		if (Status != NinjaStatus.InHolder && Status != NinjaStatus.Shooted)
		{
			base.OnCollisionEnter2D(col);
			if (jumps > 0)				
				Jump();
		}
	}
	#endregion
}
