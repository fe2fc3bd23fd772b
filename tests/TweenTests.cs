using TouchScript.InputSources;
using UnityEngine;
using Xunit;

/// <summary>
/// The level's flow through tweens and their callbacks by name: camera pans, the ninja loaded into
/// the sling, the level's end, the camera shake and the sliding menus.
/// </summary>
public class TweenTests : GameTest
{
	private static Transform Cam { get { return Find<MoveCamera>().transform; } }

	// Where the camera's pans may go: x clamped within the side triggers by the screen's half width.
	private static float Clamped(float x)
	{
		float half = Find<tk2dCamera>().ScreenExtents.xMax;
		return Mathf.Clamp(x, GameObject.Find("LeftTrigger").transform.position.x + half, GameObject.Find("RightTrigger").transform.position.x - half);
	}

	private static Vector3 Menu(string name) { return GameObject.Find(name).transform.localPosition; }

	[Fact]
	public void Job18_LevelStart()
	{
		LoadLevel();
		Engine.Step();
		MobileInput input = Find<MobileInput>();
		Catapult catapult = Find<Catapult>();
		float over = Cam.position.x;
		Assert.Equal(Clamped(Find<LevelManager>().constrPosition.x), over, 3);
		// 3 ninjas of 1000, 2 enemies of 500, wood 100 + 100 and stone 150: 3000/2.3 + 1000 + 350/4.
		Assert.Equal(Mathf.RoundToInt(3000 / 2.3f + 1000 + 350 / 4), PlayerPrefs.GetInt("GoodScoreLevel1Clan1"));

		Engine.Run(2.1f);
		Assert.False(input.enabled);
		Assert.InRange(Cam.position.x, Clamped(catapult.transform.position.x) + 0.01f, over - 0.01f);
		Assert.Null(catapult.ninja);

		// The pan takes 1.5 s, the ninja's tween into the sling 0.3 s more.
		Engine.Run(1.8f);
		Assert.True(input.enabled);
		Assert.Equal(Clamped(catapult.transform.position.x), Cam.position.x, 3);
		Assert.Equal("Ninja1", catapult.ninja.name);
		Assert.Equal(catapult.middle.transform.position, catapult.ninja.transform.position);
		Assert.True(catapult.ninja.helpMessagesManager.message.activeSelf);
	}

	[Fact]
	public void Job23_LevelComplete()
	{
		LoadLevel();
		Engine.Run(4);
		Score score = Find<Score>();
		foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>()) enemy.Die();
		int points = score.score;
		// As if the camera had followed a shot to the constructions.
		Cam.position = new Vector3(Clamped(20), Cam.position.y, Cam.position.z);

		// The next check (every 2 s) pans back; on arrival the first unused ninja dies at once.
		int steps = 0;
		while (GameObject.Find("Ninja1") != null && steps++ < 500) Engine.Step();
		Assert.Equal(Clamped(Find<Catapult>().transform.position.x), Cam.position.x, 3);
		Assert.Equal(points + 1000, score.score);
		Engine.Run(1.9f);
		Assert.NotNull(GameObject.Find("Ninja2"));
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("Ninja2"));
		Assert.Equal(points + 2000, score.score);
		Assert.Equal(new Vector3(0, 10, 0), Menu("CompleteMenu"));

		Engine.Run(4.5f);
		Assert.Equal(points + 3000, score.score);
		Assert.Equal(LevelStatus.Successed, Find<LevelManager>().levelStatus);
		Assert.Equal(Vector3.zero, Menu("CompleteMenu"));
		Assert.Equal(new Vector3(0, 10, 0), Menu("FailedMenu"));
	}

	[Fact]
	public void Job24_LevelFailed()
	{
		LoadLevel();
		Engine.Run(4);
		foreach (Ninja ninja in Object.FindObjectsOfType<Ninja>()) ninja.Die();
		// The next check (every 2 s) fails the level; the menu slides in over 0.5 s.
		int steps = 0;
		while (Find<LevelManager>().levelStatus == LevelStatus.Normal && steps++ < 500) Engine.Step();
		Assert.Equal(LevelStatus.Failed, Find<LevelManager>().levelStatus);
		Engine.Run(0.6f);
		Assert.Equal(Vector3.zero, Menu("FailedMenu"));
		// Sent once: a second Toggle would slide the menu away again.
		Engine.Run(5);
		Assert.Equal(Vector3.zero, Menu("FailedMenu"));
		Assert.Equal(new Vector3(0, 10, 0), Menu("CompleteMenu"));
	}

	[Fact]
	public void Job28_CameraShake()
	{
		LoadLevel();
		Engine.Step();
		Cam.rotation = Quaternion.Euler(0, 0, 10);
		Vector3 before = Cam.position;

		Messenger.Broadcast("CameraShake");
		Engine.Run(0.2f);
		Assert.NotEqual(before, Cam.position);
		Assert.NotEqual(10, Cam.eulerAngles.z, 2);

		Engine.Run(0.3f);
		Assert.Equal(before, Cam.position);
		// DefaultRotation, called back by name when the rotation's shake ends.
		Assert.Equal(Quaternion.identity.eulerAngles, Cam.eulerAngles);
	}

	[Theory]
	[InlineData("ThumbUp")]
	[InlineData("ThumbsDown")]
	public void Job13_RatePanel(string answer)
	{
		VoteManager panel = null;
		Engine.RegisterScene("Main menu", () =>
		{
			panel = ExampleLevel.Add<VoteManager>(ExampleLevel.Make("RatePanel", null, 0, -10), v => { v.canShow = true; v.cycle = 2; });
		});
		// Each session (a launch) loads the menu with a new panel; the third, after 2 counted, opens it.
		for (int session = 1; session <= 3; session++)
		{
			if (panel != null) Object.Destroy(panel.gameObject);
			Engine.Step();
			Engine.LoadScene("Main menu");
			Engine.Run(1);
			Assert.Equal(session, PlayerPrefs.GetInt("5StarsCycleCount"));
			Assert.Equal(session == 3 ? 0 : -10, panel.transform.position.y, 3);
		}

		panel.SendMessage(answer);
		Engine.Run(1);
		Assert.Equal(-10, panel.transform.position.y, 3);
		Assert.True(PlayerPrefs.HasKey("5StarsCanShow"));
		if (answer == "ThumbUp") Assert.Contains("OpenURL: market://details?id=" + Application.bundleIdentifier, Engine.Log);
		else Assert.Equal(0, PlayerPrefs.GetInt("5StarsCycleCount"));

		Object.Destroy(panel.gameObject);
		Engine.Step();
		Engine.LoadScene("Main menu");
		Engine.Run(1);
		Assert.False(panel.gameObject.activeSelf);
	}
}
