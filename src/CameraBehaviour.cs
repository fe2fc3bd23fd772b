using UnityEngine;
using TouchScript;

/// <summary>
/// A parent behaviour for camera. The class contains empty virtual methods (cause of how TouchScript works). 
/// By default dosn't make any calculations.
/// </summary>
public class CameraBehaviour : MonoBehaviour
{
    #region Protected fields

    /// <summary>
	/// Left trigger for camera.
	/// </summary>
    protected Transform leftTrigger;
    /// <summary>
	/// Right trigger for camera.
	/// </summary>
    protected Transform rightTrigger;
    /// <summary>
	/// Botton trigger for camera.
	/// </summary>
    protected Transform bottomTrigger;
    /// <summary>
	/// Cached current transform.
	/// </summary>
    protected Transform thisTransform;

    #endregion

    #region Public fields

    /// <summary>
    /// Tk2D-camera component.
    /// </summary>
    public tk2dCamera tkCamera;
    /// <summary>
    /// Standart camera component.
    /// </summary>
    public Camera thisCamera;

    /// <summary>
    /// Direction of swipe.
    /// </summary>
    public float direction;

    #endregion

    #region Public methods

    /// <summary>
    /// Initialize all variables.
    /// </summary>
    public void _Start()
    {
        // find tk2d-camera and standart camera components
        tkCamera = GetComponent<tk2dCamera>();
        // The tk2d camera and the Unity Camera sit on the same GameObject, so the Camera is
        // fetched through the tk2d component.
        thisCamera = tkCamera.GetComponent<Camera>();
        // cach current transform
        thisTransform = transform;

        // find all triggers
        leftTrigger = GameObject.Find("LeftTrigger").transform;
        // GameObject.Find returns null for a missing name, so the scene must contain objects named
        // exactly "LeftTrigger", "RightTrigger" and "BottomTrigger", or this line throws.
        rightTrigger = GameObject.Find("RightTrigger").transform;
        // The bottom trigger sets the lowest visible ground line for every vertical clamp in the
        // derived classes.
        bottomTrigger = GameObject.Find("BottomTrigger").transform;
    }

	#region Virtual methods

    /// <summary>
    /// Body of the TouchManager.TouchesMoved event handler.
    /// </summary>
    /// <param name="finger">TouchScript library parameter.</param>
    /// <param name="smooth">Smooth factor.</param>
	public virtual void Move(ITouch finger, float smooth)
    {}
	
    /// <summary>
    /// Moves the camera in a special direction.
    /// </summary>
    /// <param name="target">Target direction manager.</param>
    /// <param name="smooth">Smooth factor.</param>
    public virtual void FollowMove(GameObject target, float smooth)
    {}
	
    /// <summary>
    /// Moves to.
    /// </summary>
    /// <param name="target">Target.</param>
    public virtual void MoveTo(Transform target)
    {}
	
    /// <summary>
    /// Tweener to a target.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="time">Time of running.</param>
    /// <param name="callbackFunction">Callback function name.</param>
    /// <param name="onCompleteTarget">Callback function holder.</param>
    public virtual void MoveToTween(float target, float time, string callbackFunction, GameObject onCompleteTarget) 
	{}

    /// <summary>
    /// Body of the TouchManager.TouchesMoved event handler for two fingers.
    /// </summary>
    /// <param name="firstFinger">First finger.</param>
    /// <param name="secondFinger">Second finger.</param>
	public virtual void Zoom(ITouch firstFinger, ITouch secondFinger)
    {}

    /// <summary>
    /// Automatic change camera's scale.
    /// </summary>
    /// <param name="target">Target.</param>
	public virtual void AutoZoom(Transform target) 
	{}
	
    /// <summary>
    /// Shakes the camera.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="angle">Angle.</param>
    public virtual void Shake(float x, float y, float angle)
    {}

    #endregion

    #endregion
}
