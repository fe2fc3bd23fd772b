/*
 * Tracks an enemy's health, collision damage, death and bounds check. A collision multiplies this
 * enemy's mass by the relative speed and calls Damage with 1 or 2, unless the other object carries
 * a Ninja. Damage lowers currentHealth, sets a hit emotion below two thirds and schedules Die at
 * zero. Die runs once, broadcasts "Enemy die" with scorePoints, deactivates and spawns dieEffect.
 * A random enemy instead replaces itself in Awake with a prefab drawn from EnemyPool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum EnemyStatus
{
  Die,
  Move,
  Stay
}

public class Enemy : MonoBehaviour
{
  public bool random = true;

  private EnemyPool enemyPool;

  public int health;
  public int currentHealth;
  public int damage;

  public int scorePoints;

  public ParticleSystem dieEffect;
  public Emotion blueEye;
  public Emotion blueEyes;

  private EmotionsManager emotion;

  public Transform thisTransform;
  public GameObject thisGameObject;
  public Rigidbody2D thisRigidBody2D;

  private EnemyStatus status;

  private void Awake()
  {
    thisTransform = transform;
    thisGameObject = gameObject;

    status = EnemyStatus.Stay;

    thisRigidBody2D = GetComponent<Rigidbody2D>();
    emotion = gameObject.GetComponent<EmotionsManager>();

    currentHealth = health;

    // A random placeholder hides itself and spawns one prefab from EnemyPool in its place. The
    // copy is made under the hidden placeholder, so its Awake waits until it gets random = false
    // and is moved out; it does not spawn again.
    if (random)
    {
      //get component realization
      enemyPool = GetComponent<EnemyPool>();

      //prefab instantiation
      gameObject.SetActive(false);
      var copy = (Enemy) Instantiate(enemyPool.pool[UnityEngine.Random.Range(0, enemyPool.pool.Length)],
                                          thisTransform.position, thisTransform.rotation, thisTransform);
      copy.random = false;
      copy.transform.SetParent(thisTransform.parent);
      copy.gameObject.SetActive(true);
    }
  }

  private void OnEnable()
  {
    // This runs on every enable, including when the spawned copy is activated; deactivating the
    // object stops the coroutine.
    StartCoroutine("EnemyCheckBounds");
  }

  private void SetEmotion(int type)
  {
    switch (type)
    {
      case 0:
      case 1:
          break;
      case 2:
          break;
      default:
          break;
    }
  }

  public void Damage(int point)
  {
    currentHealth -= point;
    // Example with health 3: 2*3/3 = 2, so a hit that leaves 2 or 1 sets the hit emotion, and 0 or
    // less schedules Die.
    if (currentHealth <= 0)
    {
      // With a zero delay, Invoke still runs Die on a later frame rather than inside this call.
      Invoke("Die", 0.0f);
      SpawnParticle(dieEffect);
      
    }
    else
      if (currentHealth <= 2 * health / 3)
      {
        emotion.randomEmotion = false;
        emotion.SetEmotion(EmotionType.Hit1);
      }
  }

  private void OnCollisionEnter2D(Collision2D col)
  {
    var _gameObject = col.gameObject;
    var _velocity = (thisRigidBody2D.mass * col.relativeVelocity).magnitude;
    var _ninja = _gameObject.GetComponent<Ninja>();
    // Example: mass 1 at relative speed 5 gives 5, which deals 1 damage; values under 3 deal none.
    if (_velocity >= 7)
    {
      if (_ninja == null)
      {
        Damage(2);
      }
    }
    else
      if (_velocity >= 3 && _velocity < 7)
      {
        if (_ninja == null)
        {
          Damage(1);
        }
      }

    // A Ground hit of 3 or more kills the enemy even when a Ninja is involved, bypassing health.
    if (_velocity >= 3 && _gameObject.tag == "Ground")
    {
      Die();
    }
  }

  public void Die()
  {
    // The status guard lets the broadcast and score happen once, even if both the delayed call
    // from Damage and a collision reach this method.
    if (status != EnemyStatus.Die)
    {
      status = EnemyStatus.Die;
      Messenger.Broadcast("Enemy die",this, scorePoints);
      thisGameObject.SetActive(false);  
      SpawnParticle(dieEffect);
    }
  }

  private GameObject SpawnParticle(ParticleSystem particle)
  {
    var particleObject = (GameObject)(Instantiate(particle.gameObject, thisTransform.position, Quaternion.identity));
    particleObject.SetActive(true);
    return particleObject;
  }

  /// <summary>
  /// Checks every 2 seconds with a margin of 1 unit, tighter than the 10 used for constructions.
  /// </summary>
  private IEnumerator EnemyCheckBounds()
  {
    while (true)
    {
      yield return new WaitForSeconds(2f);
      if (thisTransform.position.x < LevelSettings.Instance.leftTrigger.position.x - 1.0f ||
          thisTransform.position.x > LevelSettings.Instance.rightTrigger.position.x + 1.0f ||
          thisTransform.position.y < LevelSettings.Instance.leftTrigger.position.y - 1.0f)
      {
        Die();
        break;
      }
    }
  }
}
