/*
 * Checks level and menu behaviour that needs no shot: settings read at start, first-start menu
 * routing, the in-level buttons, level endings, the enemy pool, ropes, dragging and helper
 * functions. Each test starts from the fresh engine GameTest sets up. It registers scenes as build
 * callbacks, loads one, steps the engine so its components run, and then asserts on objects,
 * messages or PlayerPrefs.
 */
using UnityEngine;
using Xunit;
using static ExampleLevel;

public class LevelJobsTests : GameTest
{
	/// <summary>
	/// Each row is a scene to load and the level and clan that Global is expected to hold after it
	/// loads.
	/// </summary>
	[Theory]
	[InlineData("Level12Clan3", 12, 3)]
	[InlineData("Main menu", 1, 2)]
	public void Job01_SettingsAtStart(string scene, int level, int clan)
	{
		// Every preference is stored as a string that turns its setting off, so any flag still
		// true shows a setting that was not read.
		PlayerPrefs.SetString("Music", "False");
		PlayerPrefs.SetString("Sounds", "False");
		PlayerPrefs.SetString("ShowMessage", "False");
		PlayerPrefs.SetString("FirstStart", "false");
		// The time scale is set away from 1 so the last assert shows that loading the scene puts
		// it back to 1.
		Time.timeScale = 0.5f;
		Engine.RegisterScene(scene, () => Add<Global>(Make("Global", null, 0, 0)));
		Engine.LoadScene(scene);
		Engine.Step();

		Global global = Global.Instance;
		Assert.False(global.music || global.sounds || global.ShowHelpMessages || global.firstStart);
		Assert.Equal(level, global.level);
		Assert.Equal(clan, global.selectedClan);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Job02_FirstStartRouting()
	{
		// The callback reassigns these captured variables each time the scene is built, so after
		// the second load the asserts check the new objects.
		GameObject comic = null, mainMenu = null, clanPanel = null, languagePanel = null;
		Engine.RegisterScene("Main menu", () =>
		{
			Add<Global>(Make("Global", null, 0, 0));
			mainMenu = Make("MainMenu", null, 0, 0);
			clanPanel = Make("SelectClan", null, 0, 0);
			languagePanel = Make("SelectLanguage", null, 0, 0);
			// Every panel starts hidden, so any active panel was turned on by one of the triggers.
			foreach (GameObject panel in new[] { mainMenu, clanPanel, languagePanel }) panel.SetActive(false);
			comic = Make("Comix", null, 0, 0);
			Add<ComixTrigger>(comic, c => c.mainMenu = mainMenu.transform);
			Add<FirstStartTrigger>(Make("FirstStart", null, 0, 0), f => { f.selectClan = clanPanel.transform; f.selectLanguage = languagePanel.transform; });
		});

		Engine.LoadScene("Main menu");
		Engine.Step();
		Assert.True(comic.activeSelf && clanPanel.activeSelf);
		Assert.False(mainMenu.activeSelf || languagePanel.activeSelf);

		// The same scene is loaded again, and this time the opposite panels are expected.
		Engine.LoadScene("Main menu");
		Engine.Step();
		Assert.False(comic.activeSelf || clanPanel.activeSelf);
		Assert.True(mainMenu.activeSelf && languagePanel.activeSelf);
	}

	[Fact]
	public void Job25_InLevelButtons()
	{
		// Scenes are registered under these names so that Next and Menu have a scene to load.
		Engine.RegisterScene("Main menu", () => { });
		Engine.RegisterScene("Level2Clan1", () => Add<Global>(Make("Global", null, 0, 0)));
		LoadLevel();
		InLeveButtonsControl buttons = Add<InLeveButtonsControl>(new GameObject("Buttons"));
		Engine.Step();
		LevelManager levelManager = Find<LevelManager>();
		int paused = 0;
		Messenger.AddListener("Paused", () => paused++);

		buttons.PauseButton();
		Assert.Equal(LevelStatus.Paused, levelManager.levelStatus);
		Assert.Equal(1, paused);
		buttons.BackButton();
		Assert.Equal(LevelStatus.Normal, levelManager.levelStatus);

		buttons.RestartButton();
		Engine.Step();
		Assert.Equal(ExampleLevel.Name, Application.loadedLevelName);
		// The old manager compares equal to null because Unity's == treats a destroyed object as
		// null, while the reloaded level holds a new manager.
		Assert.True(levelManager == null && Find<LevelManager>() != null);

		buttons = Add<InLeveButtonsControl>(new GameObject("Buttons"));
		Engine.Step();
		buttons.NextButton();
		Engine.Step();
		Assert.Equal("Level2Clan1", Application.loadedLevelName);

		buttons = Add<InLeveButtonsControl>(new GameObject("Buttons"));
		Engine.Step();
		buttons.MenuButton();
		Engine.Step();
		Assert.Equal("Main menu", Application.loadedLevelName);
	}

	// After Pause and Back the level still ends: cleared it completes and keeps its score, used up it fails.
	[Theory]
	[InlineData(true, "LevelComplete")]
	[InlineData(false, "LevelFailed")]
	public void LevelEndsAfterPauseAndBack(bool clear, string end)
	{
		LoadLevel();
		InLeveButtonsControl buttons = Add<InLeveButtonsControl>(new GameObject("Buttons"));
		Engine.Run(4);
		string heard = null;
		Messenger.AddListener("LevelComplete", () => heard = "LevelComplete");
		Messenger.AddListener("LevelFailed", () => heard = "LevelFailed");
		buttons.PauseButton();
		buttons.BackButton();
		// Killing every enemy clears the level; killing every ninja leaves no shots.
		if (clear) foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>()) enemy.Die();
		else foreach (Ninja ninja in Object.FindObjectsOfType<Ninja>()) ninja.Die();
		// Fifteen seconds gives the level time to decide how it ends.
		Engine.Run(15);
		Assert.Equal(end, heard);
		// The score is saved under the level's name, and a failed level is expected to save 0.
		Assert.Equal(clear ? Find<Score>().score : 0, PlayerPrefs.GetInt(Name));
	}

	// The pool's prefab with random cleared, or left at its default.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Job32_RandomEnemy(bool random)
	{
		GameObject placeholder = null;
		Engine.RegisterScene("Level1Clan1", () =>
		{
			Build();
			Enemy prefab = BuildEnemy("Pooled", 0, 0);
			prefab.random = random;
			Engine.MakePrefab(prefab.gameObject);
			placeholder = Make("RandomEnemy", null, 12, -3.6f);
			Add<EnemyPool>(placeholder, p => p.pool = new[] { prefab });
			// The placeholder carries an Enemy component, yet it is expected to be deactivated and
			// left out of the count.
			Add<Enemy>(placeholder);
		});
		LoadLevel();
		Engine.Step();

		Assert.False(placeholder.activeSelf);
		LevelManager levelManager = Find<LevelManager>();
		// Three means Build's Enemy1 and Enemy2 plus the clone taken from the pool.
		Assert.Equal(3, levelManager.enemysList.Count);
		Enemy pooled = levelManager.enemysList.Find(e => e.name == "Pooled(Clone)");
		Assert.Equal(placeholder.transform.position.x, pooled.transform.position.x);
		// No errors may be logged, whether random is set or left at its default.
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Job34_Rope()
	{
		LoadLevel();
		GameObject rope = new GameObject("Rope");
		Add<Rope>(rope, r =>
		{
			// The rope's two hinges tie it to Enemy1 and Wood1, its two ends.
			r.hJ1 = Add<HingeJoint2D>(rope, h => h.connectedBody = GameObject.Find("Enemy1").GetComponent<Rigidbody2D>());
			r.hJ2 = Add<HingeJoint2D>(rope, h => h.connectedBody = GameObject.Find("Wood1").GetComponent<Rigidbody2D>());
		});
		Engine.Step();

		// Another enemy's death leaves it; the death of an end hides it at once.
		GameObject.Find("Enemy2").GetComponent<Enemy>().Die();
		Assert.True(rope.activeSelf);
		GameObject.Find("Enemy1").GetComponent<Enemy>().Die();
		Assert.False(rope.activeSelf);
	}

	[Fact]
	public void Job69_Drag()
	{
		LoadLevel();
		GameObject box = GameObject.Find("Wood1");
		Add<Drag>(box);

		// The message is sent by name, as a caller that does not know the Drag type would send it.
		box.SendMessage("StartDrag");
		Assert.NotNull(box.GetComponent<SpringJoint>());
	}

	[Fact]
	public void Job70_ProGridsExtensions()
	{
		LoadLevel();
		Engine.Step();
		Transform[] triggers = { GameObject.Find("LeftTrigger").transform, GameObject.Find("RightTrigger").transform };
		Camera camera = Find<Camera>();

		Assert.True(ProGrids2.PGExtensions.Contains(triggers, triggers[1]));
		Assert.False(ProGrids2.PGExtensions.Contains(triggers, camera.transform));
		// Sum adds the three components: 1 + 2 + 3 = 6.
		Assert.Equal(6f, ProGrids2.PGExtensions.Sum(new Vector3(1, 2, 3)));
		Assert.True(ProGrids2.PGExtensions.InFrustum(camera, camera.transform.position));
		// A point 100 units to the right of the camera is expected to be out of view.
		Assert.False(ProGrids2.PGExtensions.InFrustum(camera, camera.transform.position + new Vector3(100, 0, 0)));
	}

	[Fact]
	public void Job71_Util()
	{
		LoadLevel();
		Engine.Step();
		Camera camera = Find<Camera>();

		// 50 of 200 is 25 percent, and 25 percent of 200 is 50 in the line below.
		Assert.Equal(25f, Util.ValueToPercent(50, 200));
		Assert.Equal(50f, Util.PercentToValue(25, 200));
		// The screen's centre maps back to the camera's x and y.
		Vector3 middle = Util.ScreenToWorld(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		Assert.Equal((Vector2)camera.transform.position, (Vector2)middle);
		Assert.Equal(Find<tk2dCamera>().CameraSettings.orthographicPixelsPerMeter, Util.PixelsPerMeter());
		// The direction from the origin straight up is expected to give 90 degrees about z.
		Assert.Equal(90f, Util.CalculateAngle(Vector3.zero, Vector3.up).eulerAngles.z, 3);
	}
}
