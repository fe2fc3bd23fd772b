/*
 * When the ninja hits an object tagged Construction or Enemy, it frees the catapult, kills the
 * ninja and copies the hit object.
 */
using UnityEngine;

public class NinjaChangelingAction : NinjaCollisionAction {
	
	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	public override void Action(Collision2D col)
	{
		Transform colliderTransform = col.transform;
		if(colliderTransform.tag == "Construction" || colliderTransform.tag == "Enemy")
		{
			Messenger.Broadcast("CatapultFree");
			ninja.Die();
			GameObject targetObject = col.gameObject;
			// The copy appears at the ninja's position, with the rotation of the object that was
			// hit.
			Instantiate(targetObject , thisTransform.position , colliderTransform.rotation);
		}
	}
}
