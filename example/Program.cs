// The start: does the Unity player's part. Scenes.Build makes each scene's objects as its scene file
// would hold them; the session below then plays through the game's own public methods and the host's
// events, printing what the screen would show after each step.
using System;
using System.Linq;
using PlatformerPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Hooked before the first load because LoadScene destroys every object and raises sceneLoaded at
// once. Any LoadScene, including the game's own, therefore has its scene built before the call
// returns.
SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
SceneManager.LoadScene("Menu");
Step("Menu");
// FindObjectOfType sees only active objects still in the object list, and LoadScene removes the
// old scene's objects. That is why each lookup is repeated after a scene change instead of being
// kept.
Object.FindObjectOfType<Menu>().TriggerSound();
Step("toggle sound off");
// The second call restores the setting, so the run goes on with sound on, the same toggle
// GameTests.TriggerSoundSwitchesSettingIconAndMusic checks.
Object.FindObjectOfType<Menu>().TriggerSound();
Step("toggle sound on");
Object.FindObjectOfType<Menu>().Help();
Step("Help");
Object.FindObjectOfType<Help>().BackHome();
Step("back to the menu");
Object.FindObjectOfType<Menu>().Play();
Step("Play");
// Select has to show the panel: PanelLevel is built inactive, and without that the lookup on the
// next line would return null.
Object.FindObjectOfType<SelectLevel>().Select(1);
Step("category 1");
// This loads Level1-1, which Scenes.Build treats as a level. Per the tests, a level opens locked
// with timeScale 0 until DragMap.StartGame, so no scaled time passes during the next two steps.
Object.FindObjectOfType<PanelLevel>().Play(1);
Step("level 1");
// A press that was not already held counts as GetMouseButtonDown only in the first frame of the
// next Step. Input.EndStep clears it after that frame's Update.
Input.SetMouse(new Vector3(100, 100, 0), true);
Step("press on the map");
// The button is still held, so this is a drag, not a new press: the next Step's frames see the
// pointer 200 px right and 100 px up of the press.
Input.SetMouse(new Vector3(300, 200, 0), true);
Step("drag the map");
// The release comes with no Step in between, so no frame sees it before StartGame ends the map
// view.
Input.SetMouse(new Vector3(300, 200, 0), false);
Object.FindObjectOfType<DragMap>().StartGame();
Step("start");
// Only the player has a Rigidbody2D and a Collider2D, and that collider is what the pickups
// receive as the other party.
var player = Object.FindObjectOfType<PlayerController>().gameObject;
var collider = player.GetComponent<Collider2D>();
// FindObjectsOfType returns an array, so stars destroyed during the loop do not disturb it.
// SendMessage reaches OnTriggerEnter2D on every component of the star's object, private ones
// included.
foreach (var star in Object.FindObjectsOfType<Star>()) {
	star.gameObject.SendMessage("OnTriggerEnter2D", collider);
}
Step("collect the stars");
// This is the same trigger message as for the stars; the tests show it raising the lives from 3 to
// 4.
Object.FindObjectOfType<GreenMushrom>().gameObject.SendMessage("OnTriggerEnter2D", collider);
Step("collect the mushroom");
// This is a collision message, unlike the triggers above, so the argument is a Collision2D naming
// the player's object, not a collider.
Object.FindObjectOfType<TimerKinoko>().gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
Step("collect the timer mushroom");
// OnMouseDown takes no argument. The tests show a click flipping the block's sprite, clearing its
// tag and adding one to LevelManager.TOTAL_CLICK.
Object.FindObjectOfType<SlowBlock>().gameObject.SendMessage("OnMouseDown");
Step("click the slow block");
// Red is built before blue in BuildLevel, so the first active SwicthBlock found is the red one.
// One click swaps both blocks' sprites and layers, which the sprites line shows.
Object.FindObjectOfType<SwicthBlock>().gameObject.SendMessage("OnMouseDown");
Step("click the red switch block");
// The swing sits at x 5, so per the tests the player is moved there and given an upward velocity
// of 10. Nothing pulls it back down, so later steps keep printing 10.
Object.FindObjectOfType<Swing>().gameObject.SendMessage("OnTriggerEnter2D", collider);
Step("meet the swing");
// Pause sets timeScale to 0, so the next Step's frames skip FixedUpdate and scaled time stands
// still.
Object.FindObjectOfType<LevelManager>().Pause();
Step("pause");
Object.FindObjectOfType<LevelManager>().Unpause();
Step("unpause");
// Win shows the end panel; Next then loads the following level, Level1-2.
Object.FindObjectOfType<LevelManager>().Win();
Step("win");
Object.FindObjectOfType<LevelManager>().Next();
Step("Next");

// Advances 0.1 s, which is five frames of 0.02 s. It then prints the scene, the clip the music
// source last started and the banner state, followed by what each kind of visible object holds.
static void Step(string what) {
	PlayerLoop.Run(0.1f);
	var music = SoundUtils.Instance.audioMusicSource;
	Console.WriteLine($"== {what}: scene {SceneManager.GetActiveScene().name}, music {(music.isPlaying ? music.playing.name : "off")}, banner {(Velveria.GDAdsManager.Instance.IsBannerShown ? "shown" : "hidden")}");
	// Only enabled texts are listed, so DragMap's info and start labels come and go as the game
	// toggles them.
	Console.WriteLine("   texts: " + string.Join(", ", Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => t.name + " \"" + t.text + "\"")));
	Console.WriteLine("   images: " + string.Join(", ", Object.FindObjectsOfType<Image>().Select(i => i.name + " " + i.sprite?.name)));
	Console.WriteLine("   sprites: " + string.Join(", ", Object.FindObjectsOfType<SpriteRenderer>().Select(s => $"{s.name} {s.sprite?.name}{(s.flipY ? " flipped" : "")} layer {s.gameObject.layer}")));
	// GUIAnim derives from GEAnim, so the menu buttons are listed too, and panels appear only
	// while active.
	Console.WriteLine("   panels: " + string.Join(", ", Object.FindObjectsOfType<GEAnim>().Select(p => p.name)));
	// Only the level's player has a Rigidbody2D, so the last two lines are printed in levels
	// alone.
	var body = Object.FindObjectOfType<Rigidbody2D>();
	if (body != null) {
		// Collected pickups are destroyed and drop out of this list, while the popups they spawn
		// appear under clone names such as Up200(Clone).
		Console.WriteLine("   items: " + string.Join(", ", Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is Star or GreenMushrom or TimerKinoko or ItemUpFade).Select(b => b.name)));
		// Camera.main is found by its MainCamera tag.
		Console.WriteLine($"   lives {LevelManager.LIVE}, camera at {Camera.main.transform.position}, player at {body.transform.position} with velocity {body.velocity.y} up");
	}
}

public static class Scenes {
	/// <summary>
	/// Builds the named scene's objects as its scene file holds them; any other name is a level.
	/// </summary>
	public static void Build(string scene) {
		// Each scene gets its own SoundUtils, since LoadScene destroyed the last one. Its Awake
		// runs inside AddComponent, before either source below is assigned, and the first source
		// added is the SFX one.
		var sound = new GameObject("SoundUtils").AddComponent<SoundUtils>();
		sound.audioSFXSource = sound.gameObject.AddComponent<AudioSource>();
		sound.audioMusicSource = sound.gameObject.AddComponent<AudioSource>();
		if (scene == "Menu") {
			BuildMenu();
		} else if (scene == "Help") {
			Add<Help>("Help");
		} else if (scene == "Levels") {
			BuildLevels();
		} else {
			BuildLevel();
		}
	}

	static void BuildMenu() {
		var menu = Add<Menu>("Menu");
		menu.soundOn = Art("SoundOn");
		menu.soundOff = Art("SoundOff");
		// The button starts with a sprite named SoundButton. The tests expect SoundOn after the
		// first frame, so the menu sets it itself.
		menu.sound = AddButton("SoundButton", null);
		// The tests see these two frames alternate every 0.2 s even with timeScale 0.
		Add<Image>("Title").gameObject.AddComponent<UIImageAnimation>().sprites = new[] { Art("Title1"), Art("Title2") };
		// GEAnimExecute gathers its GUIAnim children in Awake, so they come first.
		var buttons = new GameObject("MenuButtons");
		Add<GUIAnim>("PlayButton", buttons);
		Add<GUIAnim>("HelpButton", buttons);
		buttons.AddComponent<GEAnimExecute>();
	}

	static void BuildLevels() {
		var select = Add<SelectLevel>("SelectLevel");
		// The panel is built inactive, so it stays hidden and cannot be found until a category is
		// selected. Select and panel refer to each other for the way back.
		var panel = select._panelLevel = Add<PanelLevel>("PanelLevel", null, false);
		panel.selectLevel = select;
		panel.coverButton = Add<Image>("Cover", panel.gameObject);
		panel.levelButton = Enumerable.Range(1, 10).Select(i => AddButton("Level" + i, panel.gameObject)).ToArray();
		panel.activeSprite = Art("LevelDone");
		panel.deactiveSprite = Art("LevelOpen");
		// The back button sits at the root, outside the panel, so its visibility is switched on
		// its own, as the level-select test checks.
		panel.backButton = AddButton("Back", null, false).gameObject;
		// There is one cover per category, 11 in all; the tests show Next past Level11-10
		// returning to Levels.
		panel.categorySprite = Enumerable.Range(1, 11).Select(i => Art("Category" + i)).ToArray();
	}

	static void BuildLevel() {
		var manager = Add<LevelManager>("LevelManager");
		manager.levelNameText = Add<Text>("Level");
		manager.scoreText = Add<Text>("Score");
		manager.coinText = Add<Text>("Coins");
		manager.stars = Enumerable.Range(1, 3).Select(i => Add<Image>("StarImage" + i)).ToArray();
		manager.activeStar = Art("StarOn");
		manager.deactiveStar = Art("StarOff");
		// The end panel starts inactive, and its buttons, active themselves, are hidden through
		// it. The tests read the buttons' activeSelf to see which one the game turned on.
		var end = manager.endGamePanel = Add<EndGamePanel>("EndGamePanel", null, false);
		end.restartButton = AddButton("Retry", end.gameObject).gameObject;
		end.continueButton = AddButton("Continue", end.gameObject).gameObject;
		end.scoreText = Add<Text>("EndScore", end.gameObject);
		end.starText = Add<Text>("EndStars", end.gameObject);
		end.timeText = Add<Text>("EndTime", end.gameObject);
		end.clickText = Add<Text>("EndClicks", end.gameObject);
		// Both panels start hidden; MoveIn reveals them.
		manager.pausePanel = Add<GEAnim>("PausePanel", null, false);
		manager.overPanel = Add<GEAnim>("GameOverPanel", null, false);
		// A bare object whose localScale.x the tests read as the share of level time left, 1 at
		// the start.
		manager.timerBar = new GameObject("TimerBar");

		// Tagged so Camera.main finds it. The tests show DragMap removing itself and unlocking the
		// game when this camera lacks SmoothCenteringZoneCamera.
		var camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		camera.gameObject.AddComponent<SmoothCenteringZoneCamera>();
		var drag = Add<DragMap>("DragMap");
		drag.infoText = Add<Text>("DragInfo", drag.gameObject);
		drag.infoText.text = "Drag to look around";
		drag.startText = Add<Text>("DragStart", drag.gameObject);
		drag.startText.text = "Start";

		var player = Add<PlayerController>("Player");
		// Tagged so pickups can tell the player from other colliders; in the tests an untagged
		// collider collects nothing.
		player.tag = TagAndLayer.PLAYER_TAG;
		player.gameObject.AddComponent<Rigidbody2D>();
		player.gameObject.AddComponent<Collider2D>();

		// Prefabs wait under an inactive holder; their clones are made at the root, active.
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject Popup(string name) {
			var popup = Add<ItemUpFade>(name, prefabs);
			// In the tests a popup rises for 0.5 s, holds for 0.5 s and is gone about 1 s after it
			// appears.
			popup.timeStopUp = 0.5f;
			popup.timeStopBeforeDestroy = 0.5f;
			return popup.gameObject;
		}
		var upLife = Popup("UpLife");
		var up200 = Popup("Up200");
		var up400 = Popup("Up400");
		var up800 = Popup("Up800");
		// Each Star sits on an object named Star under a holder Star1 to Star3, and all three
		// share the four popups. The tests show 200, 400 and 800 points in turn, then a life.
		for (int i = 1; i <= 3; i++) {
			var star = Add<Star>("Star", new GameObject("Star" + i));
			star.upTextPrebs = upLife;
			star.upText200Preb = up200;
			star.upText400Preb = up400;
			star.upText800Preb = up800;
		}
		Add<GreenMushrom>("GreenMushrom", new GameObject("Mushroom")).upTextPrebs = upLife;
		// The timer mushroom has a popup of its own, UpTime.
		Add<TimerKinoko>("TimerKinoko").upTextPrebs = Popup("UpTime");

		// The SpriteRenderer and tag come before SlowBlock so they already exist when AddComponent
		// runs SlowBlock's Awake.
		var slow = Add<SpriteRenderer>("SlowBlock");
		slow.sprite = Art("SlowBlock");
		slow.tag = TagAndLayer.SLOW_BLOCK_TAG;
		slow.gameObject.AddComponent<SlowBlock>();
		foreach (var color in new[] { "Red", "Blue" }) {
			// Awake has already run with default fields by the time isRed and the sprites are set
			// here. In the tests red starts on and blue off.
			var block = Add<SpriteRenderer>(color + "Block").gameObject.AddComponent<SwicthBlock>();
			block.isRed = color == "Red";
			block.boxActiveSprite = Art(color + "On");
			block.boxDeactiveSprite = Art(color + "Off");
		}
		var swing = Add<SpriteRenderer>("Swing");
		swing.sprite = Art("SwingUp");
		// Placed at x 5, where the tests find the player after touching the swing.
		swing.transform.position = new Vector3(5, 0, 0);
		swing.gameObject.AddComponent<Swing>().downSprite = Art("SwingDown");
	}

	/// <summary>
	/// The object is set inactive before the component is added, yet AddComponent still runs Awake.
	/// A null parent leaves the object at the root.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() {
		var go = new GameObject(name);
		go.transform.SetParent(parent?.transform);
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	static Button AddButton(string name, GameObject parent, bool active = true) {
		var button = Add<Button>(name, parent, active);
		button.image = button.gameObject.AddComponent<Image>();
		// The button's sprite is named after the button itself.
		button.image.sprite = Art(name);
		return button;
	}

	/// <summary>
	/// Each call makes a fresh Sprite, so sprites are told apart by name, as Step and the tests do.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };
}
