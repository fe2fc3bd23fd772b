using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: loads the example's level as the engine would, plays it, prints the messages
/// the level broadcasts and the score, and ends with Application.Quit. The arguments are the
/// player's shots, one for each ninja in turn: a pull "dx dy" in world units from the sling's
/// middle (a pull to the left fires to the right), optionally followed by "tap SECONDS", a tap
/// for the ninja's power that long after the release.
/// </summary>
public static class Program
{
	private class Shot
	{
		public Vector3 pull;
		public float tapDelay = -1;
	}

	private const string Usage = "usage: dotnet run --project example -- [dx dy [tap SECONDS]]...";

	private static bool levelEnded;

	public static int Main(string[] args)
	{
		List<Shot> shots = Parse(args);
		if (shots == null)
		{
			Console.Error.WriteLine(Usage);
			return 2;
		}
		ExampleLevel.Register();
		Engine.LoadScene(ExampleLevel.Name);
		Listen();
		if (shots.Count == 0) Engine.Run(12);
		foreach (Shot shot in shots)
			if (!Fire(shot)) break;
		if (shots.Count > 0) RunUntil(() => levelEnded, 20);
		Score score = UnityEngine.Object.FindObjectOfType<Score>();
		Console.WriteLine("Score: " + (score != null ? score.score : 0));
		Application.Quit();
		return 0;
	}

	private static List<Shot> Parse(string[] args)
	{
		List<Shot> shots = new List<Shot>();
		float dx, dy, delay;
		for (int i = 0; i < args.Length; i += 2)
		{
			if (args[i] == "tap" && shots.Count > 0 && i + 1 < args.Length && Number(args[i + 1], out delay) && delay >= 0)
				shots[shots.Count - 1].tapDelay = delay;
			else if (i + 1 < args.Length && Number(args[i], out dx) && Number(args[i + 1], out dy))
				shots.Add(new Shot { pull = new Vector3(dx, dy, 0) });
			else
				return null;
		}
		return shots;
	}

	private static bool Number(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// Waits for the loaded sling, touches its middle, drags by the pull over a few steps and lets
	/// go, taps if asked, and runs until that ninja is done: the sling loaded again (the next ninja,
	/// or the same one after a pull too short) or the level over.
	/// </summary>
	private static bool Fire(Shot shot)
	{
		Catapult catapult = UnityEngine.Object.FindObjectOfType<Catapult>();
		if (!RunUntil(() => levelEnded || catapult.status == CatapultStatus.Charged, 15) || levelEnded)
		{
			Console.WriteLine("[" + Now + "] no ninja in the sling");
			return false;
		}
		Engine.Run(0.5f);
		Ninja ninja = catapult.ninja;
		Vector3 middle = catapult.middleBeginPos;
		for (int i = 0; i <= 5; i++)
		{
			Input.SetTouch(0, ScreenPoint(middle + shot.pull * (i / 5f)));
			Engine.Step();
		}
		Input.LiftTouch(0);
		Engine.Step();
		Vector2 velocity = ninja.thisRigidbody2D.velocity;
		Console.WriteLine("[" + Now + "] " + ninja.name + " pulled by (" + shot.pull.x + ", " + shot.pull.y + "): "
			+ (catapult.status == CatapultStatus.Shot ? "shot at velocity (" + velocity.x.ToString("F2") + ", " + velocity.y.ToString("F2") + ")" : "cancelled"));
		if (catapult.status == CatapultStatus.Shot && shot.tapDelay >= 0)
		{
			Engine.Run(shot.tapDelay);
			Vector2 ahead = (Vector2)ninja.transform.position + ninja.thisRigidbody2D.velocity.normalized * 2;
			Input.SetTouch(1, ScreenPoint(ahead));
			Engine.Step();
			Input.LiftTouch(1);
			Engine.Step();
			Console.WriteLine("[" + Now + "] tap at (" + ahead.x.ToString("F2") + ", " + ahead.y.ToString("F2") + ")");
		}
		return RunUntil(() => levelEnded || catapult.status == CatapultStatus.Charged, 20) && !levelEnded;
	}

	// The screen pixel where the main camera shows a world point.
	private static Vector2 ScreenPoint(Vector3 world)
	{
		Vector3 viewport = UnityEngine.Object.FindObjectOfType<tk2dCamera>().GetComponent<Camera>().WorldToViewportPoint(world);
		return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
	}

	// Steps until the condition holds, for at most the given seconds; false if it never held.
	private static bool RunUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds; t += 0.02f)
		{
			if (condition()) return true;
			Engine.Step();
		}
		return condition();
	}

	private static string Now { get { return Time.time.ToString("F2"); } }

	private static void Listen()
	{
		foreach (string name in new[] { "CatapultCharge", "CatapultShot", "CatapultFree", "LevelComplete", "LevelFailed", "CameraShake" })
		{
			string eventName = name;
			Messenger.AddListener(eventName, () => Console.WriteLine("[" + Now + "] " + eventName));
		}
		Messenger.AddListener("LevelComplete", () => levelEnded = true);
		Messenger.AddListener("LevelFailed", () => levelEnded = true);
		Messenger.AddListener<int>("ScoreChanged", points => Console.WriteLine("[" + Now + "] ScoreChanged " + points));
	}
}
