/*
 * Each tap while the ninja is in the air spends one charge and launches a spawned projectile
 * straight down with an impulse of 10. Taps repeat until the charges run out.
 */
using UnityEngine;

// Снаряд вниз
public class ProjectileDown : NinjaTapAction {

    public override void Action (Vector3 worldTouchPoint) {
        if (ninja != null && ninja.Status == NinjaStatus.InAir && actionCount > 0) {
            actionCount--;
            Projectile toAddForceProjectile = SpawnProjectile();
            toAddForceProjectile.Launch(-Vector3.up, 10f, ForceMode2D.Impulse);
        }
    }
}
