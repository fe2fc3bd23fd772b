/*
 * Launches a 2D physics body by clearing its motion, making it dynamic and then setting a velocity
 * or adding a force. It hides the object 0.2 seconds after a collision. Component references are
 * cached in Start, so Launch needs Start to have run.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public float Power;
	public float Mass;

	public Transform thisTransform;
	public Rigidbody2D thisRigidBody2D;

	public ReloadCatapult reloadCatapult;
	
	public void Start () 
	{
		thisTransform = transform;

		thisRigidBody2D = GetComponent<Rigidbody2D>();
	}

	public void Launch (float angle, float force)
	{
		// Rotates Vector3.right by angle degrees about z: angle 90 with force 5 gives direction
		// (0, 1) and velocity (0, 10).
		var direction = (Vector2)(Quaternion.AngleAxis(calculateAngle(angle).eulerAngles.z, Vector3.forward) * Vector3.right);
		thisRigidBody2D.isKinematic = false;
		thisRigidBody2D.velocity    = Vector2.zero;
		thisRigidBody2D.angularVelocity = 0f;
		thisRigidBody2D.velocity    = direction * (force*2);
	}

	public void Launch (Vector3 direction, float force)
	{
		thisRigidBody2D.isKinematic = false;
		thisRigidBody2D.velocity    = Vector2.zero;
		thisRigidBody2D.angularVelocity = 0f;
		thisRigidBody2D.velocity    = (Vector2)direction * (force*2);
	}

	public void Launch (Vector3 direction, float force, ForceMode2D forceMode)
	{
		thisRigidBody2D.isKinematic = false;
		thisRigidBody2D.velocity    = Vector2.zero;
		thisRigidBody2D.angularVelocity = 0f;
		// Unlike the other overloads, the force is applied through physics without doubling.
		thisRigidBody2D.AddForce((Vector2)direction * force, forceMode);
	}
		
	private Quaternion calculateAngle(float angle)
	{
		return Quaternion.Euler(0, 0, angle);
	}

	protected virtual void OnCollisionEnter2D(Collision2D col)
	{
		Invoke("HideProjectile", 0.2f);
	}

	protected void HideProjectile()
	{
		thisTransform.gameObject.SetActive (false);
	}

}
