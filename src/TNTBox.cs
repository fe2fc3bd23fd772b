/*
 * An explosive block that destroys itself 0.05 seconds after a fast collision, then pushes and
 * destroys nearby bodies and broadcasts CameraShake.
 */
using UnityEngine;

public class TNTBox : Construction
{

  // Use this for initialization
  void Awake()
  {
    type = ConstructionType.TNTBox;
    base.Start();
  }

  void Start()
  {
    sprites[0] = "game_object_01";
    sprites[1] = "game_object_01";
  }

  void OnCollisionEnter2D(Collision2D col)
  {
    var _bullet = col.gameObject.GetComponent<Rigidbody2D>();
    
    // This parses as (other body fast) or (this box fast); speed times 3.6 at 17 or more means a
    // speed of about 4.72 or more.
    if (_bullet != null && _bullet.velocity.magnitude*3.6f>=17 || 
        thisRigidBody2D.velocity.magnitude*3.6f>=17)   
          Invoke("Destruct", 0.05f);
  }

  
  public override void Destruct()
  {
    base.Destruct();
    // With radius 3 and force 10, a body at distance 1 gets an impulse of 10.
    Explosion.CircleExplosion(GetComponent<Rigidbody2D>().position,3.0f,10.0f);
    Messenger.Broadcast("CameraShake");
  }
}
