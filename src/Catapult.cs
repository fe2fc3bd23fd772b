using UnityEngine;
using System.Collections;
using System;
using TouchScript;

/// <summary>
/// The class of katapult.
/// </summary>
public class Catapult : MonoBehaviour 
{
	#region Variables

	#region Private Variables

	/// <summary>
	/// The camera component.
	/// </summary>
	private Camera thisCamera;
	/// <summary>
	/// Maximal rubber length.
	/// </summary>
	public float maxRubberLength;
	/// <summary>
	/// Current rubber length.
	/// </summary>
	private float rubberLength;
	/// <summary>
	/// Tension force.
	/// </summary>
	private float tensionForce;
	/// <summary>
	/// Angle of shot.
	/// </summary>
	private float catapultAngle;

	#endregion

	#region Protected and Public Variables

	/// <summary>
	/// Ninja component.
	/// </summary>
	public Ninja ninja;
	/// <summary>
	/// Ninja transform component.
	/// </summary>
	public Transform ninjaTransform;
	/// <summary>
	/// Array of ninjas
	/// </summary>
    public Ninja[] ninjasList;
	/// <summary>
	/// Current ninja index.
	/// </summary>
	public int ninjaIndex;
	/// <summary>
	/// Base container for the ninjas.
	/// </summary>
	public GameObject ninjasField;
	/// <summary>
	/// Flag detects is ninja on air.
	/// </summary>
	private bool ninjaOnAir;
	/// <summary>
	/// Cached transform of the middle.
	/// </summary>
	private Transform middleTransform;
	/// <summary>
	/// Cached transform of the middle's parent.
	/// </summary>
	private Transform middleParentTransform;
	/// <summary>
	/// The middle begin pos.
	/// </summary>
	public Vector3 middleBeginPos;
	/// <summary>
	/// The middle game object.
	/// </summary>
	public GameObject middle;
	/// <summary>
	/// The middle parent game object.
	/// </summary>
	public GameObject middleParent;
	/// <summary>
	/// The state timer.
	/// </summary>
	public float timer;
	/// <summary>
	/// The catapult Force (catapultForce * rubberLength * ninjaMass)
	/// </summary>
	public float catapultForce = 22f;
	/// <summary>
	/// The number of ninjas.
	/// </summary>
	public int ninjasCount = 5;
	/// <summary>
	/// The cached current transform.
	/// </summary>
	public Transform thisTransform;
	/// <summary>
	/// The catapult's body.
	/// </summary>
	private GameObject catapultBody;
	/// <summary>
	/// The left rubber.
	/// </summary>
	public Rubber rubber1;
	/// <summary>
	/// The right rubber.
	/// </summary>
	public Rubber rubber2;
	/// <summary>
	/// The state of catapult.
	/// </summary>
	public CatapultStatus status;
	/// <summary>
	/// The switch off game object.
	/// </summary>
	public GameObject switchOff;
	/// <summary>
	/// The switch on game object.
	/// </summary>
	public GameObject switchOn;
	/// <summary>
	/// Store coordinates of trajectory.
	/// </summary>
	private ArrayList trajectoryCoords = new ArrayList();
	/// <summary>
	/// Switch flag.
	/// </summary>
	private bool switchStatus;
	/// <summary>
	/// Catapult rubber sound.
	/// </summary>
	public AudioSource rubberSound;

	#endregion

	#endregion

	#region Methods

    /// <summary>
    /// Same touch wiring as CameraManager. Both receive every touch, and the status field decides
    /// which one acts.
    /// </summary>
    private void OnEnable()
    {
        TouchManager.Instance.TouchesBegan += HandleTouchesBegan;
        TouchManager.Instance.TouchesCancelled += HandleTouchesCancelled;
        TouchManager.Instance.TouchesEnded += HandleTouchesCancelled;
        TouchManager.Instance.TouchesMoved += HandleTouchesMoved;
    }

    private void OnDisable()
    {
        if (TouchManager.Instance != null)
        {
            TouchManager.Instance.TouchesBegan -= HandleTouchesBegan;
            TouchManager.Instance.TouchesCancelled -= HandleTouchesCancelled;
            TouchManager.Instance.TouchesEnded -= HandleTouchesCancelled;
            TouchManager.Instance.TouchesMoved -= HandleTouchesMoved;
        }
    }

    private void OnDestroy()
    {
        if (TouchManager.Instance != null)
        {
            TouchManager.Instance.TouchesBegan -= HandleTouchesBegan;
            TouchManager.Instance.TouchesCancelled -= HandleTouchesCancelled;
            TouchManager.Instance.TouchesEnded -= HandleTouchesCancelled;
            TouchManager.Instance.TouchesMoved -= HandleTouchesMoved;
        }

        // Removes the Messenger listeners added in Start.
        Messenger.RemoveListener("CatapultCharge", Charge);
        Messenger.RemoveListener("CatapultFree", catapultFree);
    }

    /// <summary>
    /// Handle event when touches were began.
    /// </summary>
    /// <param name="sender">TouchScript.TouchManager parameter.</param>
    /// <param name="e">TouchScript.TouchEventArgs parameter.</param>
    private void HandleTouchesBegan(object sender, TouchEventArgs e)
    {
        // A pull can only start while a ninja is loaded, and only if the touch lands within
        // maxRubberLength of the sling's middle.
        if (this.status == CatapultStatus.Charged)
        {
            Vector3 worldPos = thisCamera.ScreenToWorldPoint(new Vector3(e.Touches[0].Position.x, e.Touches[0].Position.y));
            var distance = Vector2.Distance(new Vector2(worldPos.x, worldPos.y), new Vector2(middleBeginPos.x, middleBeginPos.y));
            if (distance <= maxRubberLength)
            {
                status = CatapultStatus.Strained;

                rubberLength = Mathf.Clamp(distance, 0, maxRubberLength);
                // Sets the first offset from the raw distance. The check above already keeps it
                // within maxRubberLength.
                middle.transform.localPosition = new Vector3(distance, 0, 0);
                middleParentTransform.rotation = CalculateAngle(worldPos);

                ninjaTransform.position = middleTransform.position;

                // A 30% threshold is used at the start of a pull, while moving and releasing use
                // 20%.
                if (rubberLength <= maxRubberLength * 0.3f)
                {
                    SwitchOnOff(false);
                }
                else
                {
                    SwitchOnOff(true);
                }
            }
        }
    }

    /// <summary>
    /// Handle event when touches were moved.
    /// </summary>
    /// <param name="sender">TouchScript.TouchManager parameter.</param>
    /// <param name="e">TouchScript.TouchEventArgs parameter.</param>
    private void HandleTouchesMoved(object sender, TouchEventArgs e)
    {
        if (this.status == CatapultStatus.Strained)
        {
				Vector3 worldPos = thisCamera.ScreenToWorldPoint(new Vector3(e.Touches[0].Position.x, e.Touches[0].Position.y));
	
	            var distance = Vector2.Distance(new Vector2(worldPos.x, worldPos.y), new Vector2(middleBeginPos.x, middleBeginPos.y));
	            rubberLength = Mathf.Clamp(distance, 0, maxRubberLength);
	            middleTransform.localPosition = new Vector3(rubberLength, 0, 0);
	            middleParentTransform.rotation = CalculateAngle(worldPos);
	
	            ninjaTransform.position = middleTransform.position;
	
	            // Launch speed scales linearly with pull. For example, with catapultForce 22, half
	            // the maximum pull and MaxForce 1, the speed is 11.
	            ninja.throwSpeed = catapultForce * rubberLength / maxRubberLength * ninja.MaxForce;
	            // Direction from the sling's middle toward the finger. The shot itself fires the
	            // opposite way, 180 degrees rotated.
	            Vector2 normVec = (Quaternion.AngleAxis(CalculateAngle(worldPos).eulerAngles.z, Vector3.forward) * Vector3.right);
	            ninja.throvSpeedVector = normVec * (catapultForce * rubberLength / maxRubberLength * ninja.MaxForce);
	            
	            if (ninja.helpMessagesManager.on)
	            {
	                ninja.HideHelpMessage();
	            }
	            
	            if (rubberLength <= maxRubberLength * 0.2f)
	            {
	                SwitchOnOff(false);
	            }
	            else
	            {
	                SwitchOnOff(true);
	            }
        }
    }

    /// <summary>
    /// Handle event when touches were cancelled.
    /// </summary>
    /// <param name="sender">TouchScript.TouchManager parameter.</param>
    /// <param name="e">TouchScript.TouchEventArgs parameter.</param>
    private void HandleTouchesCancelled(object sender, TouchEventArgs e)
    {		
        if (this.status == CatapultStatus.Strained)
        {
                // A pull of 20% or less of the maximum is treated as a cancel, and the ninja
                // returns to rest.
                if (rubberLength <= maxRubberLength * 0.2f)
                {
                    Cancel();
                }
                else
                {
					// The release direction comes from the lifting touch's position, not the last
					// moved position.
					Vector3 worldPos = thisCamera.ScreenToWorldPoint(new Vector3(e.Touches[0].Position.x, e.Touches[0].Position.y));
                    Shot(worldPos);
                }
        }
    }
	
	/// <summary>
	/// Initialize all values.
	/// </summary>
	private void Start () 
	{
		// Needs a camera tagged MainCamera that carries a tk2dCamera.
		thisCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<tk2dCamera>().GetComponent<Camera>();

        thisTransform = transform;
		middleTransform = middle.transform;
		middleParentTransform = middleParent.transform;
		Vector3 diff = (rubber2.begin - rubber1.begin).normalized;
        Ray ray = new Ray(rubber1.begin, diff);
        // The rest point of the sling is halfway between the two rubber anchors.
        middleBeginPos = ray.GetPoint(Vector3.Distance(rubber1.begin, rubber2.begin) / 2);
		middleParentTransform.position = middleBeginPos;

        // Marked permanent, like CatapultShot in CameraManager, so these listeners stay with the
        // Messenger.
        Messenger.MarkAsPermanent("CatapultCharge");
        Messenger.AddListener("CatapultCharge", Charge);
        Messenger.MarkAsPermanent("CatapultFree");
        Messenger.AddListener("CatapultFree", catapultFree);

        // An empty inspector list is filled with every Ninja in the scene, sorted by name, which
        // fixes the launch order.
        if (ninjasList.Length == 0)
        {
            ninjasList = FindObjectsOfType<Ninja>();
            Array.Sort(ninjasList, delegate(Ninja ninja1, Ninja ninja2) { return ninja1.name.CompareTo(ninja2.name); });
        }
	}

    /// <summary>
    /// Reset free status.
    /// </summary>
    private void catapultFree()
    {
        // A loaded catapult stays loaded; otherwise the ninja is released so Charge can load the
        // next one.
        if (this.status != CatapultStatus.Charged)
        {
            this.status = CatapultStatus.Free;
            this.ninja = null;
            this.ninjaTransform = null;
        }
    }
	
	/// <summary>
	/// Charge the catapult with a ninja.
	/// </summary>
	public void Charge()
    {
		// Loads only from Free. Once ninjaIndex passes the list, further charges do nothing.
		if (status == CatapultStatus.Free)
		{
			if (ninjaIndex < ninjasList.Length)
			{
				ninja = ninjasList[ninjaIndex];
                iTween.Stop(ninja.thisGameObject);
                ninja.thisTransform.rotation = new Quaternion();
				// The ninja is made kinematic, so physics does not move it while it sits in the
				// sling.
				ninja.thisRigidbody2D.isKinematic = true;
				ninjaTransform = ninja.transform;
                ninja.Status = NinjaStatus.InHolder;
                ninja.thisStartPosition = middleBeginPos;
                // The index advances before the tween, so each ninja is used once.
                ninjaIndex++;
                if (ninja.thisGameObject != null)
                {
                    iTween.MoveTo(ninja.thisGameObject, iTween.Hash("x", middle.transform.position.x,
                                                                        "y", middle.transform.position.y,
                                                                        "time", 0.3f,
                                                                        "easetype", iTween.EaseType.easeOutSine,
                                                                        "oncomplete", "NinjaTweenEnd",
                                                                        "oncompletetarget", this.gameObject));
                }
                // Points the camera at the new ninja before the status changes to Charged.
                Messenger.Broadcast<Transform>("ChangeCameraTarget", ninja.thisTransform);
				status = CatapultStatus.Charged;
			}
		}
    }

    /// <summary>
    /// Calculates the angle.
    /// </summary>
    /// <returns>The angle.</returns>
    /// <param name="end">End.</param>
	private Quaternion CalculateAngle(Vector3 end)
    {
		// Angle in degrees from the sling's middle to the point, measured from +x. For example, a
		// point straight above gives 90.
		return Quaternion.Euler(0, 0, Mathf.Atan2(end.y - middleBeginPos.y, end.x - middleBeginPos.x) * 180f / Mathf.PI);
    }

    /// <summary>
    /// Makes the shot.
    /// </summary>
    /// <param name="anglePos">Angle position.</param>
    private void Shot(Vector3 anglePos)
    {		
        // Set first so later touch events ignore this pull while the tweens run.
        status = CatapultStatus.Shot;
        
        iTween.MoveTo(middle, iTween.Hash("x", middleBeginPos.x,
                                          "y", middleBeginPos.y,
                                          "time", 1.5f,
                                          "easetype", iTween.EaseType.easeOutElastic));
        
        iTween.RotateTo(middleParent, iTween.Hash("z", 0f,
                                              "time", 1.5f));
		
		// Broadcast before the force is applied, so camera follow starts in the same frame.
		Messenger.Broadcast("CatapultShot");
        Vector2 normVec = (Quaternion.AngleAxis(CalculateAngle(anglePos).eulerAngles.z - 180, Vector3.forward) * Vector3.right);
        // Physics must be turned back on before AddForce, or the impulse has no effect.
        ninja.thisRigidbody2D.isKinematic = false;
        // The impulse uses the same formula as throwSpeed, pointing away from the finger.
        ninja.thisRigidbody2D.AddForce(normVec * (catapultForce * rubberLength / maxRubberLength * ninja.MaxForce), ForceMode2D.Impulse);
        ninja.Shot();
        ninja.Status = NinjaStatus.InAir;
        ninja.playHiya();
        SwitchOnOff(false);
    }

    /// <summary>
    /// Cancel strain when rubberLength is too sort.
    /// </summary>
	private void Cancel()
    {
        // Returns to Charged, so the same ninja can be pulled again.
        status = CatapultStatus.Charged;
        SwitchOnOff(false);

        iTween.MoveTo(ninja.thisGameObject, iTween.Hash("x", middleBeginPos.x,
                                                             "y", middleBeginPos.y,
                                                             "time", 0.5f,
                                                             "easetype", iTween.EaseType.easeOutElastic,
                                                             "oncomplete", "NinjaTweenEnd",
                                                             "oncompletetarget", this.gameObject));
        iTween.MoveTo(middle, iTween.Hash("x", middleBeginPos.x,
                                        "y", middleBeginPos.y,
                                        "time", 0.5f,
                                        "easetype", iTween.EaseType.easeOutElastic));
        iTween.RotateTo(middleParent, iTween.Hash("z", 0f,
                                                  "time", 0.3f));
    }
	
    /// <summary>
    /// Switchs the on and off.
    /// </summary>
    /// <param name="status">If set to <c>true</c> status.</param>
	private void SwitchOnOff(bool status)
    {
        // Acts only on a change, so the rubber sound is not restarted every frame of a pull.
        if (switchStatus != status)
        {
            switchStatus = status;            
            switch (status)
            {
                case false:
                    rubberSound.Stop();
                    switchOn.SetActive(false);
                    switchOff.SetActive(true);
                    break;
                case true:
                    rubberSound.Play();
                    switchOn.SetActive(true);
                    switchOff.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Ninjas the tween end.
    /// </summary>
    public void NinjaTweenEnd()
    {
        // Runs when the loading or cancel tween ends, as the oncomplete callback.
        ninja.ShowHelpMessage();
    }

	#endregion
} 

public enum CatapultStatus
{
	Free,
	Charged,
	Strained,
	Shot
}
