/*
 * A tap ability that releases a tornado. Action detaches the tornado effect, places it one unit
 * above the ground below it, sweeps it 2.5 units right and back with iTween, and starts two
 * coroutines. ActionTimer ends the tornado after actionTime seconds. VelocityChange samples
 * Construction-layer colliders in a box above the tornado every 0.3 to 0.7 seconds and picks a
 * sideways force. While the tornado is active, FixedUpdate keeps it on the ground and pushes each
 * sampled body.
 */
using UnityEngine;
using System.Collections;

public class NinjaEarthTapAction : NinjaTapAction {
	public Transform tornadoEffect;
	public float actionTime = 5;
	public float tornadoForce = 10;
	public Quaternion tornadoEffectRotation;
	private float tornadoUpVelocity;
	private float tornadoSideVelocity;
	int sideDirection;
	
	private bool tornadoInAction;
	private Collider2D[] objectsUnderTornado;
	
	private float tornadoPositionX;
	
	// Use this for initialization
	void Start () {
		base.Start();
		// The starting rotation is cached so it can be restored after the effect is detached.
		tornadoEffectRotation = tornadoEffect.rotation;
	}
	
	public override void Action(Vector3 worldTouchPoint)
	{
		base.Action(worldTouchPoint);
		if(!isAction)
		{
			isAction = true;
			tornadoEffect.gameObject.SetActive(true);
			// Unparenting stops the tornado from following the ninja.
			tornadoEffect.parent = null;
			tornadoEffect.rotation = tornadoEffectRotation;
			StartCoroutine("VelocityChange");
			StartCoroutine("ActionTimer");
			tornadoInAction = true;
			
			tornadoPositionX = tornadoEffect.position.x;
			// X is taken from the ninja, and y is one unit above the ground found below the
			// tornado.
			tornadoEffect.position = new Vector3(thisTransform.position.x, (TornadoPositionY()), tornadoEffect.position.z);
			iTween.MoveBy(tornadoEffect.gameObject, iTween.Hash("x", 2.5f, "time", 2f, "delay", 0.5f, "easetype", iTween.EaseType.easeInCubic));
			// The 2.5-second delay equals the first move's 0.5-second delay plus its 2 seconds, so
			// the return begins as the outward move ends.
			iTween.MoveBy(tornadoEffect.gameObject, iTween.Hash("x", -2.5f, "time", 2f, "delay", 2.5f, "easetype", iTween.EaseType.easeInCubic));
		}
	}
	
	float TornadoPositionY()
	{
		// The ray goes straight down, hits only the Ground layer, and has no length limit.
		RaycastHit2D hit = Physics2D.Raycast(new Vector2(tornadoEffect.position.x, tornadoEffect.position.y), -Vector2.up, Mathf.Infinity, 1 << LayerMask.NameToLayer ("Ground"));
		return (hit.point.y + 1);
	}
	
	void TornadoPosition()
	{
		float positionY = TornadoPositionY();
		tornadoEffect.position = new Vector3(tornadoEffect.position.x, positionY, tornadoEffect.position.z); 
	}
	
	IEnumerator VelocityChange()
	{
		do
		{
			// The sample box is 2 units wide and 5 units tall, centred on the tornado's x and
			// starting at its y.
			objectsUnderTornado = Physics2D.OverlapAreaAll(new Vector2(tornadoEffect.position.x - 1, tornadoEffect.position.y), new Vector2(tornadoEffect.position.x + 1, tornadoEffect.position.y + 5), 1 << LayerMask.NameToLayer ("Construction"));
			yield return new WaitForSeconds(Random.Range(0.3f, 0.7f));
			// The int overload excludes the upper bound, so the direction is -1, 0 or 1.
			sideDirection = Random.Range(-1, 2);
			// With tornadoForce 10, the sideways force is -5, 0 or 5.
			tornadoSideVelocity = (tornadoForce/2 * sideDirection);
			tornadoUpVelocity = tornadoForce * 2;
		}
		while(tornadoInAction);
	}
	
	IEnumerator ActionTimer()
	{
		yield return new WaitForSeconds(actionTime);
		tornadoInAction = false;
	}
	
	void FixedUpdate()
	{
		if(tornadoInAction)
		{
			TornadoPosition();
			if(objectsUnderTornado != null)
			{
				int j= objectsUnderTornado.Length;
				for(int i = 0; i<j; i++)
				{
					
					// Each body gets tornadoForce upward and the sampled sideways force every
					// physics step. For example, a force of 10 with direction 1 pushes by (5, 10).
					objectsUnderTornado[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(tornadoSideVelocity , tornadoForce), ForceMode2D.Force);
				}
			}
		}
	}
	
	


}
