/*
 * Keeps a second tk2d camera lined up horizontally with the main camera while help messages are
 * shown. Otherwise it deactivates its own object at Start.
 */
using UnityEngine;

public class MessageCamera : MonoBehaviour {
	private Catapult catapult;
	private Transform mainCamTransform;
	private tk2dCamera tkCamera;
	private tk2dCamera thisTkCamera;
	private Transform thisTransform;
	
	// Use this for initialization
	void Start () {
		if(Global.Instance.ShowHelpMessages)
		{
			thisTkCamera = GetComponent<tk2dCamera>();
			tkCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<tk2dCamera>();
			mainCamTransform = tkCamera.transform;
			catapult = Object.FindObjectOfType(typeof(Catapult)) as Catapult;
			thisTransform = transform;
		}
		else
		{
			// The references are assigned only in the branch above. Deactivating here keeps
			// FixedUpdate from running without them.
			gameObject.SetActive(false);
		}
	}
	
	void FixedUpdate()
	{
		// X is the main camera's x plus its left extent plus this camera's right extent, divided
		// by the ratio of their widths. For example, x 10, xMin -5, xMax 2 and widths 10 and 5
		// give (10-5+2)/2 = 3.5. Y and z are left unchanged.
		thisTransform.position = new Vector3(((mainCamTransform.position.x + tkCamera.ScreenExtents.xMin + thisTkCamera.ScreenExtents.xMax) / ( tkCamera.ScreenExtents.width / thisTkCamera.ScreenExtents.width)), thisTransform.position.y, thisTransform.position.z);
	}
}
