/*
 * On a collision with any object that has a Rigidbody2D, it runs Explosion.CircleExplosionReverse
 * around itself and halves the time scale.
 */
using UnityEngine;

public class MagneteWave : NinjaCollisionAction {
	
	public float colliderRadius;
	public float force;
	
	bool myTimer;
	
	void OnCollisionEnter2D(Collision2D col)
	{
		Rigidbody2D body = col.gameObject.GetComponent<Rigidbody2D>();
		
		if(body!=null){
    		// The mask covers every layer except Ninja and Enemy. The radius of 3 and force of 10
    		// are literal values.
    		Explosion.CircleExplosionReverse( gameObject.GetComponent<Rigidbody2D>().position, 3f, 10f, ~(1 << LayerMask.NameToLayer("Ninja") | 1 << LayerMask.NameToLayer("Enemy")));
			Time.timeScale = 0.5f;
			// Invoke counts scaled time, so at half speed the reset comes after about two real
			// seconds.
			Invoke("TimeScaleDefault",1f);
		}
	}
	
	void TimeScaleDefault()
	{
		Time.timeScale = 1f;
	}
}
