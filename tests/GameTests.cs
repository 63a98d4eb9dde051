/*
 * Xunit tests play the game through the same scene builder as the example host and check what each
 * action leaves behind. A static constructor hooks Scenes.Build to sceneLoaded once, and the
 * instance constructor clears the static game and engine state before every test. Helpers load a
 * scene, start a level past its map view, or touch an item with the player's collider. Time moves
 * only through PlayerLoop.Run, whose 0.02 s steps make the timer and popup numbers below exact to
 * the step.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Velveria;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Static, so the handler is added once. Subscribing per instance would build every scene again
	/// for each test already run.
	/// </summary>
	static GameTests() {
		SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
	}

	/// <summary>
	/// xUnit makes a new instance per test, so this clears what the last test left: saved prefs,
	/// timeScale, the mouse, LevelManager's statics, the lock, a 180 s level and the banner.
	/// </summary>
	public GameTests() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Input.SetMouse(new Vector3(0, 0, 0), false);
		LevelManager.Reset();
		PlayerController.LOCK_GAME = false;
		CacheUtils.TIME_SECOND = 180f;
		GDAdsManager.Instance.HideBanner();
	}

	static T Find<T>() where T : Component => Object.FindObjectOfType<T>();
	static string Scene => SceneManager.GetActiveScene().name;
	static AudioSource Music => SoundUtils.Instance.audioMusicSource;
	static GameObject Player => Find<PlayerController>().gameObject;

	static void Load(string scene) {
		SceneManager.LoadScene(scene);
		// One step, so each new behaviour's Start has run before the test looks.
		PlayerLoop.Run(0.02f);
	}

	// A started level, its map overlay dismissed.
	static LevelManager Play(string scene = "Level1-1") {
		Load(scene);
		// Loading leaves a level locked at timeScale 0 until StartGame, as
		// DragMapPansWhileDraggedAndStartGameUnlocks checks.
		Find<DragMap>().StartGame();
		return Find<LevelManager>();
	}

	static void Touch(Component item) {
		// Passing the player's own collider makes the item take it as the player touching it.
		item.gameObject.SendMessage("OnTriggerEnter2D", Player.GetComponent<Collider2D>());
	}

	[Fact]
	public void MenuStartsWithBannerTitleMusicAndSoundIcon() {
		Load("Menu");
		Assert.True(GDAdsManager.Instance.IsBannerShown);
		Assert.Equal("Music/Title", Music.playing.name);
		// The button was built with a sprite named SoundButton, so SoundOn here proves the menu
		// set it in its first frame.
		Assert.Equal("SoundOn", Find<Menu>().sound.image.sprite.name);
	}

	[Fact]
	public void TriggerSoundSwitchesSettingIconAndMusic() {
		Load("Menu");
		var menu = Find<Menu>();
		// Turning sound off stores the setting, swaps the icon and stops the music; the second
		// call reverses all three.
		menu.TriggerSound();
		Assert.False(SoundUtils.EnableSound());
		Assert.Equal("SoundOff", menu.sound.image.sprite.name);
		Assert.False(Music.isPlaying);
		menu.TriggerSound();
		Assert.True(Music.isPlaying);
		Assert.Equal("SoundOn", menu.sound.image.sprite.name);
	}

	[Fact]
	public void MenuAndHelpLeadToTheirScenes() {
		Load("Menu");
		Find<Menu>().Play();
		Assert.Equal("Levels", Scene);
		Load("Menu");
		Find<Menu>().Help();
		Assert.Equal("Help", Scene);
		Find<Help>().BackHome();
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void LevelSelectShowsACategoryAndPlaysALevel() {
		// Stored before the scene loads, so in category 3 only level 2 shows LevelDone.
		CacheUtils.SetLevelCompleted(3, 2);
		Load("Levels");
		Assert.Equal("Music/Select", Music.playing.name);
		var select = Find<SelectLevel>();
		select.Select(3);
		var panel = Find<PanelLevel>();
		Assert.False(select.gameObject.activeSelf);
		Assert.True(panel.backButton.activeSelf);
		Assert.Equal("Category3", panel.coverButton.sprite.name);
		Assert.Equal(new[] { "LevelOpen", "LevelDone", "LevelOpen" }, panel.levelButton.Take(3).Select(b => b.image.sprite.name));
		panel.Hide();
		Assert.True(select.gameObject.activeSelf);
		Assert.False(panel.gameObject.activeSelf);
		Assert.False(panel.backButton.activeSelf);
		select.Select(3);
		// Set beforehand so the checks below show PanelLevel.Play starting a fresh run: score 0
		// and 3 lives.
		LevelManager.SCORE = 500;
		LevelManager.LIVE = 1;
		panel.Play(4);
		Assert.Equal("Level3-4", Scene);
		Assert.Equal(0, LevelManager.SCORE);
		Assert.Equal(3, LevelManager.LIVE);
	}

	[Fact]
	public void LevelStartShowsLabelMusicAndHud() {
		// Shown first so the check below proves the level hides it.
		GDAdsManager.Instance.ShowBanner();
		LevelManager.SCORE = 600;
		CacheUtils.PlusCoin(7);
		var level = Play("Level2-3");
		// Set after the start, then one more frame, so the HUD can pick it up: 2 stars give two
		// StarOn and one StarOff.
		LevelManager.TOTAL_STAR = 2;
		PlayerLoop.Run(0.02f);
		Assert.Equal("2 - 3", level.levelNameText.text);
		Assert.Equal("Music/Level 2", Music.playing.name);
		Assert.False(GDAdsManager.Instance.IsBannerShown);
		Assert.Equal("600", level.scoreText.text);
		Assert.Equal("7", level.coinText.text);
		Assert.Equal(new[] { "StarOn", "StarOn", "StarOff" }, level.stars.Select(s => s.sprite.name));
	}

	[Fact]
	public void WinStoresTheLevelAndShowsTheEndPanel() {
		var level = Play("Level1-2");
		var stars = Object.FindObjectsOfType<Star>();
		Touch(stars[0]);
		Touch(stars[1]);
		Find<SlowBlock>().gameObject.SendMessage("OnMouseDown");
		// 100 steps of 0.02 s at timeScale 1 make 2.00 s of level time, shown as 00:02. The two
		// stars gave 200 + 400 = 600 points, and the block one click.
		PlayerLoop.Run(2f);
		level.Win();
		var end = level.endGamePanel;
		Assert.True(CacheUtils.GetLevelCompleted(1, 2));
		Assert.True(end.gameObject.activeSelf);
		Assert.True(end.continueButton.activeSelf);
		Assert.False(end.restartButton.activeSelf);
		Assert.Equal("1", end.clickText.text);
		Assert.Equal("2", end.starText.text);
		Assert.Equal("600", end.scoreText.text);
		Assert.Equal("00:02", end.timeText.text);
	}

	[Fact]
	public void EndPanelTimeCarriesRoundedSecondsIntoMinutes() {
		// 119.6 s rounds to 120, which carries into a whole minute, 02:00 rather than 01:60; 65.2
		// s rounds to 65, giving 01:05.
		Assert.Equal("02:00", EndGamePanel.Convert(119.6f));
		Assert.Equal("01:05", EndGamePanel.Convert(65.2f));
	}

	[Fact]
	public void NextReloadAndBackLevelLoadTheirScenes() {
		Play("Level1-2").Next();
		Assert.Equal("Level1-3", Scene);
		var level = Play("Level1-3");
		level.Pause();
		// Reloading after Pause must bring timeScale back to 1.
		level.Reload();
		Assert.Equal("Level1-3", Scene);
		Assert.Equal(1f, Time.timeScale);
		Find<LevelManager>().BackLevel();
		Assert.Equal("Levels", Scene);
	}

	[Fact]
	public void NextMovesToTheNextCategoryAndPastTheLastBackToLevels() {
		// Past a category's tenth level, Next opens the next category's first; past category 11 it
		// returns to level select.
		Play("Level1-10").Next();
		Assert.Equal("Level2-1", Scene);
		Play("Level11-10").Next();
		Assert.Equal("Levels", Scene);
	}

	[Fact]
	public void LoseCostsALifeAndAtNoLivesShowsGameOver() {
		var level = Play();
		level.Lose();
		Assert.Equal(2, LevelManager.LIVE);
		Assert.True(level.endGamePanel.restartButton.activeSelf);
		Assert.False(level.endGamePanel.continueButton.activeSelf);
		Assert.False(level.overPanel.gameObject.activeSelf);
		// With one life left, the next loss leaves none and shows the game-over panel.
		LevelManager.LIVE = 1;
		level.Lose();
		Assert.True(level.overPanel.gameObject.activeSelf);
	}

	[Fact]
	public void TimeRunningOutEndsInOneDeathAndALoss() {
		var level = Play();
		// Shortened after Play, so the whole level lasts 1 s, and after 0.5 s the bar stands at
		// 0.5.
		CacheUtils.TIME_SECOND = 1f;
		PlayerLoop.Run(0.5f);
		Assert.Equal(0.5f, level.timerBar.transform.localScale.x, 2);
		// By 1.2 s time is out and the over sound has played. A life is taken only when Death's 1
		// s delay ends, and only once, so LIVE falls from 3 to 2 during the next 2 s.
		PlayerLoop.Run(0.7f);
		Assert.Equal("Sfx/Over", SoundUtils.Instance.audioSFXSource.playing.name);
		Assert.Equal(3, LevelManager.LIVE);
		PlayerLoop.Run(2f);
		Assert.Equal(2, LevelManager.LIVE);
		Assert.True(level.endGamePanel.restartButton.activeSelf);
	}

	[Fact]
	public void ClockStopsOnceAPanelShows() {
		var level = Play();
		CacheUtils.TIME_SECOND = 1f;
		// Winning first stops the clock, so running 3 s past the 1 s limit kills no one, and the
		// last sound stays the win's appeal.
		level.Win();
		PlayerLoop.Run(3f);
		Assert.Equal(3, LevelManager.LIVE);
		Assert.Equal("Sfx/appeal", SoundUtils.Instance.audioSFXSource.playing.name);
	}

	[Fact]
	public void PauseFreezesTimeAndMusicUntilUnpause() {
		var level = Play();
		level.Pause();
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Music.isPlaying);
		Assert.True(level.pausePanel.gameObject.activeSelf);
		var bar = level.timerBar.transform.localScale;
		// At timeScale 0, deltaTime is 0 and FixedUpdate is skipped, so a whole second leaves the
		// bar exactly where it was.
		PlayerLoop.Run(1f);
		Assert.Equal(bar, level.timerBar.transform.localScale);
		level.Unpause();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Music.isPlaying);
		Assert.False(level.pausePanel.gameObject.activeSelf);
	}

	[Fact]
	public void DragMapPansWhileDraggedAndStartGameUnlocks() {
		// Loaded without StartGame, so the map view is up.
		Load("Level1-1");
		Assert.True(PlayerController.LOCK_GAME);
		Assert.Equal(0f, Time.timeScale);
		var drag = Find<DragMap>();
		var camera = Camera.main.transform;
		// A fresh press: the first step sees it as a button-down and swaps the info text for the
		// start text.
		Input.SetMouse(new Vector3(0, 0, 0), true);
		PlayerLoop.Run(0.02f);
		Assert.True(drag.startText.enabled);
		Assert.False(drag.infoText.enabled);
		// Dragging half the screen, 400 of 800 px and 240 of 480 px, ends with the camera at (1,
		// 1, 0).
		Input.SetMouse(new Vector3(400, 240, 0), true);
		PlayerLoop.Run(0.02f);
		Input.SetMouse(new Vector3(400, 240, 0), false);
		PlayerLoop.Run(0.02f);
		Assert.Equal(new Vector3(1, 1, 0), camera.position);
		drag.StartGame();
		Assert.False(PlayerController.LOCK_GAME);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Find<DragMap>());
	}

	[Fact]
	public void DragMapRemovesItselfWithoutTheCenteringCamera() {
		// LoadScene rather than Load, so the camera component is gone before any frame runs
		// DragMap's Start.
		SceneManager.LoadScene("Level1-1");
		Object.Destroy(Camera.main.GetComponent<PlatformerPro.SmoothCenteringZoneCamera>());
		PlayerLoop.Run(0.02f);
		Assert.Null(Find<DragMap>());
		Assert.False(PlayerController.LOCK_GAME);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void StarsGive200Then400Then800ThenALifeThenNothing() {
		Play();
		var stars = Object.FindObjectsOfType<Star>();
		// A collider on an untagged object other than the player collects nothing.
		stars[0].gameObject.SendMessage("OnTriggerEnter2D", new GameObject("Rock").AddComponent<Collider2D>());
		Assert.Equal(0, LevelManager.TOTAL_STAR);
		Touch(stars[0]);
		// Compared with == on purpose: the stub's operator treats a destroyed object as null,
		// which Assert.Null, checking the reference, would not.
		Assert.True(stars[0] == null);
		Assert.Equal("Up200(Clone)", Find<ItemUpFade>().name);
		Touch(stars[1]);
		Touch(stars[2]);
		// 200 + 400 + 800 = 1400.
		Assert.Equal(1400, LevelManager.SCORE);
		Play();
		stars = Object.FindObjectsOfType<Star>();
		// The static score carries over. With three stars already counted, the fourth gives a
		// life, 3 to 4, and the fifth gives nothing but is still counted, ending at 5.
		LevelManager.TOTAL_STAR = 3;
		Touch(stars[0]);
		Assert.Equal(4, LevelManager.LIVE);
		Touch(stars[1]);
		Assert.Equal(4, LevelManager.LIVE);
		Assert.Equal(1400, LevelManager.SCORE);
		Assert.Equal(5, LevelManager.TOTAL_STAR);
	}

	[Fact]
	public void MushroomsGiveALifeAndTimeDownToZero() {
		var level = Play();
		Touch(Find<GreenMushrom>());
		Assert.Equal(4, LevelManager.LIVE);
		Assert.Null(Find<GreenMushrom>());
		Assert.Equal("UpLife(Clone)", Find<ItemUpFade>().name);
		// After 5 s pass, the timer mushroom takes back 3 s, leaving 2.00 s used, and one more
		// step makes it 2.02 of 180.
		PlayerLoop.Run(5f);
		var kinoko = Find<TimerKinoko>();
		kinoko.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Player });
		Assert.True(kinoko == null);
		PlayerLoop.Run(0.02f);
		Assert.Equal((180f - 2.02f) / 180f, level.timerBar.transform.localScale.x, 4);
		// Another 3 s against 2.02 s used would go below zero, so use is held at 0, and the next
		// step makes it 0.02.
		level.PlusTime(new GameObject("Kinoko"));
		PlayerLoop.Run(0.02f);
		Assert.Equal((180f - 0.02f) / 180f, level.timerBar.transform.localScale.x, 4);
	}

	[Fact]
	public void SlowBlockTogglesOnClick() {
		Play();
		var block = Find<SlowBlock>();
		block.gameObject.SendMessage("OnMouseDown");
		// The first click clears the tag and flips the sprite, the second restores both, and each
		// click is counted.
		Assert.Equal("Untagged", block.tag);
		Assert.True(block.GetComponent<SpriteRenderer>().flipY);
		block.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(TagAndLayer.SLOW_BLOCK_TAG, block.tag);
		Assert.False(block.GetComponent<SpriteRenderer>().flipY);
		Assert.Equal(2, LevelManager.TOTAL_CLICK);
	}

	[Fact]
	public void SwitchBlocksOfBothColoursSwapStates() {
		Play();
		var blocks = Object.FindObjectsOfType<SwicthBlock>();
		var red = blocks.Single(b => b.isRed);
		var blue = blocks.Single(b => !b.isRed);
		string State(SwicthBlock b) => b.GetComponent<SpriteRenderer>().sprite.name + " " + b.gameObject.layer;
		// Red starts on in layer 9 and blue off in layer 8; a click on either block swaps both.
		Assert.Equal("RedOn 9", State(red));
		Assert.Equal("BlueOff 8", State(blue));
		blue.gameObject.SendMessage("OnMouseDown");
		Assert.Equal("RedOff 8", State(red));
		Assert.Equal("BlueOn 9", State(blue));
		red.gameObject.SendMessage("OnMouseDown");
		Assert.Equal("RedOn 9", State(red));
		Assert.Equal("BlueOff 8", State(blue));
	}

	[Fact]
	public void LockedGameIgnoresClicks() {
		Play();
		// Locked, so neither click changes the blocks or the click count.
		PlayerController.LOCK_GAME = true;
		var slow = Find<SlowBlock>();
		var red = Object.FindObjectsOfType<SwicthBlock>().Single(b => b.isRed);
		slow.gameObject.SendMessage("OnMouseDown");
		red.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(TagAndLayer.SLOW_BLOCK_TAG, slow.tag);
		Assert.Equal("RedOn", red.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(0, LevelManager.TOTAL_CLICK);
	}

	[Fact]
	public void SwingPushesThePlayerUpHarderWhenBig() {
		Play();
		var swing = Find<Swing>();
		var body = Player.GetComponent<Rigidbody2D>();
		Touch(swing);
		// The player is moved to the swing's x of 5 and given swingForce, 10, upward; 0.3 s later
		// the swing's sprite is back up.
		Assert.Equal(5f, Player.transform.position.x);
		Assert.Equal(10f, body.velocity.y);
		Assert.Equal("Sfx/Jump", SoundUtils.Instance.audioSFXSource.playing.name);
		Assert.Equal("SwingDown", swing.GetComponent<SpriteRenderer>().sprite.name);
		PlayerLoop.Run(0.3f);
		Assert.Equal("SwingUp", swing.GetComponent<SpriteRenderer>().sprite.name);
		swing.isBigSwing = true;
		Touch(swing);
		// The stub's AddForce adds to the velocity and nothing slows it, so bigSwingForce 15 on
		// top of 10 gives 25.
		Assert.Equal(25f, body.velocity.y);
	}

	[Fact]
	public void CacheUtilsKeepsCoinsAndCompletedLevels() {
		CacheUtils.PlusCoin(5);
		// Coins may go below zero: 5 − 8 = −3.
		CacheUtils.PlusCoin(-8);
		Assert.Equal(-3, CacheUtils.GetCoin());
		CacheUtils.SetLevelCompleted(2, 5);
		Assert.True(CacheUtils.GetLevelCompleted(2, 5));
		// Keys follow category and level, so (5, 2) is not (2, 5), and a stored 2 is not read as
		// completed.
		Assert.False(CacheUtils.GetLevelCompleted(5, 2));
		PlayerPrefs.SetInt("Level-2-6", 2);
		Assert.False(CacheUtils.GetLevelCompleted(2, 6));
	}

	[Fact]
	public void SoundUtilsPlaysOnlyWhenSoundIsOn() {
		Load("Help");
		SoundUtils.Music(4);
		Assert.Equal("Music/Level 4", Music.playing.name);
		SoundUtils.PauseMusic();
		// A stored 2 reads as sound off. While off, UnpauseMusic and Click do nothing, so the
		// music stays paused and no sound effect has played.
		PlayerPrefs.SetInt("sound", 2);
		Assert.False(SoundUtils.EnableSound());
		SoundUtils.UnpauseMusic();
		SoundUtils.Click();
		Assert.False(Music.isPlaying);
		Assert.Null(SoundUtils.Instance.audioSFXSource.playing);
		SoundUtils.EnableSound(true);
		SoundUtils.UnpauseMusic();
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void GEAnimExecuteHidesAndShowsInRealTimeThenCallsBack() {
		Load("Menu");
		var execute = Find<GEAnimExecute>();
		var buttons = execute.GetComponentsInChildren<GUIAnim>();
		var called = 0;
		// Hide hides the buttons at once and calls back after a wait counted in real time. At
		// timeScale 0 nothing fires by 0.9 s, and the callback fires by 1.1 s.
		execute.Hide(() => called++);
		Assert.All(buttons, b => Assert.False(b.gameObject.activeSelf));
		Time.timeScale = 0f;
		PlayerLoop.Run(0.9f);
		Assert.Equal(0, called);
		PlayerLoop.Run(0.2f);
		Assert.Equal(1, called);
		// Show keeps the buttons hidden through the same wait, then shows them and calls back.
		execute.Show(() => called++);
		PlayerLoop.Run(0.9f);
		Assert.False(buttons[0].gameObject.activeSelf);
		PlayerLoop.Run(0.2f);
		Assert.All(buttons, b => Assert.True(b.gameObject.activeSelf));
		Assert.Equal(2, called);
	}

	[Fact]
	public void UIImageAnimationCyclesItsSpritesWhilePaused() {
		Load("Menu");
		var image = Find<UIImageAnimation>().GetComponent<UnityEngine.UI.Image>();
		// The title image swaps every 0.2 s even with time stopped.
		Time.timeScale = 0f;
		PlayerLoop.Run(0.2f);
		Assert.Equal("Title1", image.sprite.name);
		PlayerLoop.Run(0.2f);
		Assert.Equal("Title2", image.sprite.name);
		PlayerLoop.Run(0.2f);
		Assert.Equal("Title1", image.sprite.name);
	}

	[Fact]
	public void ItemUpFadeRisesThenHoldsThenGoes() {
		Play();
		Touch(Find<Star>());
		var popup = Find<ItemUpFade>();
		// The popup rises for its 0.5 s timeStopUp, holds for 0.5 s and is destroyed: up by 0.2 s,
		// at its top by 0.6 s, unchanged at 0.8 s and gone by 1.1 s.
		PlayerLoop.Run(0.2f);
		Assert.True(popup.transform.position.y > 0);
		PlayerLoop.Run(0.4f);
		var top = popup.transform.position.y;
		PlayerLoop.Run(0.2f);
		Assert.Equal(top, popup.transform.position.y);
		PlayerLoop.Run(0.3f);
		Assert.True(popup == null);
	}

	[Fact]
	public void GDebugDrawsAWireBoxAndAWirePoint() {
		var console = Console.Out;
		var output = new StringWriter();
		// Console output is captured and put back before the asserts, so a failing assert cannot
		// leave later tests writing into the StringWriter.
		Console.SetOut(output);
		GDebug.DrawHandlesBounds(new Bounds(new Vector3(1, 2, 0), new Vector3(3, 4, 0)), new Color(1, 0, 0));
		GDebug.DrawGizmoPoint(new Vector3(5, 6, 0), 0.5f, new Color(0, 1, 0));
		Console.SetOut(console);
		// Vector3 prints with two decimals, and Color with the record's own member list.
		Assert.Contains("wire cube at (1.00, 2.00, 0.00), size (3.00, 4.00, 0.00), Color { r = 1, g = 0", output.ToString());
		Assert.Contains("wire sphere at (5.00, 6.00, 0.00), radius 0.5, Color { r = 0, g = 1", output.ToString());
	}
}
