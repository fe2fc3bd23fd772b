/*
 * On the first tap, if the ninja is in the air and has charges left, spawns three projectile
 * copies at its position. Each gets the ninja's velocity, rotated a little and scaled a little.
 */
using UnityEngine;

public class NinjaTrippleBombTapAction : NinjaTapAction  {

    void Start () {
        base.Start();
    }

    public override void Action (Vector3 worldTouchPoint) {
        // базовая реакция
        if (!isAction) {
            // действие выполняется
            isAction = true;
            
            // isAction is already set, so a tap while the ninja is grounded also blocks all later
            // taps.
            if (ninja != null && ninja.Status == NinjaStatus.InAir && actionCount > 0) {
                actionCount--;

                // The bonus grows before each use, so the three multipliers are 0.9 + 0.10 = 1.0,
                // then 1.05, then 1.10.
                float speedBonus = .05f;
                
                // для каждого из 3 снарядов
                for (int i = -1; i <=1; i++) {
                    // спаун снаряда
                    Projectile toAddForceProjectile = (Projectile) Instantiate(projectile,thisTransform.position,thisTransform.rotation);
                    toAddForceProjectile.gameObject.SetActive(true);
                    // Turned off so the physics body moves under the velocity set below.
                    toAddForceProjectile.thisRigidBody2D.isKinematic = false;
                    
                    // к скорости ниндзя прибавляется угол
                    Vector2 dirVec = Quaternion.AngleAxis(2*i-2, new Vector3(0,0,1)) * new Vector2(ninja.thisRigidbody2D.velocity.x, ninja.thisRigidbody2D.velocity.y) ;

                    // меняем скорость снаряда, каждый следующий снаряд быстрее
                    speedBonus += .05f;
                    // The rotation angle is 2*i - 2, which gives -4, -2 and 0 degrees for i = -1,
                    // 0 and 1. With a ninja velocity of (10, 0), the last copy leaves at (11, 0).
                    toAddForceProjectile.thisRigidBody2D.velocity = dirVec * (0.9f+speedBonus);
                }
            }
        }
    }
}
