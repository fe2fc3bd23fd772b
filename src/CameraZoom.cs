using UnityEngine;
using TouchScript;

/// <summary>
/// A class for camera's zoom.
/// </summary>
public class CameraZoom : CameraBehaviour
{
    #region Public fields

    /// <summary>
    /// The min zoom factor.
    /// </summary>
    public float minZoom;
    /// <summary>
    /// The max zoom factor.
    /// </summary>
    public float maxZoom;
    /// <summary>
    /// The current zoom factor.
    /// </summary>
    public float currentZoom;
    /// <summary>
    /// Zoom factor when wanted manual zoom.
    /// </summary>
    public float currentManualZoom;
    /// <summary>
    /// SmoothTime factor for make smooth zoom animation.
    /// </summary>
    public float smoothTime;

    #endregion

    #region Private fields

    /// <summary>
    /// Zoom factor.
    /// </summary>
    private float cameraZoom;
    /// <summary>
    /// Zoom factor when auto zoom.
    /// </summary>
    private float aZoom;
    /// <summary>
    /// Multiplicator for auto zoom.
    /// </summary>
    private float zoomFactor;
    /// <summary>
    /// Current gameobject.
    /// </summary>
    private GameObject thisGameObject;
    /// <summary>
    /// Velocity of smoothness.
    /// </summary>
    private Vector2 velocity = new Vector2(0, 0);

    #endregion

	#region Private methods

    /// <summary>
    /// Initialize values.
    /// </summary>
    private void Start()
    {
        _Start();
		// Reference height for auto zoom: half the screen height in world units, scaled by the
		// starting zoom, taken once at start.
		aZoom = Mathf.Abs(tkCamera.ScreenExtents.yMin) * tkCamera.ZoomFactor;
        currentManualZoom = maxZoom;
        thisGameObject = gameObject;
    }

    /// <summary>
    /// Make auto zoom by the target.
    /// </summary>
    /// <param name="target">Target.</param>
    public override void AutoZoom(Transform target)
    {
        // Only the vertical gap between the target and the ground line matters for auto zoom.
        float distance = Vector2.Distance(new Vector2(0, bottomTrigger.position.y), new Vector2(0, target.position.y));
        // The higher the target rises, the smaller the zoom factor, so the view widens. For
        // example, with aZoom 5, extent 5 and distance 0, zoomFactor = 5/(0+2.5)*2 = 4 before
        // clamping.
        zoomFactor = aZoom / (distance + Mathf.Abs(tkCamera.ScreenExtents.yMin) * 0.5f) * 2;
        // The upper clamp is the last pinch zoom, not maxZoom, so auto zoom never zooms in past
        // the player's choice.
        tkCamera.ZoomFactor = Mathf.SmoothDamp(tkCamera.ZoomFactor, Mathf.Clamp(zoomFactor, minZoom, currentManualZoom), ref velocity.y, smoothTime);

        // The horizontal clamp keeps the view edges inside the left and right triggers;
        // ScreenExtents changes with zoom, so this is recomputed after zooming.
        float minXPosition = leftTrigger.position.x + tkCamera.ScreenExtents.xMax;
        float maxXPosition = rightTrigger.position.x - tkCamera.ScreenExtents.xMax;
        // The lower bound drops by the zoom factor, so a more zoomed view may sit lower. The upper
        // bound places the screen bottom on the ground line.
        float minYPosition = bottomTrigger.position.y - tkCamera.ScreenExtents.yMin - tkCamera.ZoomFactor;
        float maxYPosition = bottomTrigger.position.y - tkCamera.ScreenExtents.yMin;

        Vector3 currentPosition = thisTransform.position;
        currentPosition.x = Mathf.Clamp(currentPosition.x, minXPosition, maxXPosition);
        currentPosition.y = Mathf.Clamp(currentPosition.y, minYPosition, maxYPosition);
        thisTransform.position = currentPosition;
    }

    /// <summary>
    /// Make zoom in / out by camera's finger.
    /// </summary>
    /// <param name="firstFinger">First finger.</param>
    /// <param name="secondFinger">Second finger.</param>
    public override void Zoom(ITouch firstFinger, ITouch secondFinger)
    {
        // Pinch size is the pixel distance between the two fingers now and in the previous frame.
        float currentTouchesLenth = Vector2.Distance(firstFinger.Position, secondFinger.Position);
        float previousTouchesLenth = Vector2.Distance(firstFinger.PreviousPosition, secondFinger.PreviousPosition);
        float deltaTouchesLenth = currentTouchesLenth - previousTouchesLenth;

        // Spreading the fingers apart zooms in. For example, a 100 px spread at deltaTime 0.02
        // adds 100*0.05*0.02/5 = 0.02.
        float zoom = deltaTouchesLenth * 0.05f * Time.deltaTime / 5;
        tkCamera.ZoomFactor = Mathf.Clamp(tkCamera.ZoomFactor + zoom, minZoom, maxZoom);
        // Stores the pinch result, which becomes the ceiling that AutoZoom respects.
        currentManualZoom = tkCamera.ZoomFactor;

        float minXPosition = leftTrigger.position.x + tkCamera.ScreenExtents.xMax;
        float maxXPosition = rightTrigger.position.x - tkCamera.ScreenExtents.xMax;
        float minYPosition = bottomTrigger.position.y - tkCamera.ScreenExtents.yMin - tkCamera.ZoomFactor;
        float maxYPosition = bottomTrigger.position.y - tkCamera.ScreenExtents.yMin;

        Vector3 currentPosition = thisTransform.position;
        currentPosition.x = Mathf.Clamp(currentPosition.x, minXPosition, maxXPosition);
        currentPosition.y = Mathf.Clamp(currentPosition.y, minYPosition, maxYPosition);
        thisTransform.position = currentPosition;
    }

    /// <summary>
    /// Dummy
    /// </summary>
    /// <param name="t">Touch.</param>
    private void TouchMoved(MyTouch t)
    {
    }

    #endregion
}
