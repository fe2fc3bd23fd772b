/*
 * FixedUpdate pushes the first constrCollsL rigidbodies in constrRigidBody2D with a random impulse
 * each physics step while _hit is set and timer is not. ConstructionsInField and
 * ForceToConstructions poll the ninja's speed every 0.3 and 0.1 seconds; once speed times 3.6 is
 * at most 1, they mark it Landing, free the catapult and call Die.
 */
using UnityEngine;
using System.Collections;

public class EarthNinja : Ninja
{
	Vector2		groundPosition;
	GameObject	tornadoEffect;
	bool _hit;
	bool timer;
	
	Collider2D[] constrColliders;
	Rigidbody2D[] constrRigidBody2D;
	int constrCollsL;

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{		
		base.OnCollisionEnter2D(col);

		if (!_hit)
		{
		}
	}
	
	IEnumerator MyTimer()
	{		
		while (true)
		{	
			// The loop body runs once: two seconds after the coroutine starts, timer is set and it
			// ends.
			yield return new WaitForSeconds(2);
			timer = true;
			break;
		}
	}
	#endregion

	void FixedUpdate()
	{
		if (_hit && !timer)
		{
			for (int i = 0; i < constrCollsL; i++)
			{
				constrRigidBody2D[i].AddForce(new Vector2(Random.Range(-1, 1), Random.Range(-5, -10)), ForceMode2D.Impulse);
			}
		}
	}

	#region -= ConstructionsInField =-
	IEnumerator ConstructionsInField()
	{		
		while (true)
		{	
			yield return new WaitForSeconds(0.3f);		
			if (thisRigidbody2D.velocity.magnitude * 3.6 <= 1)			
			{	
				Status = NinjaStatus.Landing;
				Messenger.Broadcast("CatapultFree");				
				Die();
				break;
			}
		}
	}
	#endregion

	IEnumerator ForceToConstructions() {
		while (true) {
			yield return new WaitForSeconds (0.1f);
			if (thisRigidbody2D.velocity.magnitude * 3.6 <= 1) { 	
				Status = NinjaStatus.Landing;
				Messenger.Broadcast ("CatapultFree");
				Die ();
				break;	
			}
		}
	}

}
