using UnityEngine;
using System.Collections;

// Магнитное поле притягивает врагов
public class NinjaRadioWaveTapAction : NinjaTapAction {

    public float effectTime;            // время на выполнения эффекта
    public float fieldRadius;           // радиус магнитного поля
    public float fieldForce;            // сила магнитного поля

    public GameObject effect;					// эффект скольжения 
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
            effect.SetActive(true);
            StartCor();
            // Restored to 1 by EffectTimer after effectTime scaled seconds.
            Time.timeScale = 0.5f;
        }
    }

    IEnumerator EffectTimer() {
        while (true) {
            yield return new WaitForSeconds(effectTime);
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
        // Pulses every 0.1 scaled seconds until the timer sets timeIsEnd.
        while (true) {
            if (timeIsEnd) {
                break;
            }
            yield return new WaitForSeconds(0.1f);
            // Every layer but the ninjas'.
            Explosion.CircleForce(thisTransform.position, fieldRadius, fieldForce, ~(1 << LayerMask.NameToLayer("Ninja")));      // притаскивание

        }
    }
}
