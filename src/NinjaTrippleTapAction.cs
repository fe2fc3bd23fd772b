/*
 * On the first tap, if the ninja is in the air and has charges left, clones it twice so three
 * ninjas fly in a spread. The original keeps its path. The clones get the same horizontal speed
 * and a vertical speed 2 lower or 2 higher.
 */
using UnityEngine;

public class NinjaTrippleTapAction : NinjaTapAction  {

    public override void Action (Vector3 worldTouchPoint) {
        // базовая реакция
        if (!isAction) {
            // действие выполняется
            isAction = true;
            
            if (ninja != null && ninja.Status == NinjaStatus.InAir && actionCount > 0) {
                actionCount--;
                
                // для каждого из 3 вариантов, центральный не меняется
                for (int i = -1; i <=1; i++) {
                    
                    // i = 0 is the original ninja, so only two clones are made.
                    if (i != 0) {
                        // спаун ниндзя
                        Ninja toAddForceNinja = (Ninja)Instantiate(ninja,thisTransform.position,thisTransform.rotation);
                        
                        // отключаем сообщения о смерти
                        toAddForceNinja.dontFree = true;
                        // Both flags are set on the clones only; the original ninja keeps its own
                        // death handling.
                        toAddForceNinja.dontMessageDie = true;
                        
                        // для нецентрального прибавляется-отнимается вектор скорости
                        toAddForceNinja.Shot();
                        // For example, an original velocity of (5, 1) gives the clones (5, -1) for
                        // i = -1 and (5, 3) for i = 1.
                        toAddForceNinja.thisRigidbody2D.velocity = new Vector2(ninja.thisRigidbody2D.velocity.x, ninja.thisRigidbody2D.velocity.y + i * 2) ;
                    }
                }
            }
        }
    }
}
