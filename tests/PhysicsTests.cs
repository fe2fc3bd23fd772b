using UnityEngine;
using Xunit;

public class PhysicsTests : GameTest
{
	private static int Health(GameObject go)
	{
		Enemy enemy = go.GetComponent<Enemy>();
		return enemy != null ? enemy.currentHealth : go.GetComponent<Construction>().currentHealth;
	}

	[Fact]
	public void Job20_ImpactDamage()
	{
		// Drawn as stone_04, Stone1 takes stone_05 and stone_06 as its damage sprites.
		Engine.RegisterScene(ExampleLevel.Name, () =>
		{
			ExampleLevel.Build();
			GameObject.Find("Stone1").GetComponent<tk2dSprite>().SetSprite("stone_04");
		});
		LoadLevel();
		Enemy enemy = GameObject.Find("Enemy2").GetComponent<Enemy>();
		Fire(-3, -1.4f);
		Engine.Run(1.5f);

		// The ninja meets the enemy on the stone at about 15.6 m/s: 2.5 x 15.6 is past 8, double damage.
		Assert.Equal(0, enemy.currentHealth);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(500, Find<Score>().score);

		// Stone1 thrown down on Wood1 at 9 m/s, twice: Wood1 (mass 1) hits it past 8 and takes 2 off.
		Stone stone = GameObject.Find("Stone1").GetComponent<Stone>();
		Transform wood = GameObject.Find("Wood1").transform;
		for (int health = 4; health > 0; health -= 2)
		{
			stone.transform.position = wood.position + new Vector3(0, 1.1f, 0);
			stone.thisRigidBody2D.velocity = new Vector2(0, -9);
			Engine.Step(2);
			Assert.Equal(health, stone.currentHealth);
			Assert.Equal(stone.image.GetSpriteIdByName(health == 4 ? "stone_05" : "stone_06"), stone.image.spriteId);
		}
	}

	[Fact]
	public void Job21_TurnCycle()
	{
		LoadLevel();
		Ninja ninja = Fire(-1, 0);
		int points = -1;
		Messenger.AddListener<Ninja, int>("Ninja die", (n, p) => points = p);
		Engine.Run(5);

		// Fired at 5 m/s, it lands short of the wood, slides to about x -2.95 and dies there; Ninja2 is loaded.
		Catapult catapult = Find<Catapult>();
		Assert.False(ninja.gameObject.activeSelf);
		Assert.InRange(ninja.transform.position.x, -3.1f, -2.8f);
		Assert.Equal(0, points);
		Assert.Equal("Ninja2", catapult.ninja.name);
		Assert.Equal(CatapultStatus.Charged, catapult.status);
	}

	[Fact]
	public void Job33_TNTBox()
	{
		// A TNT box above Enemy1 falls on it at about 5.8 m/s, past the box's 17 km/h.
		Engine.RegisterScene(ExampleLevel.Name, () =>
		{
			ExampleLevel.Build();
			ExampleLevel.BuildConstruction<TNTBox>("TNT", 9.5f, -1, "game_object_01", 1).gameObject.layer = LayerMask.NameToLayer("TNT box");
		});
		LoadLevel();
		bool shaken = false;
		Messenger.AddListener("CameraShake", () => shaken = true);
		Engine.Run(2);

		Assert.True(shaken);
		Assert.Empty(Object.FindObjectsOfType<Construction>());
		Assert.Empty(Object.FindObjectsOfType<Enemy>());
	}

	// Ninja1 fired by a pull of (-1, 0) flies at 5.03 m/s (22 / 3.5 x 2 / 2.5); the target, put `gap`
	// ahead on its line, flies so that the ninja closes on it at `speed` (both fall alike). Momentum
	// (2.5 x speed): enemies lose 1 from 0.8 and 2 from 8, constructions 1 from 3.
	// Other attackers are dropped from `gap` above the target at `speed`; a step's gravity adds 0.2.
	// Construction (Stone, mass 2): what it hits loses 1 from 4 and 2 from 8. Enemy (mass 1), hit by
	// anything but a ninja: loses 1 from 3 and 2 from 7.
	[Theory]
	[InlineData("Ninja1", "Enemy1", 0.72f, 0.2f, 0)]
	[InlineData("Ninja1", "Enemy1", 0.72f, 0.8f, 1)]
	[InlineData("Ninja1", "Wood2", 0.82f, 2f, 1)]
	[InlineData("Ninja1", "Enemy1", 0.72f, 4f, 2)]
	[InlineData("Stone1", "Wood2", 0.99f, 1f, 0)]
	[InlineData("Stone1", "Wood2", 0.99f, 3f, 1)]
	[InlineData("Stone1", "Wood2", 0.99f, 5f, 2)]
	[InlineData("Enemy2", "Enemy1", 0.79f, 2f, 0)]
	[InlineData("Enemy2", "Enemy1", 0.79f, 5f, 1)]
	[InlineData("Enemy2", "Enemy1", 0.79f, 8f, 2)]
	public void DamageBands(string attacker, string target, float gap, float speed, int loss)
	{
		LoadLevel();
		GameObject t = GameObject.Find(target);
		int before = Health(t);
		if (attacker == "Ninja1")
		{
			Ninja ninja = Fire(-1, 0);
			t.transform.position = ninja.transform.position + new Vector3(gap, 0, 0);
			t.GetComponent<Rigidbody2D>().velocity = new Vector2(22 / 3.5f * 0.8f - speed, 0);
			Engine.Run(0.3f);
			// It met the target.
			Assert.Equal(NinjaStatus.Landing, ninja.Status);
		}
		else
		{
			Engine.Run(1);
			GameObject a = GameObject.Find(attacker);
			a.transform.position = t.transform.position + new Vector3(0, gap, 0);
			a.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -speed);
			Engine.Step();
		}

		Assert.Equal(loss, before - Health(t));
	}
}
