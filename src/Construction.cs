/*
 * Breakable blocks with health, collision damage and destruction. On each collision a block
 * multiplies its own mass by the relative speed and hurts the enemy or block it hit by Damage or
 * double Damage. hit lowers currentHealth, swaps sprites and finally calls Destruct, which plays
 * effects, broadcasts the score and deactivates the object. Start caches components, copies health
 * into currentHealth and starts a bounds check once a second. Subclasses set health and call Start
 * from their Awake.
 */
using UnityEngine;
using System.Collections;

public enum ConstructionType
{
  Wood,
  Stone,
  Ice,
  Magma,
  TNTBox
}

public class Construction : MonoBehaviour {

  public ConstructionType type;
  
  public int score = 100;
  
  public int health;
  public int currentHealth;

  public Transform thisTransform;
  public GameObject thisGameObject;
  public Rigidbody2D thisRigidBody2D;
  public tk2dBaseSprite image;
  public int Damage = 1;
  public ParticleSystem particle;
  public string[] sprites = new string[2];
  public AudioSource hitSound;
  public AudioSource destructSound;

  private bool boundsDetect;

  void OnCollisionEnter2D(Collision2D col)
  {

    GameObject gb = col.gameObject;
                                      
    // Uses this block's mass, not the other's: mass 2 at relative speed 3 gives 6, which falls in
    // the 4 to 8 band and deals Damage once.
    float _velocity = (thisRigidBody2D.mass * col.relativeVelocity).magnitude;
    
    Enemy enemy = gb.GetComponent<Enemy>();
    Construction cons = gb.GetComponent<Construction>();
    
    if(_velocity>1f && hitSound != null && Global.Instance.sounds) hitSound.Play();
    
    // Damage goes to the object that was hit, not to this block; values below 4 deal none.
    if (_velocity >= 8)
    {
      if (enemy != null)    enemy.Damage(Damage*2);
      if (cons != null)     cons.hit(Damage*2);
    }
    else
      if (_velocity>=4 && _velocity<8)
      {
        if (enemy != null)    enemy.Damage(Damage);
        if (cons != null)     cons.hit(Damage);
      }
  }

  public void hit(int point)
  {
    currentHealth -= point;
    if(currentHealth>0)    ChangeImage();
    // The IsInvoking check skips direct destruction while a delayed Destruct scheduled with Invoke
    // is already pending.
    if (currentHealth <= 0 && !IsInvoking("Destruct"))
    {
      Destruct();
    }
  }

  private void ChangeImage()
  {
    // Integer division: with health 6 the sprite switches to sprites[0] once currentHealth is 4 or
    // less (2*6/3 = 4), and to sprites[1] once it is 2 or less (6/3 = 2).
    if (currentHealth <= health/3)
    {
      if (sprites[1] != null)   image.SetSprite(sprites[1]);
    }
    else
      if (currentHealth <= 2*health/3  && sprites[0] != null)
      {
      image.SetSprite(sprites[0]);
      }
  
  }

  public virtual void Destruct()
  {
    if (destructSound != null && Global.Instance.sounds)
      destructSound.Play();
    if (particle != null)
      spawnParticle();
    // The broadcast is sent only while the object is still active, so a second Destruct after
    // deactivation does not report the score again.
    if (thisGameObject.activeSelf)
      Messenger.Broadcast("Construction destruct", this, score);
    thisGameObject.SetActive(false);
  }

  private GameObject spawnParticle()
  {
    var particleObject = (GameObject)(Instantiate(particle.gameObject, thisTransform.position, Quaternion.identity));
    particleObject.SetActive(true);
    return particleObject;
  }
  
  // Use this for initialization
  public void Start ()
  {
    thisRigidBody2D = GetComponent<Rigidbody2D>();
    thisTransform = GetComponent<Transform>();
    thisGameObject = gameObject;
    image = GetComponent<tk2dBaseSprite>();

    currentHealth = health;
    StartCoroutine("CheckBounds");
	}

  /// <summary>
  /// A block more than 10 units left of leftTrigger, right of rightTrigger or below leftTrigger is
  /// destroyed, and the loop ends.
  /// </summary>
  private IEnumerator CheckBounds()
  {
    while (true)
    {
      yield return new WaitForSeconds(1f);
      if (thisTransform.position.x < LevelSettings.Instance.leftTrigger.position.x - 10.0f ||
          thisTransform.position.x > LevelSettings.Instance.rightTrigger.position.x + 10.0f ||
          thisTransform.position.y < LevelSettings.Instance.leftTrigger.position.y - 10.0f)
      {
        Destruct();
        break;
      }
    }
  }
}
