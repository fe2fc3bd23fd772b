/*
 * Pushes bodies along a line from the ninja on the first tap. Action records touchAngle, spawns
 * the effect copy and slows time to 0.4. After 0.3 seconds StartCor starts a timer and a push
 * loop. Every 0.1 seconds the loop casts a ray and gives an impulse to the bodies around where it
 * hits. After one second the timer ends the loop and restores normal time.
 */
using UnityEngine;
using System.Collections;

// Толкает ресурсы в нужном направлении
public class NinjaWaterTapAction : NinjaTapDirectionAction {

    public GameObject effect;					// эффект скольжения 
    public GameObject activeEffect;					// эффект скольжения 
	private Transform effectTransform;	
    private bool timeIsEnd;
    private Vector3 thisWorldTouchPoint;
	void Start () {
		base.Start();
	}

    public override void Action (Vector3 worldTouchPoint) {
        base.Action(worldTouchPoint);       // даёт сообщение о нажатии на экран

        if (!isAction) {
            isAction = true;
            thisWorldTouchPoint = worldTouchPoint;
            // эффект скольжения 
            activeEffect = (GameObject) Instantiate(effect);
            activeEffect.gameObject.SetActive(true);
            effectTransform = activeEffect.transform;

            // Invoke and WaitForSeconds run on scaled time, so at a scale of 0.4 this 0.3 s delay
            // takes 0.75 s of real time and the 1 s effect takes 2.5 s.
            Invoke("StartCor",0.3f);
            Time.timeScale = 0.4f;

        }
    }
    
    IEnumerator EffectTimer() {
        while (true) {
            // Setting timeIsEnd lets UpdateConstrList leave its loop at its next check.
            yield return new WaitForSeconds(1f);
            timeIsEnd = true;
            Time.timeScale = 1f;
            
            break;
        }
    }
    
    protected void StartCor () {
        StartCoroutine("EffectTimer");
        StartCoroutine("UpdateConstrList");
    }
    
    // обнвить список конструкций
    IEnumerator UpdateConstrList () {
        while (true) {
            if (timeIsEnd) {
                break;
            }
            // The flag is checked before this wait, so one push can still follow the end of the
            // timer.
            yield return new WaitForSeconds(0.1f);
            
            // Вектор направления
            Vector2 direction = directionType == DirType.Down ? -Vector2.up : new Vector2(Mathf.Cos(touchAngle * Mathf.Deg2Rad), Mathf.Sin(touchAngle * Mathf.Deg2Rad));
            
            // With DirType.Down the ray points straight down. Otherwise a touchAngle of 90 gives
            // (0, 1). The ray is at most lineLength long.
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(thisTransform.position.x,thisTransform.position.y),direction,lineLength);
            if (hit.collider != null) {
                // Every layer but the ninjas', the ground's among them.
                Collider2D[] circleHit = Physics2D.OverlapCircleAll(hit.point, colliderRadius, ~(1 << LayerMask.NameToLayer("Ninja")) | 1 << LayerMask.NameToLayer("Ground"));
                if (circleHit.Length > 0) {
                    // для каждого касания
                    for (int i = 0; i< circleHit.Length; i++) {
                        Rigidbody2D rb2D = circleHit[i].GetComponent<Rigidbody2D>();
                        // The ninja's own body is skipped so the push does not move the ninja.
                        if (rb2D != null && rb2D != ninja.thisRigidbody2D) {
                            // Every body receives the same impulse at the ray's hit point rather
                            // than at its own centre, so bodies off to the side are also turned.
                            rb2D.AddForceAtPosition(direction * force,hit.point, ForceMode2D.Impulse);
                        }

                    }

                }
            }
            
        }
    }

    /// <summary>
    /// effectTransform is null until the first Action, and after that the effect follows the ninja
    /// each physics step.
    /// </summary>
    void FixedUpdate () {
        if (effectTransform != null) {
            effectTransform.position = thisTransform.position;
        }
    }
}
