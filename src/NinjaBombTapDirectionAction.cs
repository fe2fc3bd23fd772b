/*
 * On the first tap action, launches the projectile straight down with the inherited force. Later
 * taps run only the base action.
 */
using UnityEngine;

public class NinjaBombTapDirectionAction : NinjaTapDirectionAction {
	
	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	public override void Action(Vector3 worldTouchPoint)
	{
		base.Action(worldTouchPoint);
		if(!isAction)
		{
			isAction = true;
			projectile.Launch( -Vector2.up , force );
			
		}
	}
}
