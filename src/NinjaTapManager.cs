/*
 * Subscribes to TouchScript's TouchesBegan in Start. It turns the first touch's screen position
 * into a world point through the camera on the main-camera object and passes it to the
 * NinjaTapAction on the same object.
 */
using UnityEngine;
using TouchScript;

// Менеджер действий при касании экрана ниндзя
public class NinjaTapManager : MonoBehaviour {

    protected NinjaTapAction thisTapAction;
	protected tk2dCamera mainCamera;
    protected Transform thisTransform;

	protected Vector3 worldTouchPoint;


	void Start () {

        thisTapAction = GetComponent<NinjaTapAction>();
		TouchManager.Instance.TouchesBegan += HandleTouchesBegan;
        GameObject cameraGameObject = GameObject.FindGameObjectWithTag("MainCamera");
        mainCamera = cameraGameObject.GetComponent<tk2dCamera>();

	}

    public virtual void HandleTouchesBegan(object sender, TouchEventArgs e)
    {
        // Only the first touch of the event is used, and the screen point is given a z of 0.
        worldTouchPoint = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(e.Touches[0].Position.x, e.Touches[0].Position.y));
        thisTapAction.Action(worldTouchPoint);
    }

}
