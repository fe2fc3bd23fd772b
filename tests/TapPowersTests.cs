using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TapPowersTests : GameTest
{
	// A full pull (3.5) down-left: 22 * 2 / 2.5 = 17.6 at (0.8, 0.6), from (-8.8, -3.6).
	private const float LobX = -2.8f, LobY = -2.1f;
	// A flatter full pull: 17.6 at 16 degrees, from (-9.37, -2.46).
	private const float FlatX = -3.5f, FlatY = -1;
	// What gravity adds to a velocity in a step.
	private static readonly Vector2 Fall = Physics2D.gravity * 0.02f;

	private Ninja ninja;

	// The example's level with a first ninja, "Ninja0", of the given type carrying the power (the
	// one its RequireComponent added, or a new one); the setup builds its prefabs in the scene.
	// Loads it and fires Ninja0 from the sling with the pull.
	private T Shoot<T>(Type ninjaType, float dx, float dy, Action<T> setup = null) where T : NinjaTapAction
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
		ninja = Fire(dx, dy);
		return ninja.GetComponent<T>();
	}

	private void FlyTo(float x)
	{
		for (int i = 0; i < 200 && ninja.transform.position.x < x; i++) Engine.Step();
	}

	// A tap on the screen a quarter of the way from the ninja to the target, to aim at it.
	private void TapToward(string target) { Tap(Vector3.Lerp(ninja.transform.position, GameObject.Find(target).transform.position, 0.25f)); }

	// A tap in the screen's middle, for the powers that don't aim.
	private static void TapScreen() { Tap(Find<tk2dCamera>().transform.position); }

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

	// Launched at the angle and speed as the tap's step ended, then a step under gravity.
	private static void AssertVelocity(float angle, float speed, Vector2 v)
	{
		Assert.Equal(speed * Mathf.Cos(angle * Mathf.Deg2Rad) + Fall.x, v.x, 3);
		Assert.Equal(speed * Mathf.Sin(angle * Mathf.Deg2Rad) + Fall.y, v.y, 3);
	}

	[Fact]
	public void Job36_KnifeFan()
	{
		// KnifeNinja's RequireComponent would put a bare NinjaTapDirectionAction ahead of the knives.
		NinjaKnifeTapAction knives = Shoot<NinjaKnifeTapAction>(typeof(Ninja), LobX, LobY, k =>
		{
			k.projectile = Prefab<KnifeProjectile>(0.2f);
			k.projectileSpeed = 15;
		});
		Engine.Run(0.3f);
		TapToward("Enemy2");

		// At the touch -5, 0 and +5 degrees, twice the speed, all facing the touch.
		float touch = Get<float>(knives, "touchAngle");
		List<KnifeProjectile> spawned = Spawned<KnifeProjectile>();
		Assert.Equal(3, spawned.Count);
		for (int i = 0; i < 3; i++)
		{
			AssertVelocity(touch - 5 + 5 * i, 30, spawned[i].thisRigidBody2D.velocity);
			Assert.Equal((touch + 360) % 360, spawned[i].transform.rotation.eulerAngles.z, 2);
		}
		// The upper two knives take Wood1 and Stone1 under Enemy2; the lowest falls short.
		Engine.Run(0.5f);
		Assert.True(Gone("Wood1") && Gone("Stone1"));
		Assert.Empty(Spawned<KnifeProjectile>());
		Assert.Equal(NinjaStatus.InAir, ninja.Status);
	}

	[Fact]
	public void Job37_ShurikenFan()
	{
		NinjaSurikenTapAction stars = Shoot<NinjaSurikenTapAction>(typeof(SurikenNinja), LobX, LobY, s =>
		{
			s.projectile = Prefab<Suriken>(0.2f);
			s.projectileSpeed = 15;
		});
		Engine.Run(0.3f);
		// Aimed a unit over Enemy2: the middle star drops onto it.
		Tap(Vector3.Lerp(ninja.transform.position, GameObject.Find("Enemy2").transform.position + Vector3.up, 0.25f));
		float touch = Get<float>(stars, "touchAngle");
		List<Suriken> spawned = Spawned<Suriken>();
		Assert.Equal(3, spawned.Count);
		for (int i = 0; i < 3; i++) AssertVelocity(touch - 10 + 10 * i, 30, spawned[i].thisRigidBody2D.velocity);
		TapScreen();
		Assert.Equal(3, Spawned<Suriken>().Count);
		Engine.Run(0.5f);
		Assert.True(Gone("Enemy2"));
	}

	[Fact]
	public void Job38_ShurikenRing()
	{
		Shoot<SurikenAction>(typeof(Ninja), LobX, LobY, s => s.projectile = Prefab<Suriken>(0.2f));
		FlyTo(3);
		TapScreen();
		List<Suriken> spawned = Spawned<Suriken>();
		Assert.Equal(10, spawned.Count);
		for (int i = 0; i < 10; i++) AssertVelocity(36 * i, 41, spawned[i].thisRigidBody2D.velocity);
		TapScreen();
		Assert.Equal(10, Spawned<Suriken>().Count);
		// The star at 324 degrees meets Enemy2, about 6 away down the line; the ninja passes high above.
		Engine.Run(0.2f);
		Assert.True(Gone("Enemy2"));
	}

	[Fact]
	public void Job39_Dive()
	{
		NinjaBombTapDirectionAction dive = Shoot<NinjaBombTapDirectionAction>(typeof(Ninja), LobX, LobY, d => d.force = 10);
		// The ninja is its own projectile, which hides itself 0.2 s after any contact: it is made one
		// in flight, as the ground it waited on would have hidden it.
		dive.projectile = ninja.gameObject.AddComponent<Projectile>();
		FlyTo(9.5f);
		TapScreen();
		Assert.Equal(new Vector2(0, -20) + Fall, ninja.thisRigidbody2D.velocity);

		// Straight down onto Enemy1 at 20 m/s; the projectile hides the ninja 0.2 s after.
		Engine.Run(0.5f);
		Assert.True(Gone("Enemy1"));
		Assert.False(ninja.gameObject.activeSelf);
	}

	[Fact]
	public void Job40_Drop()
	{
		Shoot<ProjectileDown>(typeof(BombNinja), LobX, LobY, d => d.projectile = BombPrefab());
		bool shaken = false;
		Messenger.AddListener("CameraShake", () => shaken = true);
		FlyTo(9.5f);
		TapScreen();
		Bomb bomb = Assert.Single(Spawned<Bomb>());
		Assert.Equal(new Vector2(0, -10) + Fall, bomb.thisRigidBody2D.velocity);
		TapScreen();
		Assert.Single(Spawned<Bomb>());
		Engine.Run(0.5f);
		// It bursts on Enemy1: everything within 1.5 goes, Enemy2 on the stone is out of reach.
		Assert.True(shaken && !bomb.gameObject.activeSelf && GameObject.Find("Boom(Clone)") != null);
		Assert.True(Gone("Enemy1") && Gone("Wood1") && Gone("Stone1") && Gone("Wood2"));
		Assert.False(Gone("Enemy2"));
	}

	[Fact]
	public void Job41_Thunder()
	{
		NinjaThunderTapAction thunder = Shoot<NinjaThunderTapAction>(typeof(ThunderNinja), FlatX, FlatY, t => t.thunderSplash = Child(t, "Splash"));
		FlyTo(6);
		TapScreen();
		Assert.True(thunder.thunderSplash.activeSelf);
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

	[Theory]
	[InlineData(3f)]
	[InlineData(-3f)]
	public void Job42_WaterPush(float ahead)
	{
		Shoot<NinjaWaterTapAction>(typeof(WaterNinja), FlatX, FlatY, w =>
		{
			w.effect = Engine.MakePrefab(new GameObject("Wave"));
			w.lineLength = 5;
			w.colliderRadius = 3;
			w.force = 2;
		});
		FlyTo(5);
		Tap(ninja.transform.position + new Vector3(ahead, 0, 0));
		Transform wave = GameObject.Find("Wave(Clone)").transform;

		// From 0.3 scaled seconds on, every 0.1 the bodies within 3 of the ray's hit (the ray starts
		// in the ninja) are pushed the tap's way: both blocks on, or Wood1 back.
		Engine.Step(80);
		Assert.Equal(0.4f, Time.timeScale);
		Assert.True(Vector3.Distance(ninja.transform.position, wave.position) < 0.2f);
		float wood = GameObject.Find("Wood1").transform.position.x;
		Assert.True(ahead > 0 ? GameObject.Find("Stone1").transform.position.x > 8.3f && wood > 8.3f : wood < 7.7f);
		Engine.Step(90);
		Assert.Equal(1, Time.timeScale);
	}

	// Taps the field power at x = 4 and checks its first pulse on Enemy2, ten steps (0.1 scaled
	// seconds) from the tap's first: fieldForce / distance along the line to the ninja (pull) or
	// away (push); then the time scale.
	private void Field(float sign)
	{
		FlyTo(4);
		TapScreen();
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Step(9);
		Vector2 away = GameObject.Find("Enemy2").transform.position - ninja.transform.position;
		Assert.Equal(away.normalized * sign * 2 / away.magnitude, GameObject.Find("Enemy2").GetComponent<Rigidbody2D>().velocity);
		Engine.Step(88);
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Step(4);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job43_Magnet()
	{
		Shoot<NinjaMagnetTapAction>(typeof(Ninja), FlatX, FlatY, m =>
		{
			m.effect = Child(m, "Field");
			m.effectTime = 1;
			m.fieldRadius = 5;
			m.fieldForce = 2;
		});
		Field(-1);
	}

	// Enemy2 on its own layer or on the default one.
	[Theory]
	[InlineData("Enemy")]
	[InlineData("Default")]
	public void Job44_RadioWave(string layer)
	{
		Shoot<NinjaRadioWaveTapAction>(typeof(Ninja), FlatX, FlatY, m =>
		{
			GameObject.Find("Enemy2").layer = LayerMask.NameToLayer(layer);
			m.effect = Child(m, "Field");
			m.effectTime = 1;
			m.fieldRadius = 5;
			m.fieldForce = 2;
		});
		Field(1);
	}

	[Fact]
	public void Job45_Tornado()
	{
		NinjaEarthTapAction tornado = Shoot<NinjaEarthTapAction>(typeof(EarthNinja), LobX, LobY, t =>
		{
			t.tornadoEffect = Child(t, "Tornado").transform;
			t.tornadoForce = 100;
		});
		FlyTo(8);
		// The tap acts after the next step's move.
		float x = ninja.transform.position.x + ninja.thisRigidbody2D.velocity.x * 0.02f;
		TapScreen();
		// Left behind on the ground under the ninja (1 above the ground's top), then sways 2.5 right.
		Assert.True(tornado.tornadoEffect.gameObject.activeSelf && tornado.tornadoEffect.parent == null);
		Assert.Equal(x, tornado.tornadoEffect.position.x, 3);
		Assert.Equal(-3, tornado.tornadoEffect.position.y, 3);

		// Stone1 (mass 2, Enemy2 on it) rises under 100 up against its weight; sideways -50 or 0.
		float top = -2.5f;
		for (int i = 0; i < 74; i++)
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
		Shoot<NinjaSpeedTapAction>(typeof(Ninja), LobX, LobY);
		Engine.Run(0.3f);
		float vy = ninja.thisRigidbody2D.velocity.y + Fall.y;
		TapScreen();
		TapScreen();
		// The sling's 14.08 across and the rise at the tap, times 1.5 once; then three steps' fall.
		Assert.Equal(1.5f * 14.08f, ninja.thisRigidbody2D.velocity.x, 3);
		Assert.Equal(1.5f * vy + 3 * Fall.y, ninja.thisRigidbody2D.velocity.y, 3);
		Assert.Equal(3, ninja.Damage);
	}

	[Fact]
	public void Job47_SplitInThree()
	{
		Shoot<NinjaTrippleTapAction>(typeof(Ninja), LobX, LobY);
		List<string> dead = new List<string>();
		Messenger.AddListener<Ninja, int>("Ninja die", (n, p) => dead.Add(n.name));
		Engine.Run(0.3f);
		Vector2 v = ninja.thisRigidbody2D.velocity + 2 * Fall;
		TapScreen();

		// The original flies on untouched; the copies start at its velocity, 2 down and 2 up.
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
		Shoot<NinjaTrippleBombTapAction>(typeof(Ninja), FlatX, FlatY, b => b.projectile = BombPrefab());
		bool shaken = false;
		Messenger.AddListener("CameraShake", () => shaken = true);
		Engine.Run(0.3f);
		TapScreen();
		Vector2 v = ninja.thisRigidbody2D.velocity - Fall;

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
		SurikenAction ring = Shoot<SurikenAction>(typeof(Ninja), LobX, LobY, s =>
		{
			s.projectile = Prefab<Suriken>(0.2f);
			s.actionCount = 2;
			s.gameObject.AddComponent<NinjaTapManager>();
		});
		Engine.Run(0.3f);
		// The manager and the ninja's own handler both hear the one tap: a ring each.
		TapScreen();
		Assert.Equal(20, Spawned<Suriken>().Count);
		Assert.Equal(0, ring.actionCount);
	}

	// Ninja.Die leaves a landed ninja at Landing; before the mend its TouchesBegan handler stayed,
	// so the touch that starts the next pull ran the dead ninja's unused power.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DeadNinjasPowerSitsOutTheNextPull(bool thunder)
	{
		// It comes to rest at (6.3, -3.7), within 3 of Wood1 and Stone1, and dies there untapped.
		NinjaTapAction power = thunder
			? Shoot<NinjaThunderTapAction>(typeof(ThunderNinja), -1.25f, -2, t => t.thunderSplash = Child(t, "Splash"))
			: (NinjaTapAction)Shoot<NinjaKnifeTapAction>(typeof(Ninja), -1.25f, -2, k =>
			{
				k.projectile = Prefab<KnifeProjectile>(0.2f);
				k.projectileSpeed = 15;
			});
		Ninja dead = ninja;
		Fire(LobX, LobY);
		Assert.False(dead.gameObject.activeSelf);
		Assert.Equal(NinjaStatus.Landing, dead.Status);
		Assert.Empty(Spawned<KnifeProjectile>());
		Assert.False(Gone("Wood1") || Gone("Stone1"));
		Assert.False(thunder && ((NinjaThunderTapAction)power).thunderSplash.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}
}
