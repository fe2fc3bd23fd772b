/*
 * Once per component, adds 2 to the ninja's Damage and scales its velocity by 1.5, so (4, -2)
 * becomes (6, -3).
 */
using UnityEngine;

// Ускорение ниндзя и увеличение урона
public class NinjaSpeedTapAction : NinjaTapAction {

    public override void Action (Vector3 worldTouchPoint) {
        if (!isAction) {
            isAction = true;
            ninja.Damage += 2;
            ninja.thisRigidbody2D.velocity = new Vector2(ninja.thisRigidbody2D.velocity.x * 1.5f,ninja.thisRigidbody2D.velocity.y * 1.5f);
        }
    }

}
