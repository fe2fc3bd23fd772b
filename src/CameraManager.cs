using UnityEngine;
using System.Collections.Generic;
using TouchScript;
using TouchScript.Gestures;

/// <summary>
/// Class for camera with script TouchScript.
/// </summary>
public class CameraManager : MonoBehaviour
{
    #region Private and protected variables

    /// <summary>
    /// Catapult associated with this camera manager.
    /// </summary>
    private Catapult catapult;
    /// <summary>
    /// Overwritten in Start with the sling's middle position, which is the point touches are
    /// measured against.
    /// </summary>
    private Vector3 catapultPosition;
    private Vector3 constructionsPosition;
    /// <summary>
    /// Standart camera component.
    /// </summary>
    private Camera thisCamera;
    /// <summary>
    /// Target for camera, catapult target member.
    /// </summary>
    private Transform target;
    /// <summary>
    /// Move camera component.
    /// </summary>
    private MoveCamera moveCamera;
    /// <summary>
    /// Zoom camera component.
    /// </summary>
    private CameraZoom zoomCamera;

    /// <summary>
    /// Flag determines is camera control should be automatic.
    /// </summary>
    protected bool autoMove;
    /// <summary>
    /// Dummy touches. I used this when caught a bug with three fingers.
    /// </summary>
    private Dictionary<int, ITouch> dummies = new Dictionary<int, ITouch>(10);

    #endregion

	#region Private methods

    /// <summary>
    /// Touch handlers are attached on enable and detached on disable and destroy, so a disabled
    /// manager never reacts to touches.
    /// </summary>
    private void OnEnable()
    {
        // TouchesEnded and TouchesCancelled share one handler, so lifting a finger and a cancelled
        // touch both re-enable swipe movement while the sling is neither strained nor shot.
        TouchManager.Instance.TouchesBegan += HandleTouchesBegan;
        TouchManager.Instance.TouchesCancelled += HandleTouchesCancelled;
        TouchManager.Instance.TouchesEnded += HandleTouchesCancelled;
        TouchManager.Instance.TouchesMoved += HandleTouchesMoved;
    }

    private void OnDisable()
    {
        // TouchManager may already be destroyed during scene teardown, so the null check avoids an
        // exception when unsubscribing.
        if (TouchManager.Instance != null)
        {
            TouchManager.Instance.TouchesBegan -= HandleTouchesBegan;
            TouchManager.Instance.TouchesCancelled -= HandleTouchesCancelled;
            TouchManager.Instance.TouchesEnded -= HandleTouchesCancelled;
            TouchManager.Instance.TouchesMoved -= HandleTouchesMoved;
        }
    }

    /// <summary>
    /// Repeats the OnDisable unsubscription, so the handlers are also removed if this component is
    /// destroyed without first being disabled.
    /// </summary>
    private void OnDestroy()
    {
        Messenger.RemoveListener("CatapultShot", CatapultShot);
        if (TouchManager.Instance != null)
        {
            TouchManager.Instance.TouchesBegan -= HandleTouchesBegan;
            TouchManager.Instance.TouchesCancelled -= HandleTouchesCancelled;
            TouchManager.Instance.TouchesEnded -= HandleTouchesCancelled;
            TouchManager.Instance.TouchesMoved -= HandleTouchesMoved;
        }
    }

    /// <summary>
    /// Handle event when touches were cancelled.
    /// </summary>
    /// <param name="sender">TouchScript.TouchManager parameter.</param>
    /// <param name="e">TouchScript.TouchEventArgs parameter.</param>
    private void HandleTouchesCancelled(object sender, TouchEventArgs e)
    {
        if ((catapult.status != CatapultStatus.Strained) && (catapult.status != CatapultStatus.Shot))
        {
            moveCamera.canMove = true;
        }
    }

    /// <summary>
    /// Handle event when touches were began.
    /// </summary>
    /// <param name="sender">TouchScript.TouchManager parameter.</param>
    /// <param name="e">TouchScript.TouchEventArgs parameter.</param>
    private void HandleTouchesBegan(object sender, TouchEventArgs e)
    {
		// A single finger pauses swipe inertia until it is lifted, so the camera does not drift
		// under the finger.
		if ((e.Touches.Count == 1) || (TouchManager.Instance.NumberOfTouches == 1))
        {
            moveCamera.canMove = false;

			Vector3 worldPos = thisCamera.ScreenToWorldPoint(new Vector3(e.Touches[0].Position.x, e.Touches[0].Position.y));
            var distance = Vector2.Distance(new Vector2(worldPos.x, worldPos.y), new Vector2(catapultPosition.x, catapultPosition.y));
        }
    }

    /// <summary>
    /// Handle event when touches were moved.
    /// </summary>
    /// <param name="sender">TouchScript.TouchManager parameter.</param>
    /// <param name="e">TouchScript.TouchEventArgs parameter.</param>
    private void HandleTouchesMoved(object sender, TouchEventArgs e)
    {
        int touchesCount = e.Touches.Count;

		// Two or more fingers pan and pinch at the same time; only the first two active touches
		// are used, so any extra fingers are ignored.
		if ((touchesCount >= 2) || (TouchManager.Instance.NumberOfTouches >= 2))
        {
            // A smooth value of 0.1 is passed, but MoveCamera.Move does not read it.
            moveCamera.Move(TouchManager.Instance.ActiveTouches[0], 0.1f);
            zoomCamera.Zoom(TouchManager.Instance.ActiveTouches[0], TouchManager.Instance.ActiveTouches[1]);
        }
		else if ((touchesCount == 1) || (TouchManager.Instance.NumberOfTouches == 1))
        {
            // While the sling is being pulled, one-finger drags pull the rubber instead of panning
            // the camera.
            if (catapult.status != CatapultStatus.Strained)
            {
                // The horizontal finger delta in pixels this frame sets the swipe sign, for
                // example 12 means a swipe to the right. FixedUpdate later uses it to glide toward
                // the constructions or the catapult.
                moveCamera.direction = e.Touches[0].Position.x - e.Touches[0].PreviousPosition.x;
				moveCamera.Move(TouchManager.Instance.ActiveTouches[0], 0);
            }
        }
    }

    /// <summary>
    /// Make camera move by yourself.
    /// </summary>
    private void CatapultShot()
    {
        // Both flags are set: this one enables auto zoom, and the MoveCamera flag makes
        // FixedUpdate follow the target.
        autoMove = true;
        moveCamera.autoMove = true;
    }

    /// <summary>
    /// Make camera stop move by yourself.
    /// </summary>
    private void CatapultFree()
    {
		autoMove = false;
		moveCamera.autoMove = false;
    }

    /// <summary>
    /// Initialize all default values.
    /// </summary>
    private void Start()
    {
        var audioS = GetComponent<AudioSource>();
        // The music source is destroyed rather than muted when music is turned off in the global
        // settings.
        if (!Global.Instance.music)
        {
            Destroy(audioS);
        }
        // Listeners are registered before the components below are looked up, so a message sent
        // during this Start would reach fields that are still null.
        Messenger.AddListener<float, string, GameObject>("MoveCameraTo", MoveCameraTo);
        Messenger.AddListener("CatapultFree", CatapultFree);
        // CatapultShot is marked permanent, which keeps its listener across the Messenger's
        // cleanup.
        Messenger.MarkAsPermanent("CatapultShot");
        Messenger.AddListener("CatapultShot", CatapultShot);
        Messenger.AddListener("CameraShake", CameraShake);
        Messenger.AddListener<Transform>("ChangeCameraTarget", ChangeCameraTarget);

        // find cam and catapult components
        thisCamera = GetComponent<tk2dCamera>().GetComponent<Camera>();
        // Expects exactly one Catapult in the scene; if none exists, the next line throws.
        catapult = FindObjectOfType<Catapult>();
        catapultPosition = catapult.transform.position;
        moveCamera = GetComponent<MoveCamera>();
        zoomCamera = GetComponent<CameraZoom>();

        catapultPosition = catapult.middleBeginPos;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void FixedUpdate()
    {
        // Auto zoom runs only after a shot, and only once a target has been broadcast by
        // Catapult.Charge.
        if (autoMove && target != null)
        {
            zoomCamera.AutoZoom(target);
        }
        // After a shot the camera follows the target. Otherwise, swipe inertia continues only
        // while a direction is set and no finger is down.
        if (moveCamera.autoMove)
        {
            moveCamera.MoveToDirection(target);
        }
        else
        {
            if (moveCamera.direction != 0 && moveCamera.canMove)
            {
                moveCamera.autoMove = false;
                moveCamera.MoveToDirection();
            }
        }
    }

    /// <summary>
    /// Changes the camera target.
    /// </summary>
    /// <param name="_target">New camera target.</param>
    protected void ChangeCameraTarget(Transform _target)
    {
        target = _target;
    }

    /// <summary>
    /// Start camera shake.
    /// </summary>
    protected void CameraShake()
    {
        // The shake starts 0.1 s late and lasts 0.2 s for position and 0.3 s for rotation. The
        // rotation's oncomplete calls DefaultRotation on this object.
        iTween.ShakePosition(gameObject, iTween.Hash("x", 1f, "y", 0.5f, "time", 0.2f, "delay", 0.1f, "easetype", iTween.EaseType.easeInOutQuint));
        iTween.ShakeRotation(gameObject, iTween.Hash("z", 5f, "time", 0.3f, "delay", 0.1f, "easetype", iTween.EaseType.easeInOutQuint, "oncomplete", "DefaultRotation"));
    }

    /// <summary>
    /// Set camera default rotation.
    /// </summary>
    protected void DefaultRotation()
    {
        gameObject.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Move camera to special coordinate.
    /// </summary>
    /// <param name="to">Target.</param>
    /// <param name="callbackFunction">Callback function name.</param>
    /// <param name="onCompleteTarget">Callback function holder.</param>
    protected void MoveCameraTo(float to, string callbackFunction, GameObject onCompleteTarget)
    {
        // The camera always tweens over 1.5 s. The callback named here is invoked on
        // onCompleteTarget when the tween ends.
        moveCamera.MoveToTween(to, 1.5f, callbackFunction, onCompleteTarget);
    }

    #endregion
}
