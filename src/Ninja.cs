/*
 * Base behaviour that every ninja variant extends. Awake caches components, the camera, the
 * catapult and the effect objects and subscribes to "NinjaCollision"; Shot starts a bounds check;
 * the first handled contact sets Landing, deals damage graded by impact speed, starts a rest check
 * and broadcasts "NinjaCollision"; Die hides the ninja and reports "Ninja die". The dontDestroy,
 * dontFree and dontMessageDie flags switch off parts of the rest check, bounds check and Die.
 */
using UnityEngine;
using System.Collections;
using TouchScript;
using TouchScript.Gestures;

public class Ninja : MonoBehaviour
{
	/// <summary>
	/// Contacts are ignored while Shooted, and Die reports ScorePoints only for Shooted or
	/// InHolder; most variants also skip their extras while InHolder.
	/// </summary>
	public NinjaStatus	Status	= NinjaStatus.InHolder; 
	public int			Damage	= 1;

	public bool	dontDestroy;
	public bool	dontFree;
	public bool	dontMessageDie;

	public float	MaxForce	= 2f;

	private NinjaSounds	sounds;

	/// <summary>
	/// Set by the first handled contact, so the rest check and the "NinjaCollision" broadcast start
	/// only once.
	/// </summary>
	protected bool		Hit;
	public int 			ScorePoints;
	public ParticleSystem	DieEffect;
	public ParticleSystem	ScoreEffect;

	public ClanType	Clan;

	private NinjaTapAction	thisTapAction;
	private NinjaCollisionAction	thisCollisionAction;
	public Rigidbody2D	thisRigidbody2D;
	public Transform	thisTransform;
	public GameObject	thisGameObject;
	public GameObject		dieEffectGameObject;
	public Transform		dieEffectTransform;

	public GameObject		scoreEffectGameObject;
	public Transform		scoreEffectTransform;
	public Vector3			thisStartPosition;
	private Camera			thisCamera;
	public float			throwSpeed;
	public Vector2			throvSpeedVector;
	protected float			speed;
	/// <summary>
	/// construction and colGo hold the latest contact's Construction (or null) and object, for
	/// overrides that act on them after the base call.
	/// </summary>
	protected Construction	construction;
	protected GameObject	colGo;

	#region -= Serealized =-
	public NinjaType	type;

	public int			lmIndex;
	#endregion

	protected Catapult	catapult;
	public HelpMessagesManager	helpMessagesManager;

	#region -= GameObject =-
	public void Awake()
	{
		thisRigidbody2D		= this.GetComponent<Rigidbody2D>();
		thisTransform		= this.GetComponent<Transform>();
		thisGameObject		= gameObject;

		thisTapAction		= GetComponent<NinjaTapAction>();
		thisCollisionAction	= GetComponent<NinjaCollisionAction>();
		thisCamera			= GameObject.FindWithTag("MainCamera").GetComponent<tk2dCamera>().GetComponent<Camera>();
		sounds				= thisTransform.GetComponentInChildren<NinjaSounds>();
		helpMessagesManager	= GetComponentInChildren<HelpMessagesManager>();

		catapult			= FindObjectOfType<Catapult>();

		// Every ninja hears every "NinjaCollision" broadcast, its own included, so an OnCollision
		// override must check whether the sender is itself. Marked permanent, so it stays through a
		// scene load until OnDestroy removes it.
		Messenger.MarkAsPermanent("NinjaCollision");
		// XNinja.Start calls Awake again: the listener is added once all the same.
		Messenger.RemoveListener <Ninja, float> ("NinjaCollision", OnCollision);
		Messenger.AddListener <Ninja, float> ("NinjaCollision", OnCollision);

		dieEffectGameObject		= DieEffect.gameObject;
		dieEffectTransform		= DieEffect.transform;
		scoreEffectGameObject	= ScoreEffect.gameObject;
		scoreEffectTransform	= ScoreEffect.transform;
	}

	private void Start()
	{
		if (thisTapAction)
		{
			// Only ninjas with a NinjaTapAction listen for touches; Die and OnDestroy remove the
			// handler.
			TouchManager.Instance.TouchesBegan += HandleTouchesBegan;
		}
	}

	void OnDestroy()
	{
		base.StopCoroutine("NinjaCheckBounds");
		base.StopCoroutine("NinjaDestruct");
		if (TouchManager.Instance != null && thisTapAction)
		TouchManager.Instance.TouchesBegan -= HandleTouchesBegan;
		Messenger.RemoveListener<Ninja, float>("NinjaCollision", OnCollision);
	}
	#endregion

	void HandleTouchesBegan (object sender, TouchEventArgs e)
	{
		if (e.Touches.Count == 1 && Status == NinjaStatus.InAir || Status == NinjaStatus.Landing)
		{
			// The first touch's screen position becomes a world point for the tap action, which
			// never runs while InHolder or Shooted.
			Vector3 vec = thisCamera.ScreenToWorldPoint(new Vector3(e.Touches[0].Position.x, e.Touches[0].Position.y));
			if (thisTapAction && Status != NinjaStatus.InHolder && Status != NinjaStatus.Shooted)
				thisTapAction.Action(vec);
		}
	}

	#region -= OnBecameVisible =-
	void OnBecameVisible()
	{
	}
	#endregion

	#region -= OnBecameInvisible =-
	void OnBecameInvisible()
	{
	}
	#endregion
	
	#region -= OnCollision =-
	public virtual void OnCollisionEnter2D(Collision2D col)
	{
		if (Status != NinjaStatus.Shooted)
		{
			Status = NinjaStatus.Landing;		
			
			colGo = col.gameObject;
			// Mass times relative velocity: mass 2 with relative velocity (3, 4) gives 10, which
			// falls in the top band.
			speed = (thisRigidbody2D.mass * col.relativeVelocity).magnitude;
			
			#region -= hit enemy =-
			Enemy enemy = colGo.GetComponent< Enemy >();
			construction = colGo.GetComponent< Construction >();
			
			// Bands: 8 and up deals double Damage to an enemy and Damage to a construction; 3 to
			// below 8 deals Damage to both; 0.8 to below 3 damages only enemies; below 0.8 nothing
			// is dealt and no sound plays.
			if (speed >= 8)
			{
				if (enemy != null)
				{
					enemy.Damage(Damage*2);
				}
				if (construction != null)
				{
					construction.hit(Damage);
				}	
				if (Global.Instance.sounds)
					PlaySound(sounds.hitSounds[Random.Range(0, sounds.hitSounds.Length)]);
			}
			else
			if (speed >= 3 && speed < 8)
			{				
				if (enemy != null)
				{
					enemy.Damage(Damage);
				}
				if (construction != null)
				{
					construction.hit(Damage);
				}			
				if (Global.Instance.sounds)
					PlaySound(sounds.hitSounds[Random.Range(0, sounds.hitSounds.Length)]);
			}
			else 
				if (speed >= 0.8f && speed < 3)
				{
					if (enemy != null)
					{
						enemy.Damage(Damage);
					}
					if (Global.Instance.sounds)
						PlaySound(sounds.hitSounds[Random.Range(0, sounds.hitSounds.Length)]);
				}
			#endregion
			
			if (!Hit)
			{				
				Hit = true;
				
				// Hit is set even while inactive, in which case the rest check and broadcast are
				// skipped for good.
				if (thisGameObject.activeSelf)
				{
					base.StartCoroutine("NinjaDestruct");
					Messenger.Broadcast<Ninja, float> ("NinjaCollision", this, throwSpeed);
				}
				
				Messenger.Broadcast("HideFinger");
			}
		}
	}
	
	public virtual void OnCollision(Ninja n, float _speed)
	{
	}
	
	/// <summary>
	/// Once a second, ends the ninja when it is more than 10 units left of the left trigger, right
	/// of the right trigger or below the left trigger, first freeing the catapult if it still holds
	/// this ninja and dontFree is off.
	/// </summary>
	IEnumerator NinjaCheckBounds()
	{
		while (true)
		{	
			yield return new WaitForSeconds(1);
			if (thisTransform.position.x < (LevelSettings.Instance.leftTrigger.position.x - 10) || 
			    thisTransform.position.x > (LevelSettings.Instance.rightTrigger.position.x + 10) ||
			    thisTransform.position.y < (LevelSettings.Instance.leftTrigger.position.y - 10))
			{
				if (catapult.ninja == this && !dontFree)
				{					
					Messenger.Broadcast("CatapultFree");
				}

				Die();				
			
				break;
			}
		}		
	}

	#endregion
	
	/// <summary>
	/// Once a second, checks whether speed times 3.6 is at most 0.5, that is speed about 0.14 or
	/// less; the first time it is, frees the catapult unless dontFree, dies unless dontDestroy, and
	/// stops polling.
	/// </summary>
	IEnumerator NinjaDestruct()
	{		
		while (true)
		{	
			yield return new WaitForSeconds(1);
			if (thisRigidbody2D.velocity.magnitude * 3.6 <= 0.5)
			{
				if (!dontFree)
				{
					Messenger.Broadcast("CatapultFree");
				}
				
				if (!dontDestroy)
				{
					Die();
				}
				
				break;
			}
		}
	}

	#region -= Shot =-
	/// <summary>
	/// Starts the bounds check only while active, plays a random jump sound, so jumpSounds must not
	/// be empty when sounds are on, and shows the tap hint when a tap action exists.
	/// </summary>
	public virtual void Shot()
	{
		if (thisTransform.gameObject.activeSelf)
		{
			base.StartCoroutine("NinjaCheckBounds");
		}
		
		if (Global.Instance.sounds)
			sounds.jumpSounds[Random.Range(0, sounds.jumpSounds.Length)].Play();

		if (thisTapAction != null)
		{
			Messenger.Broadcast("ShowFinger");
		}
	}
	#endregion

	#region -= PlaySound =-
	public void PlaySound(AudioSource sound)
	{
		if (Global.Instance.sounds)
			sound.Play();
	}
	#endregion

	public void playHiya()
	{
	}

	#region -= Destruct =-
	public void Die()
	{		
		// Restores normal time in case a variant such as RadioWaveNinja slowed it.
		Time.timeScale = 1;
		SpawnEffect(dieEffectTransform, dieEffectGameObject);
		thisTransform.gameObject.SetActive(false);
		if (TouchManager.Instance != null && thisTapAction)
		TouchManager.Instance.TouchesBegan -= HandleTouchesBegan;

		// Shooted or InHolder reports ScorePoints and shows the score effect; any other status
		// reports 0 unless dontMessageDie, and HameleonNinja dies on such a 0 while it is itself
		// Landing.
		if (Status == NinjaStatus.Shooted || Status == NinjaStatus.InHolder)
		{
			Messenger.Broadcast("Ninja die", this, ScorePoints);
			if (DieEffect != null)
			{
				SpawnEffect(scoreEffectTransform, scoreEffectGameObject);
			}
		}
		else 
		if (!dontMessageDie)
		{
			Messenger.Broadcast("Ninja die", this, 0);
		}

		Messenger.Broadcast("HideFinger");
	}

	/// <summary>
	/// Detaches the effect first, so it stays active after the ninja is deactivated, then places it
	/// at the ninja's position and shows it.
	/// </summary>
	public void SpawnEffect(Transform _transform, GameObject _gameObject)
	{
		_transform.SetParent(null);
		_transform.position = gameObject.transform.position;
		_gameObject.SetActive(true);
	}
	#endregion

	#region -= show/hide help messages =-
	public void ShowHelpMessage()
	{
		if (helpMessagesManager != null)
		{
			helpMessagesManager.ShowMessage();
		}
	}

	public void HideHelpMessage()
	{
		if (helpMessagesManager != null)
		{
			helpMessagesManager.HideMessage();
		}
	}
	#endregion
}

public enum NinjaStatus
{
	InHolder,
	InAir,
	Landing,
	Shooted,
	NotHitted
}

public enum NinjaType
{
	NormalNinja,
	XNinja
}

public enum ClanType
{
}
