/*
 * Pans a tk2d camera sideways between the catapult and the mean position of all constructions, and
 * clamps it inside the left, right and bottom triggers after each move. CameraManager drives it:
 * touch handlers call Move and set direction and canMove, and its FixedUpdate calls one of the
 * MoveToDirection overloads depending on autoMove. The ninja-following overload leads the flying
 * ninja until the view nears the constructions. It then sets a negative direction and clears
 * autoMove, so the manual branch eases the camera back toward the catapult.
 */
using UnityEngine;
using System;
using TouchScript;

/// <summary>
/// A class for camera's move.
/// </summary>
public class MoveCamera : CameraBehaviour
{

	#region Private fields

    /// <summary>
    /// SmoothTime factor for make smoth zoom animation.
    /// </summary>
    public float smoothTime;
    /// <summary>
    /// Begin camera position.
    /// </summary>
    private Vector3 cameraBeginPos;
    /// <summary>
    /// Begin positio.
    /// </summary>
    private Vector3 beginPos;
    /// <summary>
    /// Switch for swipe camera.
    /// </summary>
    public bool canMove;
    /// <summary>
    /// Catapult to follow.
    /// </summary>
    public Catapult catapult;
    /// <summary>
    /// Catapult position.
    /// </summary>
    public Vector3 catapultPosition;
    /// <summary>
    /// Constructions position.
    /// </summary>
    public Vector2 constrPosition;
	/// <summary>
	/// Target x.
	/// </summary>
	public float targetX;
    /// <summary>
    /// Flag determines is camera control should be automatic.
    /// </summary>
    public bool autoMove;

    /// <summary>
    /// Velocity of smoothness
    /// </summary>
    private Vector2 velocity = new Vector2(1f, 1f);
    /// <summary>
    /// SmoothDamp's running velocity, shared by MoveTo and MoveToDirection, so switching between
    /// them keeps the current motion.
    /// </summary>
    private Vector3 moveToVelocity = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Caps SmoothDamp at 100 units per second, while 0.4 s sets roughly how long the ease takes.
    /// </summary>
    private float moveToMaxSpeed = 100f;
    private float moveToSmoothTime = 0.4f;

    #endregion

	#region Public methods and private methods

    /// <summary>
    /// Set the beginPos.
    /// </summary>
    private void Start()
    {
        // Must run first, because it fills tkCamera, thisCamera, thisTransform and the three
        // triggers used below.
        _Start();

        catapult = FindObjectOfType<Catapult>();
        catapultPosition = catapult.transform.position;
        // Averages the construction positions; for example, constructions at x 10 and 20 give
        // constrPosition.x 15.
        Construction[] cs = FindObjectsOfType<Construction>();
        if (cs.Length > 0)
        {
            constrPosition = new Vector2(cs[0].thisTransform.position.x, cs[0].thisTransform.position.y);
        }
        for (int i = 1; i < cs.Length; i++)
        {
            constrPosition += new Vector2(cs[i].thisTransform.position.x, cs[i].thisTransform.position.y);
        }
        constrPosition = constrPosition / cs.Length;

        // Starts over the constructions, with y set so that the camera's ScreenExtents.yMin offset
        // lands on the bottom trigger.
        thisTransform.position = new Vector3(constrPosition.x, bottomTrigger.position.y - tkCamera.ScreenExtents.yMin, thisTransform.position.z);

        // Keeps half the screen (xMax) inside the triggers; with triggers at 0 and 50 and xMax 8,
        // x is held in [8, 42].
        float minXPosition = leftTrigger.position.x + tkCamera.ScreenExtents.xMax;
        float maxXPosition = rightTrigger.position.x - tkCamera.ScreenExtents.xMax;
        Vector3 currentPosition = thisTransform.position;
        currentPosition.x = Mathf.Clamp(currentPosition.x, minXPosition, maxXPosition);
        thisTransform.position = currentPosition;
		// Seeds targetX with the clamped start, so MoveToDirection with zero direction holds the
		// camera still.
		targetX = thisTransform.position.x;
    }

    /// <summary>
    /// Move the camera to direction.
    /// </summary>
    /// <param name="finger">Finger.</param>
    /// <param name="smooth">Smooth.</param>
    public override void Move(ITouch finger, float smooth)
    {
        // Moves by the world-space finger delta (previous minus current), so the camera goes
        // opposite the finger; the y and z terms cancel, leaving only x.
        thisTransform.Translate(new Vector3(thisCamera.ScreenToWorldPoint(finger.PreviousPosition).x, bottomTrigger.position.y - tkCamera.ScreenExtents.yMin, thisTransform.position.z) - new Vector3(thisCamera.ScreenToWorldPoint(finger.Position).x, bottomTrigger.position.y - tkCamera.ScreenExtents.yMin, thisTransform.position.z));

		float minXPosition = leftTrigger.position.x + tkCamera.ScreenExtents.xMax;
		float maxXPosition = rightTrigger.position.x - tkCamera.ScreenExtents.xMax;
		// The lower y bound drops by ZoomFactor, giving vertical room that grows with zoom.
		float minYPosition = bottomTrigger.position.y - tkCamera.ScreenExtents.yMin - tkCamera.ZoomFactor;
		float maxYPosition = bottomTrigger.position.y - tkCamera.ScreenExtents.yMin;
		
		Vector3 currentPosition = thisTransform.position;
		currentPosition.x = Mathf.Clamp(currentPosition.x, minXPosition, maxXPosition);
		currentPosition.y = Mathf.Clamp(currentPosition.y, minYPosition, maxYPosition);
		
		thisTransform.position = currentPosition;
    }

    /// <summary>
    /// Moves to taget position.
    /// </summary>
    /// <param name="target">Target.</param>
    public override void MoveTo(Transform target)
    {
		// Eases only x toward the target, keeping the current y and z.
		thisTransform.position = Vector3.SmoothDamp(thisTransform.position, new Vector3(target.position.x, thisTransform.position.y, thisTransform.position.z), ref moveToVelocity, moveToSmoothTime, moveToMaxSpeed, Time.deltaTime);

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
    /// Moves to a direction.
    /// </summary>
    public void MoveToDirection()
    {
		// In manual mode the sign of the swipe delta picks the goal: positive goes to the
		// constructions, negative to the catapult, and zero keeps targetX.
		if (!autoMove)
		{
	        if (direction > 0)
	            targetX = constrPosition.x;
	        else if (direction < 0)
	            targetX = catapultPosition.x;
			
			// Seeds the x velocity with the negated delta; for example, direction 5 starts the
			// ease at velocity -5.
			moveToVelocity.x = -direction;
		}
		
		thisTransform.position = Vector3.SmoothDamp(thisTransform.position, new Vector3(targetX, thisTransform.position.y, thisTransform.position.z), ref moveToVelocity, moveToSmoothTime, moveToMaxSpeed, Time.deltaTime);
		
		float minXPosition = leftTrigger.position.x + tkCamera.ScreenExtents.xMax;
		float maxXPosition = rightTrigger.position.x - tkCamera.ScreenExtents.xMax;
		float minYPosition = bottomTrigger.position.y - tkCamera.ScreenExtents.yMin - tkCamera.ZoomFactor;
		float maxYPosition = bottomTrigger.position.y - tkCamera.ScreenExtents.yMin;
		
		Vector3 currentPosition = thisTransform.position;
		currentPosition.x = Mathf.Clamp(currentPosition.x, minXPosition, maxXPosition);
		currentPosition.y = Mathf.Clamp(currentPosition.y, minYPosition, maxYPosition);
		
		thisTransform.position = currentPosition;

		// Within 1 unit of either end, direction and canMove are cleared, so CameraManager stops
		// calling this until a lifted touch sets canMove again.
		float stopDistance = 1;

		if (Math.Abs(thisTransform.position.x - catapultPosition.x) < stopDistance || 
		    Math.Abs(thisTransform.position.x - constrPosition.x) < stopDistance)
		{
			direction = 0;
			canMove = false;
		}
    }

    /// <summary>
    /// Moves to direction by ninja's transform.
    /// </summary>
    /// <param name="ninjaTransform">Ninja transform.</param>
    public void MoveToDirection(Transform ninjaTransform)
    {
        // Half the visible world width, used as the distance that counts as having reached the
        // constructions.
        float width = tkCamera.ScreenExtents.width / 2.0f;

        // Hands control back: direction becomes -1.5 times the ninja's speed; for example, speed
        // 10 gives -15, so the next call targets the catapult with x velocity 15.
        if (Math.Abs(constrPosition.x - thisTransform.position.x) < width)
        {
            direction = -catapult.ninja.thisRigidbody2D.velocity.magnitude * 1.5f;
            autoMove = false;
        }
        else
        {
            // Keeps the view ahead of the ninja by width/2.5; for example, width 20 puts targetX 8
            // units past the ninja.
            targetX = ninjaTransform.position.x + (tkCamera.ScreenExtents.width / 2.5f);
        }
        MoveToDirection();
    }

    /// <summary>
    /// Move to target position with tween.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="time">Time of running.</param>
    /// <param name="callbackFunction">Callback function name.</param>
    /// <param name="onCompleteTarget">Callback function holder.</param>
    public override void MoveToTween(float target, float time, string callbackFunction, GameObject onCompleteTarget)
    {
        // Clamps the tween's x to the same bounds used by the other moves.
        float minXPosition = leftTrigger.position.x + tkCamera.ScreenExtents.xMax;
        float maxXPosition = rightTrigger.position.x - tkCamera.ScreenExtents.xMax;
        
        target = Mathf.Clamp(target, minXPosition, maxXPosition);
        
        // Stops running tweens first, so the new MoveTo does not compete with an earlier one;
        // iTween invokes callbackFunction by name on onCompleteTarget when done.
        iTween.Stop(thisTransform.gameObject);
        iTween.MoveTo(thisTransform.gameObject, iTween.Hash("x", target,
                                                            "y", thisTransform.position.y,
                                                            "time", time,
                                                            "easetype", iTween.EaseType.easeOutSine,
                                                            "oncomplete", callbackFunction,
                                                            "oncompletetarget", onCompleteTarget));
    }

    #endregion
}
