/*
 * On the first qualifying hit, it explodes at the ninja's position with explosionRadius and force,
 * shakes the camera, frees the catapult and kills the ninja.
 */
using UnityEngine;

public class NinjaKamikadzeAction : NinjaCollisionAction {
	
	public float explosionRadius;
	public float force;
	
	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	public override void Action(Collision2D col)
	{
		base.Action(col);
		if(!isAction)
		{
			isAction = true;
			Explosion.CircleExplosion(thisTransform.position, explosionRadius, force);
			Messenger.Broadcast("CameraShake");
			Messenger.Broadcast("CatapultFree");
			ninja.Die();
		}
	}
}
