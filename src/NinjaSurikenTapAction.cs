/*
 * Fires a fan of starsCount projectiles centred on the direction from the ninja to the touch. Only
 * the first tap fires, because isAction is never reset here.
 */
using UnityEngine;

// Суйрикэны
public class NinjaSurikenTapAction : NinjaTapDirectionAction {

    public float projectileSpeed;	   // скорость снаряда
    public int starsCount=3;
    public float starAngle = 10;

        void Start () {
        base.Start();

	} 

    public override void Action (Vector3 worldTouchPoint) {
        // The base call computes touchAngle from the touch point, so it must run before the fan is
        // laid out.
        base.Action(worldTouchPoint);
        



			if (!isAction) {
				isAction = true;
	            // The fan starts half its width below touchAngle and steps by starAngle. Three
	            // stars at 10 give -10, 0 and +10. Dividing by 2f keeps half steps for even
	            // counts, so four stars give -15, -5, 5 and 15.
	            for (int i = 0; i < starsCount; i++)
	            {
	                //Суйрикэны	
	                float angle = touchAngle - starAngle * (starsCount - 1)/2f + starAngle * i;
	                Projectile toAddForceProjectile = SpawnProjectile();
	                toAddForceProjectile.Launch(angle, projectileSpeed);
	            }	
			}
            
        

    }


    /// <summary>
    /// Rotates the unit x vector held in angleVector by angle in radians and normalizes it.
    /// </summary>
    public static Vector2 AngleToVector(float angle) {
        // For example, an angle of π/2 yields (0, 1).
        Vector2 angleVector = new Vector2(1, 0);
        float angleSin = Mathf.Sin(angle);
        float angleCos = Mathf.Cos(angle);
        float a = angleVector.x;
        float b = angleVector.y;
        angleVector.x = angleCos*a - angleSin*b;
        angleVector.y = angleCos*b + angleSin*a;
        return angleVector.normalized;
    }

}
