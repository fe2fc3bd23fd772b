/*
 * On hitting a Construction that is not on the TNT box layer, it awards that construction's score
 * and makes it see-through.
 */
using UnityEngine;

public class NinjaInvisibleAction : NinjaCollisionAction {

	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	public override void Action(Collision2D col)
	{
		base.Action(col);
		GameObject colliderObject = col.gameObject;
		Construction construction = colliderObject.GetComponent<Construction>();
		if(construction != null && colliderObject.layer != LayerMask.NameToLayer("TNT box"))
		{
			Messenger.Broadcast<int>("ScoreChanged", construction.score);
			GameObject constructionOb = construction.gameObject;
			tk2dBaseSprite sprite = constructionOb.GetComponent<tk2dBaseSprite>();
			// Moving the object to the InvisibleConstruction layer changes which layer masks and
			// collisions include it.
			constructionOb.layer = LayerMask.NameToLayer("InvisibleConstruction");
			Color color = sprite.color;
			// Keeps the sprite's colour and sets its alpha to 0.3.
			Color myColor = new Color(color.r, color.g, color.b, 0.3f);
			sprite.color = myColor;
		}
	}
}
