/*
 * Builds small scenes out of the game's components through ExampleLevel and the Engine, drives
 * them with clicks, direct calls, Messenger broadcasts and steps, then checks saved PlayerPrefs,
 * active flags, shown sprites and the Engine's log. Go and Add create objects and components.
 * Scene and Level register a builder, load the scene and run a step, so each component's Start has
 * run before anything is asserted. Several tests build the same scene twice: the first build
 * changes a setting, and the rebuild shows it restored from PlayerPrefs. The order of calls inside
 * a test is therefore part of what is checked.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus, faces and outfits, sounds, effects, lines and ads (jobs 3 to 17, 22, 29 to 31, 35
/// and 72), each in a small scene built as the game's scenes join its parts.
/// </summary>
public class ScreensTests : GameTest
{
	/// <summary>
	/// Creates a named object at (x, y), under the parent's transform when a parent is given and at
	/// the scene root when it is null.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		return ExampleLevel.Make(name, parent == null ? null : parent.transform, x, y);
	}

	/// <summary>
	/// Runs setup on the new component before the scene's step, so fields such as stars, music or
	/// projectile are filled in by the time Start reads them.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> setup = null) where T : Component { return ExampleLevel.Add(go, setup); }

	// Registers and loads a scene with Global in it, then runs one step (the Starts).
	static void Scene(string name, Action build)
	{
		// Global goes in before the test's own build, so objects made by the build find it already
		// there. Registering again under the same name replaces the builder, which is how one
		// scene is rebuilt with a different setup.
		Engine.RegisterScene(name, () => { Add<Global>(Go("Global")); build(); });
		Engine.LoadScene(name);
		Engine.Step();
	}

	/// <summary>
	/// Every menu test uses the scene name "Main menu". Job14_Ads builds the same parts here and
	/// under a level's name and expects different ad behaviour, so the name matters.
	/// </summary>
	static void Menu(Action build) { Scene("Main menu", build); }

	// A click on a toggle, as NGUI handles it: the toggle flips, then its handler is called.
	static void Click(UIToggle toggle, Action<UIToggle> handler)
	{
		// The value flips before the handler runs, so the handler reads and saves the new state
		// rather than the old one.
		toggle.value = !toggle.value;
		handler(toggle);
	}

	// The example's level with more in it.
	static void Level(Action build)
	{
		// ExampleLevel.Build runs first so the extra build can look up its objects, as Job35 does
		// with Enemy1, Wood1 and Stone1.
		Engine.RegisterScene(ExampleLevel.Name, () => { ExampleLevel.Build(); build(); });
		LoadLevel();
		Engine.Step();
	}

	static GameObject Off(GameObject go)
	{
		// Returns the same object it deactivated, so a hidden object can be made and passed on in
		// one expression.
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// True only when the sprite currently shows exactly the frame with that name.
	/// </summary>
	static bool Shows(tk2dBaseSprite s, string name) { return s.spriteId == s.GetSpriteIdByName(name); }

	/// <summary>
	/// Positions come out of float arithmetic, so they are compared within 0.001 rather than
	/// exactly; the message prints both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual); }

	static UISprite[] Stars(GameObject go)
	{
		// LevelButton and LevelCompleteScore both get these three stars; the tests count how many
		// are lit.
		return new[] { Add<UISprite>(Go("Star1", go)), Add<UISprite>(Go("Star2", go)), Add<UISprite>(Go("Star3", go)) };
	}

	/// <summary>
	/// A star counts as lit when its colour's red part is above zero. For example, red values 1, 1
	/// and 0 give 2.
	/// </summary>
	static int Lit(UISprite[] stars) { return Array.FindAll(stars, s => s.color.r > 0).Length; }

	static LevelButton Button(int n)
	{
		// Carries a Label child, a UIButton whose isEnabled LevelUnlockRule reads, and a
		// LevelButton numbered n with its own stars.
		GameObject go = Go("Level" + n);
		Add<UILabel>(Go("Label", go));
		Add<UIButton>(go);
		return Add<LevelButton>(go, b => { b.levelNumber = n; b.stars = Stars(go); });
	}

	// Left arm, right arm and kimono of one outfit, on a new object.
	static tk2dBaseSprite[] Clothes(string name)
	{
		GameObject go = Go(name);
		// The order is fixed because Outfit checks index 0 against HandL, index 1 against HandR
		// and index 2 against Kimono.
		return new tk2dBaseSprite[] { Add<tk2dSprite>(Go("LeftArm", go)), Add<tk2dSprite>(Go("RightArm", go)), Add<tk2dSprite>(Go("Kimono", go)) };
	}

	// The colour the three clothes show together, or null when they don't match.
	static string Outfit(string kind, tk2dBaseSprite[] c)
	{
		// Tries each colour suffix in turn and returns the first where all three parts match. For
		// example, kind "F" with colour "R" needs HandLFR, HandRFR and KimonoFR.
		foreach (string colour in new[] { "Bk", "Bl", "G", "R", "W", "Y" })
			if (Shows(c[0], "HandL" + kind + colour) && Shows(c[1], "HandR" + kind + colour) && Shows(c[2], "Kimono" + kind + colour)) return colour;
		return null;
	}

	static GameObject MainCamera()
	{
		GameObject camera = Go("Camera");
		// The tag lets code that looks for the main camera by tag find this object.
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		Add<tk2dCamera>(camera);
		return camera;
	}

	[Fact]
	public void Job03_SoundOption()
	{
		UIToggle toggle = null;
		SoundOptions options = null;
		UIPlaySound click = null;
		// The lambda reassigns the captured fields each time it runs, so after the second
		// Menu(build) they refer to the new scene's objects.
		Action build = () =>
		{
			toggle = Add<UIToggle>(Go("Sound"), t => t.startsActive = true);
			Add<MenuSoundOptionsButton>(toggle.gameObject);
			options = Add<SoundOptions>(toggle.gameObject);
			click = Add<SoundTrigger>(Go("Button")).GetComponent<UIPlaySound>();
		};
		Menu(build);
		// Because startsActive is set, sound begins on and the button's click sound is enabled.
		Assert.True(click.enabled);
		Click(toggle, options.setSound);
		// The saved value is the toggle's state as the string "False" or "True".
		Assert.Equal("False", PlayerPrefs.GetString("Sounds"));
		Assert.False(click.enabled);

		AudioSource ambience = null;
		// Builds a level after sound has been saved off; the source is created and wired inside
		// the setup so InLevelSoundTrigger has it at Start.
		Level(() => ambience = Add<InLevelSoundTrigger>(Go("Ambience"), t => t.source = Add<AudioSource>(t.gameObject)).source);
		Ninja ninja = GameObject.Find("Ninja1").GetComponent<Ninja>();
		AudioSource hit = ninja.GetComponentInChildren<NinjaSounds>().hitSounds[0];
		ambience.Play();
		ninja.PlaySound(hit);
		// All three must be false: the ambience is disabled, and neither source plays even though
		// Play and PlaySound were just called.
		Assert.False(ambience.enabled || ambience.isPlaying || hit.isPlaying);

		// The next start restores the toggle that saves off; one click turns sounds on.
		Menu(build);
		Assert.False(click.enabled);
		Click(toggle, options.setSound);
		Assert.Equal("True", PlayerPrefs.GetString("Sounds"));
		Assert.True(click.enabled);
	}

	[Fact]
	public void Job04_MusicOption()
	{
		UIToggle toggle = null;
		SoundOptions options = null;
		AudioSource music = null;
		Action build = () =>
		{
			toggle = Add<UIToggle>(Go("Music"), t => t.startsActive = true);
			Add<MenuMusicOptionsButton>(toggle.gameObject);
			options = Add<SoundOptions>(toggle.gameObject);
			music = Add<MenuMusic>(Go("MenuMusic"), m => m.music = Add<AudioSource>(m.gameObject)).music;
		};
		Menu(build);
		Assert.True(music.isPlaying);
		Click(toggle, options.setMusic);
		Assert.Equal("False", PlayerPrefs.GetString("Music"));
		Assert.False(music.isPlaying);

		LevelMusic level = null;
		Level(() => level = Add<LevelMusic>(Go("LevelMusic"), m => m.music = Add<AudioSource>(m.gameObject)));
		// Saved music off keeps the level's music silent, and no AudioSource ends up on the level
		// camera.
		Assert.False(level.music.isPlaying);
		Assert.Null(GameObject.Find("Camera").GetComponent<AudioSource>());

		// The next start restores the toggle that saves off; one click turns the music on.
		Menu(build);
		// The rebuilt menu reads "False" back, so the menu music stays silent until the click.
		Assert.False(music.isPlaying);
		Click(toggle, options.setMusic);
		Assert.Equal("True", PlayerPrefs.GetString("Music"));
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void Job05_HelpTipsOption()
	{
		UIToggle toggle = null;
		HelpMessagesGUI gui = null;
		Action menu = () =>
		{
			toggle = Add<UIToggle>(Go("Tips"), t => t.startsActive = true);
			gui = Add<HelpMessagesGUI>(toggle.gameObject);
		};
		GameObject camera = null, messageCamera = null;
		Ninja ninja = null;
		Action level = () =>
		{
			camera = MainCamera();
			messageCamera = Go("MessageCamera");
			Add<tk2dCamera>(messageCamera);
			Add<MessageCamera>(messageCamera);
			ninja = ExampleLevel.BuildNinja("Ninja1", 0, typeof(Ninja));
		};
		Menu(menu);
		// The value is set and SaveState is called directly, without Click, so only the saving is
		// exercised.
		toggle.value = false;
		gui.SaveState();
		Assert.Equal("False", PlayerPrefs.GetString("ShowMessage"));
		Scene("Level2Clan1", level);
		// With tips off, both the ninja's help manager and the message camera start inactive.
		Assert.False(ninja.helpMessagesManager.gameObject.activeSelf || messageCamera.activeSelf);

		Menu(menu);
		// Rebuilding the menu restores the saved "False" onto the toggle.
		Assert.False(toggle.value);
		toggle.value = true;
		gui.SaveState();
		Scene("Level2Clan1", level);
		ninja.ShowHelpMessage();
		Assert.True(ninja.helpMessagesManager.message.activeSelf);
		ninja.HideHelpMessage();
		Assert.False(ninja.helpMessagesManager.message.activeSelf);
		// After the camera moves from 0 to 5, one step must shift the message camera by the same
		// 5, so it keeps its offset from the main camera.
		float x = messageCamera.transform.position.x;
		camera.transform.position = new Vector3(5, 0, 0);
		Engine.Step();
		Assert.Equal(x + 5, messageCamera.transform.position.x, 3);
	}

	[Fact]
	public void Job06_Language()
	{
		UIToggle english = null, russian = null;
		SelectLanguageButton select = null;
		Action build = () =>
		{
			english = Add<UIToggle>(Go("English"));
			Add<SelectLanguageButton>(english.gameObject, b => b.language = "English");
			russian = Add<UIToggle>(Go("Russian"));
			select = Add<SelectLanguageButton>(russian.gameObject, b => b.language = "Russian");
		};
		Menu(build);
		// With nothing saved, English is on and Russian off.
		Assert.True(english.value && !russian.value);
		select.SelectLanguage();
		Assert.Equal("Russian", Localization.language);
		// Rebuilding after the choice turns the Russian toggle on, so the language persists across
		// scenes.
		Menu(build);
		Assert.True(russian.value && !english.value);
	}

	[Fact]
	public void Job07_ClanChoice()
	{
		MainMenu menu = null;
		UIToggle clanToggle = null, tab = null;
		SelectClanButton clan = null;
		LevelsList list = null;
		GameObject panel = null;
		GameObject[] lists = new GameObject[5];
		Menu(() =>
		{
			menu = Add<MainMenu>(Go("MainMenu"));
			clanToggle = Add<UIToggle>(Go("Clan3"));
			clan = Add<SelectClanButton>(clanToggle.gameObject, c => c.clanNumber = 3);
			panel = Go("LevelsPanel");
			// The five level lists start hidden under a panel that is itself hidden, so showing
			// the panel must switch on the right list.
			for (int i = 0; i < 5; i++) lists[i] = Off(Go("Levels" + (i + 1), panel));
			Add<LevelsListTrigger>(Off(panel), t => t.levelsList = lists);
			tab = Add<UIToggle>(Go("Tab"), t => t.startsActive = true);
			list = Add<LevelsList>(tab.gameObject, l => l.levelList = Off(Go("TabLevels")));
		});
		Assert.True(list.levelList.activeSelf);
		// The toggle is switched on before SetClan, as a click would do.
		clanToggle.value = true;
		clan.SetClan();
		Assert.Equal(3, Global.Instance.selectedClan);
		menu.ShowPanel(panel);
		// Clan 3 maps to lists[2], an index of clan minus one. activeInHierarchy is checked
		// because the panel must be shown as well.
		Assert.True(lists[2].activeInHierarchy);
		menu.HidePanel(panel);
		Assert.False(lists[2].activeSelf);
		// Turning the tab off and calling ChangeList hides TabLevels, which was shown at start.
		tab.value = false;
		list.ChangeList();
		Assert.False(list.levelList.activeSelf);
	}

	[Fact]
	public void Job08_LevelSelect()
	{
		LevelButton button = null;
		// The target scene only needs a Global in order to load.
		Engine.RegisterScene("Level4Clan3", () => Add<Global>(Go("Global")));
		Menu(() => button = Button(4));
		Global.Instance.selectedClan = 3;
		button.SetLevel();
		// The load takes effect on the next step. The scene name comes from the level and clan:
		// level 4 and clan 3 give "Level4Clan3".
		Engine.Step();
		Assert.Equal("Level4Clan3", Application.loadedLevelName);
		Assert.Equal(4, Global.Instance.level);
	}

	[Fact]
	public void Job09_HardLevel()
	{
		ButtonsActionManager buttons = null;
		Menu(() => buttons = Add<ButtonsActionManager>(Go("Buttons")));
		// The method name is used as it stands; its argument is stored under "HardLevel".
		buttons.HardLevelButoon(2);
		Assert.Equal(2, PlayerPrefs.GetInt("HardLevel"));
	}

	[Fact]
	public void Job10_Exit()
	{
		// The PLAYER_PREFS_FILE variable points prefs at a temporary file, so the test can read
		// what exiting writes: one tab-separated key and value per line.
		string file = Path.GetTempFileName();
		Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", file);
		try
		{
			ExitButton exit = null;
			Menu(() => exit = Add<ExitButton>(Go("Exit")));
			exit.ExitGame();
			Assert.True(Engine.QuitRequested);
			Assert.Contains("FirstStart\tfalse", File.ReadAllLines(file));
		}
		finally
		{
			Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", null);
			File.Delete(file);
		}
	}

	[Theory]
	[InlineData(ShareButton.ShareType.Facebook, "http://www.facebook.com/sharer.php?s=100&p[url]={0}")]
	[InlineData(ShareButton.ShareType.Twitter, "http://twitter.com/share?&url={0}&counturl={0}")]
	[InlineData(ShareButton.ShareType.Vkontakte, "http://vkontakte.ru/share.php?url={0}&noparse=false")]
	[InlineData(ShareButton.ShareType.Odnoklassniki, "http://www.odnoklassniki.ru/dk?st.cmd=addShare&st.s=1&st._surl={0}")]
	[InlineData(ShareButton.ShareType.Mail, "http://connect.mail.ru/share?url={0}")]
	public void Job11_ShareOpensEachNetworksAddress(ShareButton.ShareType network, string address)
	{
		ShareButton share = null;
		// The network is set in setup, before the scene's step, so the button starts with it.
		Menu(() => share = Add<ShareButton>(Go("Share"), s => s.shareType = network));
		share.OnClick();
		// Each {0} in the address receives the store page built from the app's bundle identifier;
		// the Twitter address uses it twice.
		string store = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
		Assert.Contains("OpenURL: " + string.Format(address, store), Engine.Log);
	}

	[Fact]
	public void Job12_RateAndStoreLinks()
	{
		RateButton rate = null;
		GameUrlButton store = null;
		Action build = () =>
		{
			rate = Add<RateButton>(Go("Rate"));
			// A custom bundle id replaces the app's own in the market link checked below.
			store = Add<GameUrlButton>(Go("Store"), b => b.androidBundleId = "org.example.other");
		};
		Menu(build);
		store.Click();
		Assert.Contains("OpenURL: market://details?id=org.example.other", Engine.Log);
		Assert.True(rate.gameObject.activeSelf);
		// Rate saves "true", and the rebuilt menu then hides the rate button.
		rate.Rate();
		Assert.Equal("true", PlayerPrefs.GetString("RateGame"));
		Menu(build);
		Assert.False(rate.gameObject.activeSelf);
	}

	[Fact]
	public void Job14_Ads()
	{
		GameObject ads = null, sprite = null, anchor = null;
		Action build = () =>
		{
			ads = Go("Ads");
			Add<AdmobController>(ads);
			// A percent of 1 sets the banner component's chance up for the show expected in the
			// level scene.
			Add<AdMobBannerInterstitial>(ads, a => a.percent = 1);
			sprite = Off(Go("Preloader"));
			Add<InterstitialAdPreloaderManager>(Go("AdPreloader"), p => p.sprite = sprite);
			anchor = Go("ScoreAnchor", null, 0, 100);
			Add<ScoreAnchorController>(anchor);
		};
		Menu(build);
		// In the menu the interstitial is only loaded. Loading a level scene with the same parts
		// shows it.
		Assert.Contains("GoogleMobileAd: interstitial loaded", Engine.Log);
		Assert.DoesNotContain("GoogleMobileAd: interstitial shown", Engine.Log);
		Scene("Level2Clan1", build);
		Assert.Contains("GoogleMobileAd: interstitial shown", Engine.Log);
		Assert.True(ads.activeSelf);
		// The preloader sprite follows the two broadcasts, on and then off.
		Messenger.Broadcast("ShowAdPreloader");
		Assert.True(sprite.activeSelf);
		Messenger.Broadcast("HideAdPreloader");
		Assert.False(sprite.activeSelf);
		// An open banner lowers the score anchor from 100 to 40; closing the banner puts it back
		// at 100.
		Messenger.Broadcast("BannerOpened");
		Assert.Equal(40, anchor.transform.localPosition.y, 3);
		Messenger.Broadcast("BannerClosed");
		Assert.Equal(100, anchor.transform.localPosition.y, 3);
	}

	[Fact]
	public void Job15_LoadingScreen()
	{
		Preloader preloader = null;
		MessengerHelper helper = null;
		Menu(() =>
		{
			preloader = Add<Preloader>(Go("Preloader"), p => p.preloaderScreen = Off(Go("Screen", p.gameObject)));
			helper = Add<MessengerHelper>(Go("MessengerHelper"));
		});
		int dropped = 0, kept = 0;
		Messenger.AddListener("Dropped", () => dropped++);
		// "Kept" is marked permanent before its listener is added. After the two loads, only the
		// listener on the unmarked message is expected to be gone.
		Messenger.MarkAsPermanent("Kept");
		Messenger.AddListener("Kept", () => kept++);
		// Each load in the run shows the screen, loads the scene and hides the screen.
		foreach (string level in new[] { "Level2Clan1", "Level3Clan1" })
		{
			Engine.RegisterScene(level, () => Add<Global>(Go("Global")));
			// The screen shows at once on the broadcast. The scene changes on the next step and
			// the screen hides on the one after.
			Messenger.Broadcast("LoadLevel", level);
			Assert.True(preloader.preloaderScreen.activeSelf);
			Engine.Step();
			Assert.Equal(level, Application.loadedLevelName);
			Engine.Step();
			Assert.False(preloader.preloaderScreen.activeSelf);
		}
		Messenger.Broadcast("Dropped");
		Messenger.Broadcast("Kept");
		// The preloader and helper from the menu must still exist after both loads; a destroyed
		// Unity object converts to false.
		Assert.True(dropped == 0 && kept == 1 && preloader && helper);
	}

	[Fact]
	public void Job16_NinjaPicker()
	{
		UIWrapContent container = null;
		Menu(() =>
		{
			MainCamera();
			container = Add<UIWrapContent>(Go("Container"));
			Ninja[] clan1 = { ExampleLevel.BuildNinja("Ninja1", 0, typeof(Ninja)), ExampleLevel.BuildNinja("Ninja2", 0, typeof(Ninja)) };
			// The built ninjas become prefabs, and the picker is expected to put one "(Clone)" of
			// each under the container.
			foreach (Ninja n in clan1) Engine.MakePrefab(n.gameObject);
			Add<ManualNinjaSelect>(Go("Select"), s => { s.container = container; s.clan1 = clan1; });
		});
		Assert.Equal(2, container.transform.childCount);
		GameObject copy = container.transform.GetChild(1).gameObject;
		Assert.True(copy.name == "Ninja2(Clone)" && copy.activeInHierarchy && copy.GetComponent<Ninja>() != null);
	}

	[Fact]
	public void Job17_MenuFacesAndOutfits()
	{
		GuiNinjaEmotions face = null;
		GameObject[] allEyes = null;
		tk2dSprite eyes = null, mouth = null;
		tk2dBaseSprite[] clothes = null;
		Menu(() =>
		{
			GameObject f = Go("Face");
			// Only Eyes1 starts active. Eyes2, Eyes3 and Closed begin hidden.
			allEyes = new[] { Go("Eyes1", f), Off(Go("Eyes2", f)), Off(Go("Eyes3", f)), Off(Go("Closed", f)) };
			face = Add<GuiNinjaEmotions>(f, e =>
			{
				e.eyes = new[] { allEyes[0], allEyes[1], allEyes[2] };
				e.closedEyes = allEyes[3];
				e.currentEyes = allEyes[0];
				e.mouth = new[] { Go("Mouth1", f), Off(Go("Mouth2", f)) };
				e.currentMouth = e.mouth[0];
			});
			eyes = Add<tk2dSprite>(Go("GuiEyes"));
			Add<GuiEyes>(eyes.gameObject);
			mouth = Add<tk2dSprite>(Go("GuiMouth"));
			Add<GuiMouth>(mouth.gameObject);
			clothes = Clothes("Outfit");
			Add<RandomNinjaSprite>(clothes[0].transform.parent.gameObject, r => { r.leftArm = clothes[0]; r.rightArm = clothes[1]; r.kimono = clothes[2]; });
		});
		bool closed = false, reopened = false;
		// At every one of 250 steps exactly one set of eyes and one mouth are active, and the eyes
		// must close and then open again at least once.
		for (int i = 0; i < 250; i++)
		{
			Engine.Step();
			Assert.Single(allEyes, g => g.activeSelf);
			Assert.Single(face.mouth, g => g.activeSelf);
			if (face.closedEyes.activeSelf) closed = true;
			else if (closed) reopened = true;
		}
		Assert.True(closed && reopened);
		// Closed eyes show "Eye4", and a happy mouth shows "MouthSmile2".
		eyes.GetComponent<GuiEyes>().SetEyes(EyesType.Closed);
		mouth.GetComponent<GuiMouth>().SetMouth(MouthType.Happy);
		Assert.True(Shows(eyes, "Eye4") && Shows(mouth, "MouthSmile2"));
		// Whatever colour is picked, all three clothes must match it.
		Assert.NotNull(Outfit("O", clothes));
	}

	[Fact]
	public void Job22_ScoreDisplay()
	{
		Score score = null;
		GameObject panel = null;
		UILabel best = null;
		Action build = () =>
		{
			score = Add<Score>(Add<UILabel>(Go("Score")).gameObject);
			panel = Go("MyScore");
			Add<MyScoreManager>(panel);
			best = Add<UILabel>(Go("MyScoreText", panel));
			Add<MyScoreTextManager>(best.gameObject);
		};
		Scene("Level3Clan1", build);
		// With no best score saved, the label shows the score alone and the MyScore panel stays
		// hidden.
		Messenger.Broadcast("ScoreChanged", 250);
		Assert.Equal("250", score.scoreText.text);
		Assert.False(panel.activeSelf);
		// A best score saved under the scene's name is shown after the current score, and in the
		// panel.
		PlayerPrefs.SetInt("Level3Clan1", 800);
		Scene("Level3Clan1", build);
		Messenger.Broadcast("ScoreChanged", 250);
		Assert.Equal("250 (800)", score.scoreText.text);
		Assert.True(panel.activeSelf);
		Assert.Equal("800", best.text);

		// The complete menu's stars light up as the total passes 30%, 60% and 100% of the target.
		PlayerPrefs.SetInt("GoodScoreLevel3Clan1", 1000);
		LevelCompleteScore complete = null;
		Scene("Level3Clan1", () => complete = Add<LevelCompleteScore>(Add<UILabel>(Go("CompleteScore")).gameObject, c => c.stars = Stars(c.gameObject)));
		// The broadcasts add up: 100 is 10% of 1000 and lights no star, then totals of 400, 700
		// and 1000 light 1, 2 and 3.
		int[] lit = new int[4];
		for (int i = 0; i < 4; i++)
		{
			Messenger.Broadcast("ScoreChanged", i == 0 ? 100 : 300);
			lit[i] = Lit(complete.stars);
		}
		Assert.Equal(new[] { 0, 1, 2, 3 }, lit);
	}

	[Fact]
	public void Job29_Parallax()
	{
		GameObject camera = null;
		tk2dTiledSprite layer = null;
		tk2dSprite background = null;
		Scene("Level2Clan1", () =>
		{
			camera = MainCamera();
			Go("LeftTrigger", null, -12, -4);
			Go("RightTrigger", null, 30, -4);
			layer = Add<tk2dTiledSprite>(Go("Layer"), s => { s.dimensions = new Vector2(0, 512); s.scale = new Vector3(4, 4, 1); });
			background = Add<tk2dSprite>(Go("Background"));
			Add<Parallaxing>(Go("Parallax"), p => { p.background = background; p.backgrounds = new[] { layer.transform }; p.parallaxScales = new[] { 0.5f }; });
		});
		// Triggers 42 apart, plus 5; the layer spans them in pixels and ends 12 past the right one.
		float extra = Mathf.Abs(47 - camera.GetComponent<tk2dCamera>().ScreenExtents.width) * 0.5f + 0.5f;
		Assert.Equal(47 * 25 + extra, layer.dimensions.x, 2);
		Transform t = layer.transform;
		Assert.Equal(42 + extra / 100, t.position.x + layer.GetComponent<Renderer>().bounds.size.x, 2);
		Assert.Equal(1.5f, t.position.y, 3);
		// The background is placed at x -27 and scaled 40 across.
		Assert.Equal(-27, background.transform.position.x, 3);
		Assert.Equal(40, background.scale.x, 3);
		float x = t.position.x;
		// Moving the camera 2 right moves the layer by 2 × 0.5 scale × 0.02, which is 0.02 left in
		// one step.
		camera.transform.position = new Vector3(2, 0, 0);
		Engine.Step();
		Assert.Equal(x - 2 * 0.5f * 0.02f, t.position.x, 4);
	}

	[Fact]
	public void Job30_TrajectoryTrace()
	{
		LineRenderer trace = null;
		Level(() =>
		{
			GameObject go = Go("Trajectory", GameObject.Find("Catapult"));
			trace = Add<LineRenderer>(go);
			Add<Trajectory>(go);
		});
		Ninja ninja = GameObject.Find("Ninja1").GetComponent<Ninja>();
		// The shot needs the catapult's ninja and a start point, since the first trace point is
		// checked against that start.
		Find<Catapult>().ninja = ninja;
		ninja.thisStartPosition = new Vector3(-6, -1.5f, 0);
		Messenger.Broadcast("CatapultShot");
		Engine.Run(1.05f);
		// The collision broadcast ends the trace. Its first point is the start and its sixth and
		// last is the ninja's current position.
		Messenger.Broadcast("NinjaCollision", ninja, 5f);
		Assert.Equal(6, trace.positionCount);
		Near(ninja.thisStartPosition, trace.GetPosition(0));
		Near(ninja.transform.position, trace.GetPosition(5));

		TrajectoryNinja aiming = null;
		Scene("Level2Clan1", () =>
		{
			MainCamera();
			GameObject go = Go("Aiming", null, -6, -1.5f);
			aiming = Add<TrajectoryNinja>(go, n =>
			{
				n.DieEffect = ExampleLevel.Effect("Die", go.transform);
				n.ScoreEffect = ExampleLevel.Effect("Score", go.transform);
				n.trajectory = Add<LineRenderer>(go);
				// The field name is used as it stands; it sets the aiming ninja's launch velocity.
				n.throvSpeedVector = new Vector2(-10, -5);
			});
		});
		// The aiming line has 25 points. Point i lies at getXY(15 × i), so the last one is at 360.
		Assert.Equal(25, aiming.trajectory.positionCount);
		Near(aiming.transform.position, aiming.trajectory.GetPosition(0));
		Near(aiming.getXY(15 * 24), aiming.trajectory.GetPosition(24));
	}

	[Fact]
	public void Job31_EnemyFacesAndOutfits()
	{
		tk2dBaseSprite[] fat = null, strong = null, original = null;
		Level(() =>
		{
			fat = Clothes("Fat");
			Add<FatEnemy>(fat[0].transform.parent.gameObject, e => { e.leftArm = fat[0]; e.rightArm = fat[1]; e.kimono = fat[2]; });
			strong = Clothes("Strong");
			Add<StrongEnemy>(strong[0].transform.parent.gameObject, e => { e.leftArm = strong[0]; e.rightArm = strong[1]; e.kimono = strong[2]; });
			original = Clothes("Original");
			Add<OriginalEnemy>(original[0].transform.parent.gameObject, e => { e.leftArm = original[0]; e.rightArm = original[1]; e.kimono = original[2]; });
		});
		// Each enemy kind wears a complete outfit of its own letter: F, S or O.
		Assert.True(Outfit("F", fat) != null && Outfit("S", strong) != null && Outfit("O", original) != null);
		Enemy enemy = GameObject.Find("Enemy1").GetComponent<Enemy>();
		tk2dSprite eyes = enemy.GetComponentInChildren<Eyes>().GetComponent<tk2dSprite>();
		Assert.True(Shows(enemy.GetComponentInChildren<Mouth>().GetComponent<tk2dSprite>(), "MouthSmile2"));
		// One point of damage switches the enemy's emotion to Hit1, whose open eyes are one of two
		// frames.
		enemy.Damage(1);
		Emotion hit = enemy.GetComponent<EmotionsManager>().emotion;
		Assert.Equal(EmotionType.Hit1, hit.emotion);
		// Either of Hit1's eyes, Die1 or Die4.
		string open = hit.currentEyes == EyesType.Die4 ? "EyeOg4" : "EyeOg1";
		Assert.True(Shows(eyes, open));
		// While hit, the enemy's eyes still blink: closed as "Eye4" and then back to the same open
		// frame.
		bool closed = false, reopened = false;
		for (int i = 0; i < 250; i++)
		{
			Engine.Step();
			if (Shows(eyes, "Eye4")) closed = true;
			else if (closed && Shows(eyes, open)) reopened = true;
		}
		Assert.True(closed && reopened);
	}

	[Fact]
	public void Job35_EffectsLifetime()
	{
		Level(() =>
		{
			ParticleSystem die = GameObject.Find("Enemy1").GetComponent<Enemy>().dieEffect;
			Add<EffectManager>(die.gameObject);
			ParticleSystem wood = GameObject.Find("Wood1").GetComponent<Wood>().particle;
			Add<DestructConstructionAfterEffect>(wood.gameObject);
			ParticleSystem stone = GameObject.Find("Stone1").GetComponent<Stone>().particle;
			Add<DestructEffect>(stone.gameObject, d => { d.ps = stone; d.go = stone.gameObject; });
			// All three effects last 1.2 s, which sets the timing checked below.
			die.duration = wood.duration = stone.duration = 1.2f;
		});
		Enemy enemy = GameObject.Find("Enemy1").GetComponent<Enemy>();
		enemy.Die();
		GameObject.Find("Wood1").GetComponent<Wood>().Destruct();
		GameObject.Find("Stone1").GetComponent<Stone>().Destruct();
		// Each effect copy is named after its object plus "Die" or "Crash", then "(Clone)".
		GameObject[] shown = { GameObject.Find("Enemy1Die(Clone)"), GameObject.Find("Wood1Crash(Clone)"), GameObject.Find("Stone1Crash(Clone)") };
		Near(enemy.transform.position, shown[0].transform.position);
		// Still shown at 0.9 s and gone by 2.1 s, so each effect lives out its own duration and
		// then hides.
		Engine.Run(0.9f);
		Assert.All(shown, g => Assert.True(g.activeSelf));
		Engine.Run(1.2f);
		Assert.All(shown, g => Assert.False(g.activeSelf));
	}

	[Fact]
	public void Job72_RubberBands()
	{
		Rubber band = null;
		_Rubber old = null;
		GameObject middle = null;
		Scene("Level2Clan1", () =>
		{
			MainCamera();
			// The middle starts at (3, 4) and is moved to (-3, -4), so it ends up 5 from the begin
			// point at the origin.
			middle = Go("Middle", null, 3, 4);
			GameObject begin = Go("Begin");
			band = Add<Rubber>(begin, r => { r.beginObject = begin; r.target = middle; r.rubber = Add<LineRenderer>(begin); r.MaxLength = 1000; r.MaxHeight = 0.2f; });
			old = Add<_Rubber>(Go("OldBand"), r => { r.Begin = begin; r.End = Go("End", begin); r.Middle = Add<tk2dSlicedSprite>(Go("Band")).gameObject; r.target = middle; r.MaxLength = 1000; r.MaxHeight = 20; });
		});
		middle.transform.position = new Vector3(-3, -4, 0);
		Engine.Step();
		float pixels = 5 * Util.PixelsPerMeter();
		Near(Vector3.zero, band.rubber.GetPosition(0));
		Near(middle.transform.position, band.rubber.GetPosition(1));
		// With a MaxLength of 1000, the length percent works out to the stretch in pixels divided
		// by 10.
		Assert.Equal(pixels / 10, band.lengthPercent, 3);
		Near(new Vector3(5, 0, 0), old.End.transform.localPosition);
		// The old band's sprite stretches to the pixel length, and its height of 20 shrinks by one
		// for every 50 pixels.
		Near(new Vector2(pixels, 20 - pixels / 50), old.Middle.GetComponent<tk2dSlicedSprite>().dimensions);
		// Shot snaps End back to Begin and restores the sprite to (0, 20).
		old.Shot();
		Near(old.Begin.transform.position, old.End.transform.position);
		Near(new Vector2(0, 20), old.Middle.GetComponent<tk2dSlicedSprite>().dimensions);
	}

	[Theory]
	[InlineData(1000, 3)]
	[InlineData(600, 2)]
	[InlineData(599, 1)]
	[InlineData(300, 1)]
	[InlineData(299, 0)]
	public void StarThresholds(int score, int stars)
	{
		// With a good score of 1000, thresholds of 300, 600 and 1000 give 1, 2 and 3 stars; 599
		// gives only one. The menu button and the complete screen must agree.
		PlayerPrefs.SetInt("GoodScoreLevel1Clan2", 1000);
		PlayerPrefs.SetInt("Level1Clan2", score);
		LevelButton button = null;
		Menu(() => button = Button(1));
		Assert.Equal(stars, Lit(button.stars));
		LevelCompleteScore complete = null;
		Scene("Level1Clan2", () => complete = Add<LevelCompleteScore>(Add<UILabel>(Go("Score")).gameObject, c => c.stars = Stars(c.gameObject)));
		Messenger.Broadcast("ScoreChanged", score);
		Assert.Equal(stars, Lit(complete.stars));
	}

	[Theory]
	[InlineData(0, true, false, false)]
	[InlineData(1, true, true, false)]
	[InlineData(2, true, true, true)]
	public void LevelUnlockRule(int saved, bool first, bool second, bool third)
	{
		// Level n+1 is enabled once level n has a saved score under the clan 2 key; level 1 is
		// always enabled.
		for (int n = 1; n <= saved; n++) PlayerPrefs.SetInt("Level" + n + "Clan2", 100);
		LevelButton[] buttons = new LevelButton[3];
		Menu(() => { for (int i = 0; i < 3; i++) buttons[i] = Button(i + 1); });
		Assert.Equal(new[] { first, second, third }, Array.ConvertAll(buttons, b => b.GetComponent<UIButton>().isEnabled));
	}

	[Theory]
	[InlineData(500, 400, 500)]
	[InlineData(500, 700, 700)]
	[InlineData(0, 300, 300)]
	public void BestScoreKeptOnlyWhenHigher(int best, int scored, int kept)
	{
		// A best of 0 leaves the key unset, which checks the first save.
		if (best > 0) PlayerPrefs.SetInt("Level1Clan2", best);
		Scene("Level1Clan2", () => Add<LevelCompleteScore>(Add<UILabel>(Go("Score")).gameObject, c => c.stars = Stars(c.gameObject)));
		Messenger.Broadcast("ScoreChanged", scored);
		// On LevelComplete the higher of the saved best and the new total is kept.
		Messenger.Broadcast("LevelComplete");
		Assert.Equal(kept, PlayerPrefs.GetInt("Level1Clan2"));
	}
}
