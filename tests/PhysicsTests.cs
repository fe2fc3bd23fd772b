using UnityEngine;
using Xunit;

public class PhysicsTests : GameTest
{
	// Loads the level, waits for the first ninja in the sling and shoots it from the sling's middle
	// as Catapult.Shot does.
	private static Ninja Shoot(Vector2 velocity)
	{
		LoadLevel();
		Engine.Run(4.5f);
		Catapult catapult = Find<Catapult>();
		Ninja ninja = catapult.ninja;
		catapult.status = CatapultStatus.Shot;
		ninja.thisRigidbody2D.isKinematic = false;
		ninja.thisRigidbody2D.AddForce(velocity * ninja.thisRigidbody2D.mass, ForceMode2D.Impulse);
		ninja.Shot();
		ninja.Status = NinjaStatus.InAir;
		return ninja;
	}

	private static int Health(GameObject go)
	{
		Enemy enemy = go.GetComponent<Enemy>();
		return enemy != null ? enemy.currentHealth : go.GetComponent<Construction>().currentHealth;
	}

	[Fact]
	public void Job20_ImpactDamage()
	{
		Shoot(new Vector2(13, 5));
		Enemy enemy = GameObject.Find("Enemy2").GetComponent<Enemy>();
		Engine.Run(1.5f);

		// The ninja meets the enemy on the stone at about 14 m/s: 2.5 x 14 is past 8, double damage.
		Assert.Equal(0, enemy.currentHealth);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(500, Find<Score>().score);
	}

	[Fact]
	public void Job21_TurnCycle()
	{
		Ninja ninja = Shoot(new Vector2(13, 5));
		int points = -1;
		Messenger.AddListener<Ninja, int>("Ninja die", (n, p) => points = p);
		Engine.Run(5);

		Catapult catapult = Find<Catapult>();
		Assert.False(ninja.gameObject.activeSelf);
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

	// One body dropped on another from touching distance; a step's gravity adds 0.2 to the speed.
	// Ninja (mass 2.5 x speed): enemies lose 1 from 0.8 and 2 from 8, constructions 1 from 3.
	// Construction (Stone, mass 2): what it hits loses 1 from 4 and 2 from 8. Enemy (mass 1), hit by
	// anything but a ninja: loses 1 from 3 and 2 from 7.
	[Theory]
	[InlineData("Ninja1", "Enemy1", 0.69f, 0.05f, 0)]
	[InlineData("Ninja1", "Enemy1", 0.69f, 0.8f, 1)]
	[InlineData("Ninja1", "Enemy1", 0.69f, 2f, 1)]
	[InlineData("Ninja1", "Enemy1", 0.69f, 4f, 2)]
	[InlineData("Ninja1", "Wood2", 0.79f, 0.8f, 0)]
	[InlineData("Ninja1", "Wood2", 0.79f, 2f, 1)]
	[InlineData("Ninja1", "Wood2", 0.79f, 4f, 1)]
	[InlineData("Stone1", "Wood2", 0.99f, 1f, 0)]
	[InlineData("Stone1", "Wood2", 0.99f, 3f, 1)]
	[InlineData("Stone1", "Wood2", 0.99f, 5f, 2)]
	[InlineData("Enemy2", "Enemy1", 0.79f, 2f, 0)]
	[InlineData("Enemy2", "Enemy1", 0.79f, 5f, 1)]
	[InlineData("Enemy2", "Enemy1", 0.79f, 8f, 2)]
	public void DamageBands(string attacker, string target, float above, float speed, int loss)
	{
		LoadLevel();
		Engine.Run(1);
		GameObject a = GameObject.Find(attacker), t = GameObject.Find(target);
		if (a.GetComponent<Ninja>() != null) a.GetComponent<Ninja>().Status = NinjaStatus.InAir;
		a.transform.position = t.transform.position + new Vector3(0, above, 0);
		a.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -speed);
		int before = Health(t);
		Engine.Step();

		Assert.Equal(loss, before - Health(t));
	}
}
