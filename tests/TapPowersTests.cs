using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TapPowersTests : GameTest
{
	private Ninja ninja;

	// The example's level with a first ninja, "Ninja0", of the given type carrying the power (the
	// one its RequireComponent added, or a new one); the setup builds its prefabs in the scene.
	// Loads it, waits for Ninja0 in the sling and shoots it as Catapult.Shot does.
	private T Shoot<T>(Type ninjaType, Vector2 velocity, Action<T> setup = null) where T : NinjaTapAction
	{
		Engine.RegisterScene(ExampleLevel.Name, () =>
		{
			ExampleLevel.Build();
			GameObject go = ExampleLevel.BuildNinja("Ninja0", -7, ninjaType).gameObject;
			T power = go.GetComponent<T>();
			if (power == null) power = go.AddComponent<T>();
			if (setup != null) setup(power);
		});
		LoadLevel();
		Engine.Run(4.5f);
		Catapult catapult = Find<Catapult>();
		ninja = catapult.ninja;
		catapult.status = CatapultStatus.Shot;
		ninja.thisRigidbody2D.isKinematic = false;
		ninja.thisRigidbody2D.AddForce(velocity * ninja.thisRigidbody2D.mass, ForceMode2D.Impulse);
		ninja.Shot();
		ninja.Status = NinjaStatus.InAir;
		return ninja.GetComponent<T>();
	}

	private void FlyTo(float x)
	{
		for (int i = 0; i < 200 && ninja.transform.position.x < x; i++) Engine.Step();
	}

	// A real tap at the world point: the finger goes down for a step; it lifts on the next.
	private static void Tap(Vector3 world)
	{
		Vector3 viewport = Find<tk2dCamera>().GetComponent<Camera>().WorldToViewportPoint(world);
		Input.SetTouch(0, new Vector2(viewport.x * Screen.width, viewport.y * Screen.height));
		Engine.Step();
		Input.LiftTouch(0);
	}

	// A projectile asset on the ninjas' layer, as the powers spawn them at the ninja.
	private static P Prefab<P>(float mass) where P : Projectile
	{
		GameObject go = Engine.MakePrefab(ExampleLevel.Make(typeof(P).Name, null, 0, 0));
		go.layer = LayerMask.NameToLayer("Ninja");
		ExampleLevel.Add<Rigidbody2D>(go, b => b.mass = mass);
		ExampleLevel.Add<CircleCollider2D>(go, c => c.radius = 0.1f);
		return ExampleLevel.Add<P>(go);
	}

	private static Bomb BombPrefab()
	{
		Bomb bomb = Prefab<Bomb>(1);
		bomb.boomEffect = Engine.MakePrefab(new GameObject("Boom"));
		return bomb;
	}

	private static GameObject Child(NinjaTapAction power, string name)
	{
		GameObject go = ExampleLevel.Make(name, power.transform, 0, 0);
		go.SetActive(false);
		return go;
	}

	private static List<P> Spawned<P>() where P : Projectile
	{
		return new List<P>(UnityEngine.Object.FindObjectsOfType<P>());
	}

	private static float Angle(Vector2 v) { return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg; }

	private static bool Gone(string name) { return GameObject.Find(name) == null; }

	private static void AssertVelocity(float angle, float speed, Vector2 v)
	{
		Assert.Equal(speed * Mathf.Cos(angle * Mathf.Deg2Rad), v.x, 3);
		Assert.Equal(speed * Mathf.Sin(angle * Mathf.Deg2Rad), v.y, 3);
	}

	[Fact]
	public void Job36_KnifeFan()
	{
		// KnifeNinja's RequireComponent would put a bare NinjaTapDirectionAction ahead of the knives.
		NinjaKnifeTapAction knives = Shoot<NinjaKnifeTapAction>(typeof(Ninja), new Vector2(13, 5), k =>
		{
			k.projectile = Prefab<KnifeProjectile>(0.2f);
			k.projectileSpeed = 15;
		});
		Engine.Run(0.3f);
		Tap(GameObject.Find("Stone1").transform.position);

		// At the touch -7, -2 and +3 degrees (integer 5 * 3 / 2), twice the speed, all facing the touch.
		float touch = Get<float>(knives, "touchAngle");
		List<KnifeProjectile> spawned = Spawned<KnifeProjectile>();
		Assert.Equal(3, spawned.Count);
		for (int i = 0; i < 3; i++)
		{
			AssertVelocity(touch - 7 + 5 * i, 30, spawned[i].thisRigidBody2D.velocity);
			Assert.Equal((touch + 360) % 360, spawned[i].transform.rotation.eulerAngles.z, 2);
		}
		Engine.Run(0.5f);
		Assert.True(Gone("Wood1") && Gone("Stone1"));
		Assert.Empty(Spawned<KnifeProjectile>());
		Assert.Equal(NinjaStatus.InAir, ninja.Status);
	}

	[Fact]
	public void Job37_ShurikenFan()
	{
		NinjaSurikenTapAction stars = Shoot<NinjaSurikenTapAction>(typeof(SurikenNinja), new Vector2(13, 5), s =>
		{
			s.projectile = Prefab<Suriken>(0.2f);
			s.projectileSpeed = 15;
		});
		Engine.Run(0.3f);
		stars.Action(GameObject.Find("Enemy2").transform.position);
		float touch = Get<float>(stars, "touchAngle");
		stars.Action(Vector3.zero);

		List<Suriken> spawned = Spawned<Suriken>();
		Assert.Equal(3, spawned.Count);
		for (int i = 0; i < 3; i++) AssertVelocity(touch - 15 + 10 * i, 30, spawned[i].thisRigidBody2D.velocity);
		Engine.Run(0.5f);
		Assert.True(Gone("Enemy2"));
	}

	[Fact]
	public void Job38_ShurikenRing()
	{
		SurikenAction ring = Shoot<SurikenAction>(typeof(Ninja), new Vector2(10, 8), s => s.projectile = Prefab<Suriken>(0.2f));
		FlyTo(4);
		ring.Action(Vector3.zero);
		ring.Action(Vector3.zero);

		List<Suriken> spawned = Spawned<Suriken>();
		Assert.Equal(10, spawned.Count);
		for (int i = 0; i < 10; i++) AssertVelocity(36 * i, 41, spawned[i].thisRigidBody2D.velocity);
		// The star at 324 degrees meets Enemy2, 5 away down the line, long before the ninja could.
		Engine.Run(0.2f);
		Assert.True(Gone("Enemy2"));
	}

	[Fact]
	public void Job39_Dive()
	{
		NinjaBombTapDirectionAction dive = Shoot<NinjaBombTapDirectionAction>(typeof(Ninja), new Vector2(10, 8), d =>
		{
			// The ninja is its own projectile; it waits kinematic, touching nothing before the shot.
			d.projectile = d.gameObject.AddComponent<Projectile>();
			d.GetComponent<Rigidbody2D>().isKinematic = true;
			d.force = 10;
		});
		FlyTo(9.5f);
		dive.Action(Vector3.zero);
		Assert.Equal(new Vector2(0, -20), ninja.thisRigidbody2D.velocity);

		// Straight down onto Enemy1 at 20 m/s; the projectile hides the ninja 0.2 s after.
		Engine.Run(0.5f);
		Assert.True(Gone("Enemy1"));
		Assert.False(ninja.gameObject.activeSelf);
	}

	[Fact]
	public void Job40_Drop()
	{
		ProjectileDown drop = Shoot<ProjectileDown>(typeof(BombNinja), new Vector2(10, 8), d => d.projectile = BombPrefab());
		bool shaken = false;
		Messenger.AddListener("CameraShake", () => shaken = true);
		FlyTo(9.5f);
		drop.Action(Vector3.zero);
		drop.Action(Vector3.zero);

		Bomb bomb = Assert.Single(Spawned<Bomb>());
		Assert.Equal(new Vector2(0, -10), bomb.thisRigidBody2D.velocity);
		Engine.Run(0.5f);
		// It bursts on Enemy1: everything within 1.5 goes, Enemy2 on the stone is out of reach.
		Assert.True(shaken && !bomb.gameObject.activeSelf && GameObject.Find("Boom(Clone)") != null);
		Assert.True(Gone("Enemy1") && Gone("Wood1") && Gone("Stone1") && Gone("Wood2"));
		Assert.False(Gone("Enemy2"));
	}

	[Fact]
	public void Job41_Thunder()
	{
		NinjaThunderTapAction thunder = Shoot<NinjaThunderTapAction>(typeof(ThunderNinja), new Vector2(13, 5), t => t.thunderSplash = Child(t, "Splash"));
		FlyTo(6);
		thunder.Action(Vector3.zero);
		Assert.True(thunder.thunderSplash.activeSelf);
		Engine.Step();
		// Constructions within 3 go; the enemies and Wood2 stay.
		Assert.True(Gone("Stone1") && Gone("Wood1"));
		Assert.False(Gone("Wood2") || Gone("Enemy1") || Gone("Enemy2"));

		// One scaled second at 0.3 is about 167 steps.
		Engine.Step(160);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal(0, ninja.thisRigidbody2D.gravityScale);
		Engine.Step(10);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, ninja.thisRigidbody2D.gravityScale);
	}

	[Fact]
	public void Job42_WaterPush()
	{
		NinjaWaterTapAction water = Shoot<NinjaWaterTapAction>(typeof(WaterNinja), new Vector2(13, 5), w =>
		{
			w.effect = Engine.MakePrefab(new GameObject("Wave"));
			w.lineLength = 5;
			w.colliderRadius = 3;
			w.force = 2;
		});
		FlyTo(5);
		water.Action(Vector3.zero);
		Transform wave = GameObject.Find("Wave(Clone)").transform;

		// From 0.3 scaled seconds on, every 0.1 the bodies within 3 of the ray's hit (the ray starts
		// in the ninja) are pushed right.
		Engine.Step(80);
		Assert.Equal(0.4f, Time.timeScale);
		Assert.True(Vector3.Distance(ninja.transform.position, wave.position) < 0.2f);
		Assert.True(GameObject.Find("Stone1").transform.position.x > 8.3f && GameObject.Find("Wood1").transform.position.x > 8.3f);
		Engine.Step(90);
		Assert.Equal(1, Time.timeScale);
	}

	// Taps the field power at x = 4 and checks its first pulse, 0.1 scaled seconds on, on Enemy2:
	// fieldForce / distance along the line to the ninja (pull) or away (push), then the time scale.
	private void Field(NinjaTapAction power, float sign)
	{
		FlyTo(4);
		power.Action(Vector3.zero);
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Step(10);
		Vector2 away = GameObject.Find("Enemy2").transform.position - ninja.transform.position;
		Vector2 v = GameObject.Find("Enemy2").GetComponent<Rigidbody2D>().velocity;
		AssertVelocity(Angle(away * sign), 2 / away.magnitude, v);
		Engine.Step(88);
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Step(4);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job43_Magnet()
	{
		Field(Shoot<NinjaMagnetTapAction>(typeof(Ninja), new Vector2(13, 5), m =>
		{
			m.effect = Child(m, "Field");
			m.effectTime = 1;
			m.fieldRadius = 5;
			m.fieldForce = 2;
		}), -1);
	}

	[Fact]
	public void Job44_RadioWave()
	{
		Field(Shoot<NinjaRadioWaveTapAction>(typeof(Ninja), new Vector2(13, 5), m =>
		{
			m.effect = Child(m, "Field");
			m.effectTime = 1;
			m.fieldRadius = 5;
			m.fieldForce = 2;
		}), 1);
	}

	[Fact]
	public void Job45_Tornado()
	{
		NinjaEarthTapAction tornado = Shoot<NinjaEarthTapAction>(typeof(EarthNinja), new Vector2(10, 8), t =>
		{
			t.tornadoEffect = Child(t, "Tornado").transform;
			t.tornadoForce = 100;
		});
		FlyTo(8);
		float x = ninja.transform.position.x;
		tornado.Action(Vector3.zero);
		// Left behind on the ground under the ninja (1 above the ground's top), then sways 2.5 right.
		Assert.True(tornado.tornadoEffect.gameObject.activeSelf && tornado.tornadoEffect.parent == null);
		Assert.Equal(new Vector3(x, -3, 0), tornado.tornadoEffect.position);

		// Stone1 (mass 2, Enemy2 on it) rises under 100 up against its weight; sideways -50 or 0.
		float top = -2.5f;
		for (int i = 0; i < 75; i++)
		{
			Engine.Step();
			top = Mathf.Max(top, GameObject.Find("Stone1").transform.position.y);
		}
		Assert.True(top > -1.5f);
		Engine.Run(1);
		Assert.Equal(x + 2.5f, tornado.tornadoEffect.position.x, 3);
	}

	[Fact]
	public void Job46_Speed()
	{
		NinjaSpeedTapAction speed = Shoot<NinjaSpeedTapAction>(typeof(Ninja), new Vector2(13, 5));
		Engine.Run(0.3f);
		Vector2 v = ninja.thisRigidbody2D.velocity;
		speed.Action(Vector3.zero);
		speed.Action(Vector3.zero);
		Assert.Equal(v * 1.5f, ninja.thisRigidbody2D.velocity);
		Assert.Equal(3, ninja.Damage);
	}

	[Fact]
	public void Job47_SplitInThree()
	{
		NinjaTrippleTapAction split = Shoot<NinjaTrippleTapAction>(typeof(Ninja), new Vector2(13, 5));
		List<string> dead = new List<string>();
		Messenger.AddListener<Ninja, int>("Ninja die", (n, p) => dead.Add(n.name));
		Engine.Run(0.3f);
		Vector2 v = ninja.thisRigidbody2D.velocity;
		split.Action(Vector3.zero);

		Ninja[] copies = Array.FindAll(UnityEngine.Object.FindObjectsOfType<Ninja>(), n => n.name == "Ninja0(Clone)");
		Assert.Equal(2, copies.Length);
		Assert.Equal(v, ninja.thisRigidbody2D.velocity);
		for (int i = 0; i < 2; i++)
		{
			Assert.Equal(v + new Vector2(0, 4 * i - 2), copies[i].thisRigidbody2D.velocity);
			Assert.True(copies[i].dontFree && copies[i].dontMessageDie);
		}
		// The copies land and die without a word; the original's death is the turn's one.
		Engine.Run(6);
		Assert.False(copies[0].gameObject.activeSelf || copies[1].gameObject.activeSelf);
		Assert.Equal(new[] { "Ninja0" }, dead);
	}

	[Fact]
	public void Job48_ThreeBombs()
	{
		NinjaTrippleBombTapAction bombs = Shoot<NinjaTrippleBombTapAction>(typeof(Ninja), new Vector2(13, 5), b => b.projectile = BombPrefab());
		bool shaken = false;
		Messenger.AddListener("CameraShake", () => shaken = true);
		Engine.Run(0.3f);
		Vector2 v = ninja.thisRigidbody2D.velocity;
		bombs.Action(Vector3.zero);

		// The ninja's velocity turned -4, -2 and 0 degrees and scaled by 1, 1.05 and 1.1.
		List<Bomb> spawned = Spawned<Bomb>();
		Assert.Equal(3, spawned.Count);
		for (int i = 0; i < 3; i++) AssertVelocity(Angle(v) - 4 + 2 * i, v.magnitude * (1 + 0.05f * i), spawned[i].thisRigidBody2D.velocity);
		Engine.Run(1);
		Assert.True(shaken && Spawned<Bomb>().Count == 0);
		Assert.True(Gone("Stone1") && Gone("Wood1") && Gone("Enemy2"));
	}

	[Fact]
	public void Job49_TapThroughNinjaTapManager()
	{
		SurikenAction ring = Shoot<SurikenAction>(typeof(Ninja), new Vector2(13, 5), s =>
		{
			s.projectile = Prefab<Suriken>(0.2f);
			s.actionCount = 2;
			s.gameObject.AddComponent<NinjaTapManager>();
		});
		Engine.Run(0.3f);
		// The manager and the ninja's own handler both hear the one tap: a ring each.
		Tap(Vector3.zero);
		Assert.Equal(20, Spawned<Suriken>().Count);
		Assert.Equal(0, ring.actionCount);
	}
}
