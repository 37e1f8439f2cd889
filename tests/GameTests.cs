/*
 * Tests each game script on the stub engine with xUnit facts. Each fact builds its objects with
 * the helper factories, drives frames with Run, feeds touches and the Drop button, and sends
 * clicks and collisions as messages. It then checks which objects are active, which sounds play,
 * the timer text and the loaded level name. The constructor loads a level named test, which clears
 * the static scene and coroutine list of every object not passed to DontDestroyOnLoad. Time.time,
 * Input.acceleration, Screen.showCursor and Application.isPlaying are static and never reset, so
 * the checks compare spans of time, not absolute times.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests run one at a time on the static engine.
public class GameTests
{
	public GameTests()
	{
		Application.LoadLevel("test");
	}

	static void Run(float seconds)
	{
		// Steps in 0.5 s frames until the total reaches the span, so a span that is not a multiple
		// of 0.5 is rounded up: Run(0.25) runs one frame and Run(0.75) runs two.
		for (var t = 0f; t < seconds; t += 0.5f)
		{
			Application.RunFrame(0.5f);
		}
	}

	static void Touch(TouchPhase phase)
	{
		// The touch lasts one frame and is then cleared, so later frames see no touch at all.
		Input.touches = new[] { new Touch { position = new Vector2(3, 4), phase = phase } };
		Run(0.5f);
		Input.touches = new Touch[0];
	}

	static void Press(bool pressed)
	{
		// SetButton fills the down or up set that RunFrame empties at the end of the frame, so
		// GetButtonDown or GetButtonUp is true for exactly the one frame run here.
		Input.SetButton("Drop", pressed);
		Run(0.5f);
	}

	static GameController Controller()
	{
		// This Music object has only an AudioSource and no Music script, so no level is loaded by
		// it.
		new GameObject("Music").AddComponent<AudioSource>();
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		var controller = new GameObject("GameController").AddComponent<GameController>();
		controller.nextLevelName = "next";
		controller.waitTimeOnComplete = 1f;
		controller.gameOverCameraObject = new GameObject("Game Over Camera");
		// Switching it off leaves Main Camera as the only active camera, which Camera.main then
		// returns.
		controller.gameOverCameraObject.SetActive(false);
		return controller;
	}

	static Timer MakeTimer(GameController controller, float seconds)
	{
		var timer = new GameObject("Timer").AddComponent<Timer>();
		timer.timerText = timer.gameObject.AddComponent<Text>();
		timer.gameController = controller;
		// AddComponent on an active object calls OnEnable before these fields are set, so the
		// timer's value is seen only from its Start on the next frame.
		timer.timer = seconds;
		return timer;
	}

	static MouseController MakeCursor(GameController controller)
	{
		var cursor = new GameObject("Cursor");
		cursor.AddComponent<Rigidbody2D>().isKinematic = true;
		cursor.AddComponent<Collider2D>();
		cursor.AddComponent<AudioSource>();
		var mouse = cursor.AddComponent<MouseController>();
		mouse.gameController = controller;
		// Each cursor gets its own 10 s timer, separate from any timer made directly in a test.
		mouse.timer = MakeTimer(controller, 10f);
		return mouse;
	}

	static T MakeFalling<T>(string name) where T : Component, new()
	{
		var target = new GameObject(name);
		target.AddComponent<AudioSource>();
		target.AddComponent<Rigidbody2D>().isKinematic = true;
		target.AddComponent<Collider2D>();
		return target.AddComponent<T>();
	}

	static GameObject Hover()
	{
		var hover = new GameObject("Hover");
		// A 10 s clip keeps the hover's isPlaying true for 10 s after Play, far longer than any
		// span the tests check.
		hover.AddComponent<Animation>().clip.length = 10f;
		return hover;
	}

	static void AssertFallsAndLands(GameObject target, GameObject hover)
	{
		Assert.False(target.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(target.audio.isPlaying);
		target.SendMessage("OnCollisionEnter2D", new Collision2D());
		Assert.False(target.audio.isPlaying);
		// The null stands in for the other collider; the assertions only check the hover
		// animation's state.
		target.SendMessage("OnTriggerEnter2D", null);
		Assert.True(hover.animation.isPlaying);
		target.SendMessage("OnTriggerExit2D", null);
		Assert.False(hover.animation.isPlaying);
	}

	[Fact]
	public void MusicLoadsTheFirstLevelAndSurvivesEveryLoad()
	{
		// After the later LoadLevel, only objects passed to DontDestroyOnLoad remain in the stub,
		// so finding the same Music afterwards shows that it was kept.
		var music = new GameObject("Music").AddComponent<Music>();
		music.gameObject.AddComponent<AudioSource>();
		music.levelToLoad = "Level1";
		Run(0.5f);
		Assert.Equal("Level1", Application.loadedLevelName);
		Application.LoadLevel("Level2");
		Assert.Same(music, GameObject.FindObjectOfType<Music>());
	}

	[Fact]
	public void TapFollowsTheTouchAndClicksTheObjectAndItsParents()
	{
		var cursor = MakeCursor(Controller());
		var tree = MakeFalling<Apple>("Tree");
		var apple = MakeFalling<Apple>("Apple");
		// The apple's parent is the tree, so the assertion on the tree checks that the click went
		// upward to it.
		apple.transform.parent = tree.transform;
		// With no physics, the cursor is told by hand that it overlaps the apple before the tap
		// ends.
		cursor.gameObject.SendMessage("OnTriggerEnter2D", apple.collider2D);
		Touch(TouchPhase.Ended);
		Assert.Equal(new Vector3(3, 4, -9), cursor.transform.position);
		Assert.False(tree.rigidbody2D.isKinematic);
		Assert.False(cursor.timer.timerRunning);
	}

	[Fact]
	public void MissedTapEndsTheGameOnlyWithKillOnClick()
	{
		var controller = Controller();
		var cursor = MakeCursor(controller);
		// With killOnClick off, a tap on nothing leaves the cursor's timer running.
		Touch(TouchPhase.Ended);
		Assert.True(cursor.timer.timerRunning);
		cursor.killOnClick = true;
		Touch(TouchPhase.Ended);
		Assert.False(cursor.rigidbody2D.isKinematic);
		Assert.True(cursor.audio.isPlaying);
		// Five 0.5 s frames after the tap frame are not yet enough; the game over camera appears
		// on the sixth.
		Run(2.5f);
		Assert.False(controller.gameOverCameraObject.activeSelf);
		Run(0.5f);
		Assert.True(controller.gameOverCameraObject.activeSelf);
	}

	[Fact]
	public void CountdownStartsWithItsObjectAndStopsAtZero()
	{
		var controller = Controller();
		var timer = MakeTimer(controller, 1.75f);
		timer.timerRunning = false;
		var digStart = new GameObject("DigStartTimer");
		// The object is inactive when DigStartTimer is added, so OnEnable does not run until
		// SetActive(true), by which time the timer field is set.
		digStart.SetActive(false);
		digStart.AddComponent<DigStartTimer>().timer = timer;
		digStart.SetActive(true);
		Run(0.5f);
		// One 0.5 s frame takes 1.75 down to 1.25, which is shown as 1; four more frames bring it
		// to zero.
		Assert.Equal("Time Left: 1", timer.timerText.text);
		Run(2f);
		Assert.Equal("Time Left: 0", timer.timerText.text);
		Assert.True(controller.gameOverCameraObject.activeSelf);
	}

	[Fact]
	public void GameOverSwapsTheCamerasAndRetryLoadsTheLevel()
	{
		var controller = Controller();
		// Taken before GameOver, because Camera.main only finds active cameras and Main Camera is
		// about to be switched off.
		var mainCamera = Camera.main.gameObject;
		Screen.showCursor = false;
		controller.GameOver();
		Assert.False(mainCamera.activeSelf);
		Assert.True(Screen.showCursor);
		controller.restartLevelIndex = "again";
		controller.RestartLevel();
		Assert.Equal("again", Application.loadedLevelName);
	}

	[Fact]
	public void ShakenAppleFallsOnceAndLandingStopsItsSound()
	{
		var apple = MakeFalling<Apple>("Apple");
		apple.hoverAnimationObject = Hover();
		Input.acceleration = new Vector3(0, 0, 1.5f);
		// A shake of 1.5 on z leaves the apple in place on the first frame; it is only free by the
		// second.
		Run(0.5f);
		Assert.True(apple.rigidbody2D.isKinematic);
		Run(0.5f);
		// Acceleration is static, so it is set back to 1 on z before the checks; later frames then
		// cannot shake the apple again.
		Input.acceleration = new Vector3(0, 0, 1f);
		AssertFallsAndLands(apple.gameObject, apple.hoverAnimationObject);
		// After landing, a further second of frames must not start the fall sound again.
		Run(1f);
		Assert.False(apple.audio.isPlaying);
	}

	[Fact]
	public void DroppingObjectFallsAndMutesTheMusic()
	{
		Controller();
		var dropping = MakeFalling<DroppingObject>("Dropping");
		dropping.hoverAnimationObject = Hover();
		// This frame lets the dropping object's Start run before the click is sent.
		Run(0.5f);
		dropping.gameObject.SendMessage("Clicked", null);
		Assert.Equal(0f, GameObject.Find("Music").audio.volume);
		AssertFallsAndLands(dropping.gameObject, dropping.hoverAnimationObject);
	}

	[Fact]
	public void HittingNewtonWakesHimAndCompletesTheLevel()
	{
		var newton = new GameObject("Newton").AddComponent<NewtonTrigger>();
		newton.gameController = Controller();
		newton.newtonSleeping = new GameObject("Sleeping");
		newton.newtonAwake = new GameObject("Awake");
		newton.newtonAwake.SetActive(false);
		newton.music = new GameObject("Tune").AddComponent<AudioSource>();
		newton.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
		Assert.False(newton.newtonSleeping.activeSelf);
		Assert.True(newton.newtonAwake.activeSelf);
		Assert.True(newton.music.isPlaying);
		Run(0.5f);
		newton.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
		// The stub's Play resets the start time, so a time of 0.5 shows that the second hit did
		// not restart the music.
		Assert.Equal(0.5f, newton.music.time);
		Run(0.5f);
		// With waitTimeOnComplete at 1, the next level is loaded one second after the first hit.
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void HittingAPlainTargetCompletesTheLevelAfterTheWaitWithTheMusicBackUp()
	{
		var target = new GameObject("Target");
		target.AddComponent<AudioSource>();
		target.AddComponent<TriggerEvent>().gameController = Controller();
		var music = GameObject.Find("Music").audio;
		music.volume = 0f;
		Screen.showCursor = false;
		target.SendMessage("OnCollisionEnter2D", new Collision2D());
		Assert.True(target.audio.isPlaying);
		Run(0.5f);
		// Half a second after the hit the level is still test; it changes once the 1 s wait has
		// passed.
		Assert.Equal("test", Application.loadedLevelName);
		Run(0.5f);
		Assert.Equal(1f, music.volume);
		Assert.True(Screen.showCursor);
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void FourDigsAfterTheWalkGrowTheTreesAndLoadTheNextLevel()
	{
		var controller = Controller();
		var ground = new GameObject("Ground").AddComponent<GroundTouch>();
		ground.gameController = controller;
		ground.closeSpeed = 4f;
		ground.groundLeftTransform = new GameObject("Left").transform;
		ground.groundRightTransform = new GameObject("Right").transform;
		ground.digAudio = new GameObject("Dig").AddComponent<AudioSource>();
		ground.growAudio = new GameObject("Grow").AddComponent<AudioSource>();
		ground.timer = MakeTimer(controller, 100f);
		ground.manWalking = new GameObject("Man").AddComponent<Animation>();
		ground.manWalking.clip.length = 1f;
		// The 1 s walk started here is still playing during the first press frame, so that press
		// is expected to make no dig sound; by the release frame the walk is over.
		ground.manWalking.Play();
		ground.shovelUp = new GameObject("Shovel Up");
		ground.shovelDown = new GameObject("Shovel Down");
		ground.trees = Hover();
		Press(true);
		Assert.False(ground.digAudio.isPlaying);
		Press(false);
		for (var i = 0; i < 4; i++)
		{
			Press(true);
			Assert.True(ground.shovelDown.activeSelf);
			Press(false);
			// The shovel comes back up after each of the first three digs but not after the
			// fourth.
			Assert.Equal(i < 3, ground.shovelUp.activeSelf);
		}
		Assert.True(ground.digAudio.isPlaying);
		Assert.True(ground.growAudio.isPlaying);
		Assert.False(ground.timer.timerRunning);
		Assert.Equal(-2f, ground.groundLeftTransform.position.x);
		// The trees' animation is expected to start within a second of the last dig, and the level
		// to change within five more seconds.
		Run(1f);
		Assert.True(ground.trees.animation.isPlaying);
		Run(5f);
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void BabySoundsFollowTheDistanceUntilDrop()
	{
		var baby = new GameObject("Baby").AddComponent<BabySound>();
		baby.target = new GameObject("Target").transform;
		baby.babyCry = new GameObject("Cry").AddComponent<AudioSource>();
		baby.babyCry.volume = 0.5f;
		baby.babyCry.Play();
		baby.babyTalk = new GameObject("Talk").AddComponent<AudioSource>();
		baby.transform.position = new Vector3(3, 0, 0);
		Run(0.5f);
		// Moving the baby from 3 to 6 units from the target raises the cry's volume from 0.25 to
		// 0.5, while the talk stays at 0.
		Assert.Equal(0.25f, baby.babyCry.volume);
		baby.transform.position = new Vector3(6, 0, 0);
		Run(0.5f);
		Assert.Equal(0.5f, baby.babyCry.volume);
		Assert.Equal(0f, baby.babyTalk.volume);
		// A full press and release of Drop is expected to stop the cry and bring both volumes back
		// to 1.
		Press(true);
		Press(false);
		Assert.False(baby.babyCry.isPlaying);
		Assert.Equal(1f, baby.babyCry.volume);
		Assert.Equal(1f, baby.babyTalk.volume);
	}

	[Fact]
	public void TapOnTheMoonCarriesTheBasketAwayAndEndsTheGame()
	{
		var controller = Controller();
		var basket = MakeCursor(controller);
		var moon = new GameObject("Moon").AddComponent<Moon>();
		moon.ufo = new GameObject("Ufo");
		moon.ufo.SetActive(false);
		moon.basket = basket.gameObject;
		moon.babyCry = new GameObject("Cry").AddComponent<AudioSource>();
		moon.babyCry.Play();
		moon.gameController = controller;
		moon.gameObject.SendMessage("Clicked", null);
		// The basket is expected to follow the ufo as its child, with its MouseController switched
		// off.
		Assert.Same(moon.ufo.transform, basket.transform.parent);
		Assert.False(basket.enabled);
		Assert.False(moon.babyCry.isPlaying);
		Assert.True(moon.ufo.activeSelf);
		// Four seconds of frames are allowed for the carry-off before the game over camera must be
		// shown.
		Run(4f);
		Assert.True(controller.gameOverCameraObject.activeSelf);
	}

	[Fact]
	public void TapOnTheStoopCompletesTheLevelAndStopsTheCursor()
	{
		var controller = Controller();
		var cursor = MakeCursor(controller);
		var stoop = new GameObject("Stoop");
		stoop.AddComponent<AudioSource>();
		stoop.AddComponent<Stoop>().gameController = controller;
		stoop.SendMessage("Clicked", null);
		Assert.True(stoop.audio.isPlaying);
		// MakeCursor's MouseController is the one expected to be switched off, although the stoop
		// never gets a reference to it.
		Assert.False(cursor.enabled);
		Run(1f);
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void PaperShowsEachSpriteThenAnimatesOnceBeforeTheNextLevel()
	{
		var paper = new GameObject("Paper");
		paper.AddComponent<AudioSource>();
		paper.AddComponent<Animation>().clip.length = 1f;
		var script = paper.AddComponent<TriggerPaperAnimation>();
		script.gameController = Controller();
		script.sprites = new[] { new GameObject("Page 1"), new GameObject("Page 2") };
		script.sprites[1].SetActive(false);
		paper.SendMessage("Clicked", null);
		// The first click brings up the second page and plays the paper's sound.
		Assert.True(script.sprites[1].activeSelf);
		Assert.True(paper.audio.isPlaying);
		paper.SendMessage("Clicked", null);
		Run(0.5f);
		paper.SendMessage("Clicked", null);
		// The third click, half a second after the second, does not change the level at once; the
		// next level follows after one more 0.5 s frame.
		Assert.Equal("test", Application.loadedLevelName);
		Run(0.5f);
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void VignetteLoadsItsScene()
	{
		var vignette = new GameObject("Vignette").AddComponent<Vignette>();
		vignette.sceneName = "Level3";
		vignette.LoadNextLevel();
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void QuitButtonQuitsTheApplication()
	{
		// Application.isPlaying is static and stays false for every later test in the run.
		new GameObject("Quit").AddComponent<Quit>().QuitGame();
		Assert.False(Application.isPlaying);
	}
}
