using UnityEngine;
using System.Collections;

// Магнитное поле отталкивает врагов
public class NinjaMagnetTapAction : NinjaTapAction {

    public float effectTime;            // время на выполнения эффекта
    public float fieldRadius;           // радиус магнитного поля
    public float fieldForce;            // сила магнитного поля

    public GameObject effect;					// эффект скольжения 
	private Transform effectTransform;	
    private bool timeIsEnd;
    private Vector3 thisWorldTouchPoint;
    private Vector2 afterSlowSpeed;

	void Start () {
		base.Start();
	}

    public override void Action (Vector3 worldTouchPoint) {
        base.Action(worldTouchPoint);       // даёт сообщение о нажатии на экран


        if (!isAction) {
            isAction = true;
            effect.SetActive(true);
            StartCor();
            // Scale is restored to 1 by EffectTimer; WaitForSeconds runs on scaled time, so at 0.5
            // an effectTime of 2 lasts about 4 real seconds.
            Time.timeScale = 0.5f;
        }
    }

    /// <summary>
    /// Single pass: waits once, ends the field and resets the time scale.
    /// </summary>
    IEnumerator EffectTimer() {
        while (true) {
            yield return new WaitForSeconds(effectTime);
            timeIsEnd = true;
            Time.timeScale = 1f;
            break;
        }
    }

    /// <summary>
    /// Coroutines are started by name so they can also be stopped by name.
    /// </summary>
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
            yield return new WaitForSeconds(0.1f);
            // Every layer but the ninjas', the enemies' among them.
            Explosion.CircleExplosionReverse(thisTransform.position, fieldRadius, fieldForce, ~(1 << LayerMask.NameToLayer("Ninja")) | 1 << LayerMask.NameToLayer("Enemy"));      // выталкивание
        }
    }
}
