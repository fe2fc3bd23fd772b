using System;
using UnityEngine;

/// <summary>
/// The host's part: loads the example's level as the engine would, plays it, prints the messages
/// the level broadcasts and the score, and ends with Application.Quit.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		ExampleLevel.Register();
		Engine.LoadScene(ExampleLevel.Name);
		Listen();
		Engine.Run(12);
		Score score = UnityEngine.Object.FindObjectOfType<Score>();
		Console.WriteLine("Score: " + (score != null ? score.score : 0));
		Application.Quit();
		return 0;
	}

	private static void Listen()
	{
		foreach (string name in new[] { "CatapultCharge", "CatapultShot", "CatapultFree", "LevelComplete", "LevelFailed", "CameraShake" })
		{
			string eventName = name;
			Messenger.AddListener(eventName, () => Console.WriteLine("[" + Time.time.ToString("F2") + "] " + eventName));
		}
		Messenger.AddListener<int>("ScoreChanged", points => Console.WriteLine("[" + Time.time.ToString("F2") + "] ScoreChanged " + points));
	}
}
