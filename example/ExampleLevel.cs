/*
 * Builds the level's scene entirely in code. Register hands Build to Engine.RegisterScene under
 * Name, and Engine.Load runs Build with its building flag set, activating the objects created only
 * after Build returns. Build creates the root objects itself and leaves the catapult, ninjas,
 * constructions, enemies and menus to the builder methods. The builders create and place objects
 * with Make and attach components with Add, whose callbacks fill in fields and cross-references
 * such as the catapult's rubbers and the menu tweens. With default scale, the starting positions
 * and collider sizes put each ninja, block and enemy in contact with the ground or another body.
 */
using System;
using UnityEngine;

/// <summary>
/// The scene "Level1Clan1", built in code as the level's scene would hold it: settings, the
/// camera, touch input, the catapult, three waiting ninjas, wood and stone, two enemies, the
/// ground and the in-level menus.
/// </summary>
public static class ExampleLevel
{
	public const string Name = "Level1Clan1";

	public static void Register() { Engine.RegisterScene(Name, Build); }

	/// <summary>
	/// Parents the object first and only then sets its position, so x and y are world coordinates
	/// even for children; a null parent leaves it at the root, and z is always 0.
	/// </summary>
	public static GameObject Make(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// The callback runs on the new component before Add returns it, so one expression can create
	/// and fill a component; callbacks may call Add themselves, as BuildRubber does.
	/// </summary>
	public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (setup != null) setup(c);
		return c;
	}

	public static void Build()
	{
		Add<Global>(Make("Global", null, 0, 0));
		Add<LevelSettings>(Make("LevelSettings", null, 0, 0));
		Add<LevelManager>(Make("LevelManager", null, 0, 0));
		Make("LeftTrigger", null, -12, -4);
		Make("RightTrigger", null, 30, -4);
		Make("BottomTrigger", null, 0, -4);

		GameObject camera = Make("Camera", null, 0, 0);
		camera.tag = "MainCamera";
		Add<tk2dCamera>(camera);
		Add<Camera>(camera);
		Add<AudioSource>(camera);
		Add<CameraManager>(camera);
		Add<MoveCamera>(camera);
		Add<CameraZoom>(camera, z => { z.minZoom = 0.5f; z.maxZoom = 1.5f; z.smoothTime = 0.3f; });
		Add<TouchScript.InputSources.MobileInput>(Make("MobileInput", null, 0, 0));

		// Centred at (9, -5), the 60 by 2 box spans x from -21 to 39 and has its top at y = -4,
		// the level the bodies below rest on.
		GameObject ground = Make("Ground", null, 9, -5);
		ground.tag = "Ground";
		ground.layer = LayerMask.NameToLayer("Ground");
		Add<BoxCollider2D>(ground, b => b.size = new Vector2(60, 2));

		BuildCatapult();
		// With radius 0.3 at y = -3.7 (set in BuildNinja), each ninja's circle reaches down to
		// -4.0, the ground's top.
		BuildNinja("Ninja1", -8, typeof(Ninja));
		BuildNinja("Ninja2", -9, typeof(Ninja));
		BuildNinja("Ninja3", -10, typeof(Ninja));
		// Wood1 at y = -3.5 with a 1 by 1 box spans -4 to -3, so Stone1 at -2.5 spans -3 to -2 and
		// sits on it; Wood2 stands alone on the ground at x = 11.
		BuildConstruction<Wood>("Wood1", 8, -3.5f, "wooden_01", 1);
		BuildConstruction<Stone>("Stone1", 8, -2.5f, "stone_01", 2);
		BuildConstruction<Wood>("Wood2", 11, -3.5f, "wooden_01", 1);
		// Enemy1, radius 0.4 at y = -3.6, touches the ground between Wood1 (x 7.5 to 8.5) and
		// Wood2 (x 10.5 to 11.5); Enemy2 at y = -1.6 reaches down to -2.0, the top of Stone1.
		BuildEnemy("Enemy1", 9.5f, -3.6f);
		BuildEnemy("Enemy2", 8, -1.6f);
		BuildMenus();
	}

	private static void BuildCatapult()
	{
		GameObject catapultGo = Make("Catapult", null, -6, -2.5f);
		Catapult catapult = Add<Catapult>(catapultGo, c => c.maxRubberLength = 3.5f);
		GameObject middleParent = Make("MiddleParent", catapultGo.transform, -6, -1.5f);
		GameObject middle = Make("Middle", middleParent.transform, -6, -1.5f);
		catapult.middleParent = middleParent;
		catapult.middle = middle;
		catapult.rubber1 = BuildRubber("Rubber1", catapultGo.transform, -6.3f, middle);
		catapult.rubber2 = BuildRubber("Rubber2", catapultGo.transform, -5.7f, middle);
		catapult.switchOn = Make("SwitchOn", catapultGo.transform, -6, -2.5f);
		catapult.switchOff = Make("SwitchOff", catapultGo.transform, -6, -2.5f);
		catapult.switchOn.SetActive(false);
		catapult.rubberSound = Add<AudioSource>(catapultGo);
	}

	private static Rubber BuildRubber(string name, Transform parent, float x, GameObject middle)
	{
		GameObject go = Make(name, parent, x, -1.5f);
		return Add<Rubber>(go, r =>
		{
			r.beginObject = go;
			r.target = middle;
			r.rubber = Add<LineRenderer>(go);
			r.MaxLength = 350;
			r.MaxHeight = 0.2f;
		});
	}

	/// <summary>
	/// The Type argument lets a subclass of Ninja be added through AddComponent(Type); the cast
	/// throws InvalidCastException if the added component is not a Ninja.
	/// </summary>
	public static Ninja BuildNinja(string name, float x, Type type)
	{
		GameObject go = Make(name, null, x, -3.7f);
		go.layer = LayerMask.NameToLayer("Ninja");
		Add<Rigidbody2D>(go, b => b.mass = 2.5f);
		Add<CircleCollider2D>(go, c => c.radius = 0.3f);
		Ninja ninja = (Ninja)go.AddComponent(type);
		ninja.Status = NinjaStatus.Shooted;
		ninja.ScorePoints = 1000;
		ninja.DieEffect = Effect(name + "Die", go.transform);
		ninja.ScoreEffect = Effect(name + "Score", go.transform);
		GameObject soundsGo = Make("Sounds", go.transform, x, -3.7f);
		Add<NinjaSounds>(soundsGo, s =>
		{
			s.hitSounds = new[] { Add<AudioSource>(soundsGo) };
			s.jumpSounds = new[] { Add<AudioSource>(soundsGo) };
		});
		GameObject help = Make("HelpMessages", go.transform, x, -2);
		GameObject tip = Make("Tip", help.transform, x, -2);
		tip.SetActive(false);
		Add<HelpMessagesManager>(help, h => h.message = tip);
		return ninja;
	}

	/// <summary>
	/// Unlike Make, this reads parent.position, so parent must not be null; the object is
	/// deactivated after its ParticleSystem is added, so the effect starts inactive.
	/// </summary>
	public static ParticleSystem Effect(string name, Transform parent)
	{
		GameObject go = Make(name, parent, parent.position.x, parent.position.y);
		ParticleSystem effect = Add<ParticleSystem>(go);
		go.SetActive(false);
		return effect;
	}

	public static T BuildConstruction<T>(string name, float x, float y, string sprite, float mass) where T : Construction
	{
		GameObject go = Make(name, null, x, y);
		go.layer = LayerMask.NameToLayer("Construction");
		Add<Rigidbody2D>(go, b => b.mass = mass);
		Add<BoxCollider2D>(go, b => b.size = new Vector2(1, 1));
		Add<tk2dSprite>(go, s => s.SetSprite(sprite));
		T construction = Add<T>(go);
		construction.particle = Effect(name + "Crash", go.transform);
		construction.hitSound = Add<AudioSource>(go);
		construction.destructSound = Add<AudioSource>(go);
		return construction;
	}

	public static Enemy BuildEnemy(string name, float x, float y)
	{
		GameObject go = Make(name, null, x, y);
		go.layer = LayerMask.NameToLayer("Enemy");
		Add<Rigidbody2D>(go, b => b.mass = 1);
		Add<CircleCollider2D>(go, c => c.radius = 0.4f);
		Add<EmotionsManager>(go);
		Add<Eyes>(Make("Eyes", go.transform, x, y + 0.1f)).gameObject.AddComponent<tk2dSprite>();
		Add<Mouth>(Make("Mouth", go.transform, x, y - 0.1f)).gameObject.AddComponent<tk2dSprite>();
		return Add<Enemy>(go, e =>
		{
			e.random = false;
			e.health = 2;
			e.scorePoints = 500;
			e.dieEffect = Effect(name + "Die", go.transform);
		});
	}

	private static void BuildMenus()
	{
		GameObject gui = Make("GUI", null, 0, 0);
		Add<UILabel>(Make("Score", gui.transform, 0, 0)).gameObject.AddComponent<Score>();
		// GUI sits at the origin, so each menu's local position equals its world (0, 10); the NGUI
		// stub's TweenPosition moves it toward zero over 0.5 s only once Toggle is called.
		GameObject complete = Make("CompleteMenu", gui.transform, 0, 10);
		GameObject failed = Make("FailedMenu", gui.transform, 0, 10);
		TweenPosition completeTween = Add<TweenPosition>(complete, t => { t.from = new Vector3(0, 10, 0); t.to = Vector3.zero; t.duration = 0.5f; });
		TweenPosition failedTween = Add<TweenPosition>(failed, t => { t.from = new Vector3(0, 10, 0); t.to = Vector3.zero; t.duration = 0.5f; });
		Add<InGameGuiManager>(gui, g => { g.completeMenu = completeTween; g.failedMenu = failedTween; });
		GameObject completeScore = Make("CompleteScore", complete.transform, 0, 10);
		Add<UILabel>(completeScore);
		Add<LevelCompleteScore>(completeScore, s => s.stars = new[] {
			Add<UISprite>(Make("Star1", complete.transform, -1, 11)),
			Add<UISprite>(Make("Star2", complete.transform, 0, 11)),
			Add<UISprite>(Make("Star3", complete.transform, 1, 11)) });
	}
}
