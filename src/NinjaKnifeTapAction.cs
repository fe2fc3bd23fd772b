using UnityEngine;


// Удар ножом 
public class NinjaKnifeTapAction : NinjaTapDirectionAction {

    public float projectileSpeed;	   // скорость снаряда
    protected int knifeAngle = 5;      // угол между ножами

    void Start () {
        base.Start();
    }  

    /// <summary>
    /// Fires a fan of three knives once per ninja, since isAction is never cleared here.
    /// </summary>
    public override void Action (Vector3 worldTouchPoint) {

        base.Action(worldTouchPoint);
        

        if (!isAction) {
            isAction = true;
            for (int i = 0; i < 3; i++) {

                // knifeAngle * 3 / 2 is integer math: with 5 it is 7, so the knives fly at
                // touchAngle -7, -2 and +3 degrees.
                float angle = touchAngle - knifeAngle * 3 / 2 + knifeAngle * i;
                Projectile toAddForceProjectile = SpawnProjectile();
                // Every knife sprite faces the touch direction, even though the side knives fly at
                // an offset.
                toAddForceProjectile.thisTransform.rotation = Quaternion.AngleAxis(touchAngle, new Vector3(0, 0, 1));
                toAddForceProjectile.Launch(angle, projectileSpeed);
            }
        }
    }

    /// <summary>
    /// Rotates the vector held in angleVector by angle in radians and normalizes the result.
    /// </summary>
    public static Vector2 AngleToVector(float angle) {
        Vector2 angleVector = new Vector2();
        float angleSin = Mathf.Sin(angle);
        float angleCos = Mathf.Cos(angle);
        float a = angleVector.x;
        float b = angleVector.y;
        angleVector.x = angleCos*a - angleSin*b;
        angleVector.y = angleCos*b + angleSin*a;
        return angleVector.normalized;
    }

}
