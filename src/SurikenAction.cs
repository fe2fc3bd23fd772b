/*
 * Each tap while the ninja is in the air and has charges spends one charge. It fires ten
 * projectiles at speed 20.5 at angles 0, 36 and so on up to 324.
 */
using UnityEngine;

public class SurikenAction : NinjaTapAction {

    public override void Action (Vector3 worldTouchPoint) {
        
        base.Action(worldTouchPoint);
        
        if (ninja != null && ninja.Status == NinjaStatus.InAir && actionCount > 0) {
            actionCount--;
            for (int i = 0; i < 10; i++)
            {
                Projectile toAddForceProjectile = SpawnProjectile();
                toAddForceProjectile.Launch(i * 36, 20.5f);
            }
        }
    }
}
