using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the game's tests: each starts from a fresh engine with the example's level registered.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		ExampleLevel.Register();
	}

	/// <summary>Loads the example's level as the engine loads a scene.</summary>
	protected static void LoadLevel() { Engine.LoadScene(ExampleLevel.Name); }

	/// <summary>
	/// Shoots the loaded ninja as the player does: waits for the loaded sling, touches its middle,
	/// drags by the pull (world units from the middle; a pull to the left fires to the right) over
	/// five steps and lets go. Returns the ninja that was in the sling.
	/// </summary>
	protected static Ninja Fire(float dx, float dy)
	{
		Catapult catapult = Find<Catapult>();
		for (int i = 0; i < 1000 && catapult.status != CatapultStatus.Charged; i++) Engine.Step();
		Engine.Run(0.5f);
		Ninja ninja = catapult.ninja;
		for (int i = 0; i <= 5; i++)
		{
			Input.SetTouch(0, ScreenPoint(catapult.middleBeginPos + new Vector3(dx, dy, 0) * (i / 5f)));
			Engine.Step();
		}
		Input.LiftTouch(0);
		Engine.Step();
		return ninja;
	}

	/// <summary>A second finger's tap at the world point: down for a step, lifted on the next.</summary>
	protected static void Tap(Vector3 world)
	{
		Input.SetTouch(1, ScreenPoint(world));
		Engine.Step();
		Input.LiftTouch(1);
		Engine.Step();
	}

	/// <summary>The screen pixel where the main camera shows a world point.</summary>
	protected static Vector2 ScreenPoint(Vector3 world)
	{
		Vector3 viewport = Find<tk2dCamera>().GetComponent<Camera>().WorldToViewportPoint(world);
		return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
	}

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	protected static T Get<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy).GetValue(target);
	}
}
