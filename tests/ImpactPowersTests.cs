using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The impact powers: a ninja of each kind, first into the sling as "Ninja0", shot from the sling
/// at the example's wood (Wood1 under Stone1 with Enemy2 on top, Enemy1, Wood2) and what its class
/// does when the physics' contacts reach it.
/// </summary>
public class ImpactPowersTests : GameTest
{
	// Registers the example's level with a ninja of the type as "Ninja0", sorted first into the
	// sling; setup adds the ninja's parts and the test's objects while the scene is built.
	private static void Level(Type type, Action<Ninja> setup = null)
	{
		Engine.RegisterScene(ExampleLevel.Name, () =>
		{
			ExampleLevel.Build();
			Ninja ninja = ExampleLevel.BuildNinja("Ninja0", -7, type);
			if (setup != null) setup(ninja);
		});
	}

	private static GameObject Part(string name, Ninja ninja)
	{
		GameObject go = ExampleLevel.Make(name, ninja.transform, 0, 0);
		go.SetActive(false);
		return go;
	}

	// An ice piece kept as an asset, as the game's prefabs are.
	private static Ice IcePrefab()
	{
		Ice ice = ExampleLevel.BuildConstruction<Ice>("IcePiece", 0, 20, "ice_01", 1);
		Engine.MakePrefab(ice.gameObject);
		return ice;
	}

	private static bool Alive(string name) { return GameObject.Find(name) != null; }

	private static T Of<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	private static int Points { get { return Find<Score>().score; } }

	// Loads the level and fires Ninja0 with the pull (see Land).
	private static Ninja Shoot(float dx, float dy)
	{
		LoadLevel();
		return Land(dx, dy);
	}

	// Fires the loaded ninja and steps to the first contact of the catapult's ninja (a power may
	// swap it on the shot).
	private static Ninja Land(float dx, float dy)
	{
		Fire(dx, dy);
		Ninja ninja = Find<Catapult>().ninja;
		for (int i = 0; i < 200 && ninja.Status == NinjaStatus.InAir; i++) Engine.Step();
		return ninja;
	}

	[Fact]
	public void Job50_Chaki()
	{
		Level(typeof(ChakiNinja));
		Shoot(-2.75f, -1);

		// Wood1 (health 4) is hit first: 1 from the impact, then half or all of what remains.
		Assert.True(!Alive("Wood1") || Of<Wood>("Wood1").currentHealth == 2);
	}

	[Fact]
	public void Job51_Fast()
	{
		Enemy enemy = null;
		Level(typeof(FastNinja), n => { enemy = GameObject.Find("Enemy2").GetComponent<Enemy>(); enemy.health = 10; });
		Ninja ninja = Shoot(-2.5f, -0.25f);

		// A tough enemy takes 2 from the impact and dies outright all the same.
		Assert.Equal(1, ninja.thisRigidbody2D.mass);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(8, enemy.currentHealth);
		Assert.Equal(0, enemy.health);
		Assert.Equal(500, Points);
	}

	[Fact]
	public void Job52_Fat()
	{
		Level(typeof(FatNinja), n => { ((FatNinja)n).mass = 5; ExampleLevel.BuildEnemy("Enemy0", 1.6f, -3.6f); });
		Ninja ninja = Shoot(-3.25f, -0.75f);
		Engine.Run(1.1f);

		// Landed, it slides into Enemy0 at 2 m/s: mass 5 makes it a double blow (2.5 would not).
		Assert.Equal(5, ninja.thisRigidbody2D.mass);
		Assert.False(Alive("Enemy0"));
		Assert.Equal(500, Points);
	}

	// The same shot meets Enemy2, then Stone1, then Wood2 (a plain ninja leaves both blocks).
	private static void Crash(Type type, Action<Ninja> setup = null)
	{
		Level(type, setup);
		Shoot(-2.5f, -1.5f);
		Engine.Run(1.5f);
	}

	[Fact]
	public void Job53_Fire()
	{
		GameObject fire = null;
		Crash(typeof(FireNinja), n => ((FireNinja)n).fireEffect = fire = Part("Fire", n));

		Assert.True(fire.activeSelf);
		Assert.True(Alive("Stone1"));
		Assert.False(Alive("Wood2"));
	}

	[Fact]
	public void Job54_Stone()
	{
		Crash(typeof(StoneNinja));

		Assert.False(Alive("Stone1"));
		Assert.True(Alive("Wood2"));
	}

	[Fact]
	public void Job55_Strong()
	{
		Crash(typeof(StrongNinja));

		Assert.False(Alive("Stone1"));
		Assert.False(Alive("Wood2"));
	}

	[Fact]
	public void Job56_Sword()
	{
		Enemy enemy = null;
		Level(typeof(SwordNinja), n => { enemy = GameObject.Find("Enemy2").GetComponent<Enemy>(); enemy.health = 10; });
		Shoot(-2.5f, -1.5f);
		Engine.Step();

		// 2 from the impact, then one more than its full health.
		Assert.Equal(-3, enemy.currentHealth);
		Assert.False(enemy.gameObject.activeSelf);
	}

	[Fact]
	public void Job57_Virus()
	{
		GameObject virus = null;
		Level(typeof(VirusNinja), n => ((VirusNinja)n).virusEffect = virus = Part("Virus", n));
		Shoot(-2, -2);

		// It lands on Wood2, within 4 of both enemies; they die a second later.
		Assert.True(virus.activeSelf);
		Assert.Null(virus.transform.parent);
		Engine.Run(0.96f);
		Assert.True(Alive("Enemy1") && Alive("Enemy2"));
		Engine.Run(0.04f);
		Assert.False(Alive("Enemy1") || Alive("Enemy2"));
	}

	// Wood1 on its own layer or on the default one.
	[Theory]
	[InlineData("Construction")]
	[InlineData("Default")]
	public void Job58_RadioWave(string layer)
	{
		GameObject wave = null;
		Level(typeof(RadioWaveNinja), n => { ((RadioWaveNinja)n).effect = wave = Part("Wave", n); GameObject.Find("Wood1").layer = LayerMask.NameToLayer(layer); });
		Ninja ninja = Shoot(-3.25f, -0.5f);

		// Landing at x 5.7: time slows to 0.4 (0.008 s a step) and the wood within 3 breaks.
		Assert.True(wave.activeSelf);
		Assert.Equal(0.4f, Time.timeScale);
		Assert.Equal(0, ninja.thisRigidbody2D.gravityScale);
		Engine.Step(7);
		Assert.False(Alive("Wood1"));
		Assert.True(Alive("Wood2"));
		Engine.Step(56);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, ninja.thisRigidbody2D.gravityScale);
	}

	[Fact]
	public void Job59_Jumper()
	{
		Level(typeof(JumperNinja));
		JumperNinja ninja = (JumperNinja)Shoot(-1.5f, 0);

		// It lands at x -2.5. Each landing stops it and throws it up again, weaker each time: 15 / 2.5
		// first.
		Assert.Equal(-2.5f, ninja.transform.position.x, 1);
		Assert.Equal(new Vector2(0.2f, 6), ninja.thisRigidbody2D.velocity);
		Assert.Equal(4, ninja.jumps);
		Engine.Run(6);
		Assert.Equal(0, ninja.jumps);
	}

	// A ninja that counts the "NinjaCollision" broadcasts it hears.
	private class Listener : Ninja
	{
		public int heard;
		public Vector2 at;
		public override void OnCollision(Ninja n, float speed) { heard++; at = n.transform.position; }
	}

	[Fact]
	public void Job60_Hameleon()
	{
		Level(typeof(HameleonNinja), n => { n.dontDestroy = true; ExampleLevel.BuildNinja("Ninja4", -11, typeof(Listener)); });
		Engine.RegisterScene("Main menu", () => new GameObject("Helper").AddComponent<MessengerHelper>());
		LoadLevel();
		Listener gone = Of<Listener>("Ninja4");
		foreach (string scene in new[] { "Main menu", ExampleLevel.Name }) { Application.LoadLevel(scene); Engine.Step(); }

		// In the level entered from the menu (whose MessengerHelper cleans the Messenger up on
		// loads), it lands on bare ground and stops dead; the sling is freed, then loaded 1 s later.
		Ninja ninja = Land(-1.5f, 0);
		Assert.Equal(Vector2.zero, ninja.thisRigidbody2D.velocity);
		string said = "";
		Messenger.AddListener("CatapultFree", () => said += "Free ");
		Messenger.AddListener("CatapultCharge", () => said += "Charge");
		Engine.Run(1.1f);
		Assert.Equal("Free Charge", said);
		Assert.Equal("Ninja1", Find<Catapult>().ninja.name);

		// Ninja4 hears each landing once, the first level's Ninja4 none. When Ninja1 lands (on
		// Enemy2), it moves to Ninja1's height in 1 s, then flies level at it at Ninja1's throw speed.
		Ninja next = Land(-2.5f, -1.5f);
		Listener heard = Of<Listener>("Ninja4");
		Assert.True(gone.heard == 0 && heard.heard == 2);
		Vector2 way = new Vector2(heard.at.x - ninja.transform.position.x, 0).normalized;
		Engine.Run(1);
		Assert.Equal(heard.at.y, ninja.transform.position.y, 3);
		Assert.Equal(way * next.throwSpeed, ninja.thisRigidbody2D.velocity);
	}

	[Fact]
	public void Job61_XNinja()
	{
		Level(typeof(XNinja), n => n.type = NinjaType.XNinja);
		Ninja copy = Shoot(-2.5f, -1.5f);
		Engine.Step();

		// A hidden copy of a plain ninja takes its place on launch and flies its shot.
		Assert.False(Alive("Ninja0"));
		Assert.EndsWith("(Clone)", copy.name);
		Assert.Equal(typeof(Ninja), copy.GetType());
		Assert.Equal(copy, Find<Catapult>().ninja);
		Assert.Contains(copy, Find<LevelManager>().ninjasList);
		Assert.False(Alive("Enemy2"));
	}

	[Fact]
	public void Job62_Ice()
	{
		Level(typeof(Ninja), n =>
		{
			NinjaIceAction ice = n.gameObject.AddComponent<NinjaIceAction>();
			ice.radius = 2;
			ice.IceTriangle = IcePrefab();
		});
		Shoot(-2.5f, -1.5f);

		// On Enemy2: Stone1 and Wood1 below it turn to ice, Wood2 out of reach stays.
		Assert.False(Alive("Stone1") || Alive("Wood1"));
		Assert.True(Alive("Wood2"));
		Ice[] ice = UnityEngine.Object.FindObjectsOfType<Ice>();
		Assert.Equal(2, ice.Length);
		Assert.All(ice, i => Assert.Equal(8, i.transform.position.x, 1));
	}

	[Fact]
	public void Job63_Invisible()
	{
		Level(typeof(Ninja), n => n.gameObject.AddComponent<NinjaInvisibleAction>());
		Ninja ninja = Shoot(-2.75f, -1);
		Construction wood = Of<Wood>("Wood1");

		// Wood1, hit first, fades, is scored once and stops colliding (but with the ground).
		Assert.Equal(LayerMask.NameToLayer("InvisibleConstruction"), wood.gameObject.layer);
		Assert.Equal(0.3f, wood.image.color.a);
		Assert.Equal(100, Points);

		// Sent off by the impact, it slides through Wood2; Stone1 falls through it to the ground.
		Engine.Run(1);
		Assert.True(wood.transform.position.x > 13);
		Assert.Equal(-3.5f, GameObject.Find("Stone1").transform.position.y, 1);
	}

	[Fact]
	public void Job64_Kamikaze()
	{
		Level(typeof(Ninja), n => { NinjaKamikadzeAction k = n.gameObject.AddComponent<NinjaKamikadzeAction>(); k.explosionRadius = 3; k.force = 10; });
		bool shaken = false;
		Messenger.AddListener("CameraShake", () => shaken = true);
		Ninja ninja = Shoot(-2.5f, -1.5f);

		// It blows up on Enemy2: all within 3 go 0.1 s later, Wood2 further off stays.
		Assert.True(shaken);
		Assert.False(ninja.gameObject.activeSelf);
		Engine.Run(0.1f);
		Assert.False(Alive("Enemy1") || Alive("Enemy2") || Alive("Stone1") || Alive("Wood1"));
		Assert.True(Alive("Wood2"));
		Assert.Equal(1250, Points);
		Engine.Run(0.4f);
		Assert.Equal("Ninja1", Find<Catapult>().ninja.name);
	}

	[Fact]
	public void Job65_Changeling()
	{
		Level(typeof(Ninja), n =>
		{
			n.gameObject.AddComponent<NinjaChangelingAction>();
			GameObject.Find("Wood1").tag = "Construction";
		});
		Ninja ninja = Shoot(-2.75f, -1);

		// It turns into a copy of Wood1, the piece it hit, and frees the sling for the next.
		Assert.False(ninja.gameObject.activeSelf);
		Wood[] copies = Array.FindAll(UnityEngine.Object.FindObjectsOfType<Wood>(), w => w.name == "Wood1(Clone)");
		Assert.Single(copies);
		Assert.Equal(ninja.transform.position, copies[0].transform.position);
		Engine.Run(0.4f);
		Assert.Equal("Ninja1", Find<Catapult>().ninja.name);
	}

	// Stone1 on its own layer or on the default one.
	[Theory]
	[InlineData("Construction")]
	[InlineData("Default")]
	public void Job66_MagnetWave(string layer)
	{
		Level(typeof(Ninja), n => { n.gameObject.AddComponent<MagneteWave>(); GameObject.Find("Stone1").layer = LayerMask.NameToLayer(layer); });
		Ninja ninja = Shoot(-2.5f, -1.5f);

		// On Enemy2 it pulls the blocks within 3 (not enemies) and halves the time scale.
		Assert.Equal(0.5f, Time.timeScale);
		Vector2 toNinja = ninja.transform.position - GameObject.Find("Stone1").transform.position;
		Assert.True(Vector2.Dot(Of<Rigidbody2D>("Stone1").velocity, toNinja) > 0);
		Assert.Equal(Vector2.zero, Of<Rigidbody2D>("Enemy1").velocity);
		Engine.Run(4);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job67_IdleHops()
	{
		Level(typeof(Ninja), n => { n.dontDestroy = true; GameObject.Find("Ninja2").AddComponent<NinjaRandomJump>(); });
		Ninja landed = Shoot(-1.5f, 0), waiting = Of<Ninja>("Ninja2");

		// Once Ninja0 has landed, it is given hops too. Ninja2's hops start on whole seconds from
		// its Start and last under 1 s, so at 14 s it is down.
		Engine.Run(2);
		landed.gameObject.AddComponent<NinjaRandomJump>();
		float hop = 0, other = 0;
		while (Time.time < 13.99f)
		{
			Engine.Step();
			hop = Mathf.Max(hop, waiting.thisRigidbody2D.velocity.y);
			other = Mathf.Max(other, landed.thisRigidbody2D.velocity.y);
		}

		// A waiting ninja hops at 4.2 to 4.8 m/s every 3 to 6 s and lands again; a landed one never.
		Assert.InRange(hop, 4.2f, 4.8f);
		Assert.Equal(-3.7f, waiting.transform.position.y, 1);
		Assert.Equal(0, other, 1);
	}
}
