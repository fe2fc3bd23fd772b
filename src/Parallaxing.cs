/*
 * On Awake it stretches and places tiled background layers to span the LeftTrigger to RightTrigger
 * range. Each physics step then shifts every layer opposite to the camera's horizontal movement,
 * scaled per layer, for a parallax effect. parallaxScales is indexed in step with backgrounds, so
 * it needs at least as many entries.
 */
using UnityEngine;

public class Parallaxing : MonoBehaviour {

	Transform leftTrigger;
	Transform rightTrigger;

	public tk2dSprite background;
	public Transform[] backgrounds;
	public float[] parallaxScales;
	public float smoothing = 1f;
	public Color color;
	public tk2dCamera cam;
	Transform camTransform;
	Vector3 previousCamPos;

	private void Awake ()
	{
		cam = (tk2dCamera)FindObjectOfType(typeof(tk2dCamera));
		camTransform = cam.transform;
		cam.GetComponent<Camera>().backgroundColor = color;
		
		leftTrigger = GameObject.Find("LeftTrigger").transform;
		rightTrigger = GameObject.Find("RightTrigger").transform;

		//sprawdzamy różnicę pomiędzy triggerem lewy a prawy
		float triggerDifference = Vector3.Distance(leftTrigger.position, rightTrigger.position) + 5;
		float _diff = Mathf.Abs(triggerDifference - cam.ScreenExtents.width);

		for (int i = 0; i < backgrounds.Length; i++)
		{
			if(backgrounds[i] != null)
			{
				tk2dTiledSprite sprite = backgrounds[i].GetComponent<tk2dTiledSprite>();
				if(sprite != null)
				{
					sprite.dimensions = new Vector2(triggerDifference*100 / 4 + _diff * smoothing * parallaxScales[i]+parallaxScales[i], sprite.dimensions.y);
					
					float rightPos = rightTrigger.position.x + 12 - backgrounds[i].GetComponent<Renderer>().bounds.size.x + _diff * smoothing *
										parallaxScales[i]/100 + parallaxScales[i]/100;
					
					backgrounds[i].position = new Vector3 (rightPos, 1.5f, backgrounds[i].position.z);
				}
			}
		}

		// The single backdrop sprite is placed 15 units left of LeftTrigger, with its x scale set
		// from RightTrigger's position.
		Transform tr = background.transform;
		background.transform.position = new Vector3( leftTrigger.position.x - 15, tr.position.y, tr.position.z);
		background.scale = new Vector3(rightTrigger.position.x + 10, background.scale.y, 1);
	}

	private void Start ()
	{
		previousCamPos = camTransform.position;
	}

	private void FixedUpdate ()
	{
		for (int i = 0; i < backgrounds.Length; i++)
		{
			// Example: the camera moved 2 right and the scale is 0.5, so the target is 1 unit
			// left. With smoothing 1 and a 0.02 s step, Lerp covers 2% of that, 0.02 units, this
			// step.
			float parallax = (previousCamPos.x - camTransform.position.x) * parallaxScales[i];

			if(backgrounds[i] != null)
			{
				float backgroundTargetPosX = backgrounds[i].position.x + parallax;
				
				Vector3 backgroundTargetPos = new Vector3 (backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);
				
				backgrounds[i].position = Vector3.Lerp (backgrounds[i].position, backgroundTargetPos, smoothing*Time.deltaTime);
				
			}
		}

		previousCamPos = camTransform.position;
	}
}
