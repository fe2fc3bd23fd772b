/*
 * Stops dead on every contact, asks for a catapult recharge a second later and dies at once if it
 * was the last ninja shot. When another ninja broadcasts a collision while this one is Landing, it
 * tweens to that ninja's height over one second, then flies toward it at the broadcast speed. It
 * also dies when another ninja dies with score 0 while it is Landing.
 */
using UnityEngine;

public class HameleonNinja : Ninja
{
	public ParticleSystem	effect;
	public float			mass = 1;

	Ninja	nextNinja;
	bool	lastNinja;
	float	actionSpeed;
	Vector2	actionDirection;

	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();
	}

	void Start()
	{
		Messenger.AddListener<Ninja, int> ("Ninja die", NinjaDie);
	}

	void NinjaDie(Ninja ninja, int score)
	{
		if (score == 0 && Status == NinjaStatus.Landing && this != ninja)
		{
			Die();
		}
	}
	#endregion

	public override void Shot()
	{
		base.Shot();

		if (catapult != null && catapult.ninjasList != null && catapult.ninjaIndex >= catapult.ninjasList.Length)
		{
			lastNinja = true;
		}
	}

	#region -= OnCollision =-
	public override void OnCollisionEnter2D(Collision2D col)
	{				
		base.OnCollisionEnter2D(col);
		
		thisRigidbody2D.velocity = Vector2.zero;

		base.Invoke("ChargeCatapult", 1);

		if (lastNinja)
		{
			Die();
		}
	}

	public override void OnCollision (Ninja n, float _speed)
	{
		base.OnCollision (n, _speed);

		if (n != this && Status == NinjaStatus.Landing)
		{
			actionSpeed = _speed;
			// The unit vector from this ninja, once slid to the other one's height, toward it.
			actionDirection = -(new Vector2(thisTransform.position.x, n.thisTransform.position.y) - new Vector2(n.thisTransform.position.x, n.thisTransform.position.y)).normalized;

			iTween.MoveTo (thisTransform.gameObject, iTween.Hash ("y", n.thisTransform.position.y, "time", 1f, "easetype", iTween.EaseType.linear, "onComplete", "itweenComplete"));
		}
	}

	void itweenComplete()
	{
		thisRigidbody2D.velocity = actionDirection * actionSpeed;
		// Clearing dontDestroy lets NinjaDestruct call Die once the ninja comes to rest.
		dontDestroy = false;
		base.StartCoroutine("NinjaDestruct");
	}

	protected void ChargeCatapult()
	{
		Messenger.Broadcast("CatapultCharge");
	}
	#endregion
}
