using UnityEngine;

// Громовой удар. Останавливает время
public class NinjaThunderTapAction : NinjaTapAction {
    
    public GameObject thunderSplash;            // Игровой объект эффекта


    // Что происходит при нажатии на экран
    public override void Action (Vector3 worldTouchPoint) { 
        if (!isAction) {
            // действие выполняется
            isAction = true;
            
            Time.timeScale = 0.3f;          // время замедляется
            ninja.thisRigidbody2D.gravityScale = 0;         // отключается гравитация
            // Invoke runs on scaled time, so at 0.3 one second lasts about 3.3 real seconds.
            Invoke("StopSlow",1f);          // остановка замедления
            
            // Находим все конструкции в области
            Collider2D[] cs = Physics2D.OverlapCircleAll(transform.position, 3f);
            for (int i = 0;   i < cs.Length;   i++) {
                Construction topConstruction = cs[i].GetComponent<Construction>();
                // Only colliders carrying both a Rigidbody2D and a Construction are destroyed.
                if (cs[i].GetComponent<Rigidbody2D>() != null && topConstruction != null) {
                    // A delay of 0 defers Destruct to the next Invoke check instead of calling it
                    // inside the loop.
                    topConstruction.Invoke("Destruct",0f);
                }
            }

            // активация эффекта
            thunderSplash.SetActive(true);
        }


    }
    
    // остановить замедление и вернуть гравитацию
    public void StopSlow () {
        Time.timeScale = 1f;
        ninja.thisRigidbody2D.gravityScale = 1;
    }
}
