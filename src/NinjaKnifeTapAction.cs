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

                // With 5 the knives fly at touchAngle -5, 0 and +5 degrees.
                float angle = touchAngle - knifeAngle * (3 - 1) / 2 + knifeAngle * i;
                Projectile toAddForceProjectile = SpawnProjectile();
                // Every knife sprite faces the touch direction, even though the side knives fly at
                // an offset.
                toAddForceProjectile.thisTransform.rotation = Quaternion.AngleAxis(touchAngle, new Vector3(0, 0, 1));
                toAddForceProjectile.Launch(angle, projectileSpeed);
            }
        }
    }

    /// <summary>
    /// Rotates the unit x vector held in angleVector by angle in radians and normalizes the result.
    /// </summary>
    public static Vector2 AngleToVector(float angle) {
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
