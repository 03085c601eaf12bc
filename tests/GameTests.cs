/*
 * xUnit facts that build scenes, step the Engine frame by frame and check the game scripts through
 * scene fields, statics and PlayerPrefs. Statics such as ManagingScript's fields,
 * PointsController.isGameWin, TimeController.totalEarning, RCC_Settings.Instance and the saved
 * prefs carry over from one test to the next, so a test sets the ones it relies on before building
 * its scene. Timings are bracketed: a Run just short of the expected moment checks that nothing
 * happened yet, then a short Run past it checks that it did.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state, as they do in the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// The 0.01 tolerance absorbs float rounding from the quaternion and position maths.
	/// </summary>
	static bool Near (Vector3 a, Vector3 b) { return (a - b).magnitude < 0.01f; }

	/// <summary>
	/// The level and taxi are set before construction because the scripts read them in Start, which
	/// the single Frame runs.
	/// </summary>
	static LevelScene StartLevel (int levelNo, int taxiNo = 0) {
		ManagingScript.LevelLoaded = levelNo;
		ManagingScript.VehicleNo = taxiNo;
		var level = new LevelScene();
		Engine.Frame();
		return level;
	}

	[Fact]
	public void LevelStartPlacesTheChosenTaxiAndSendsOutThreeCarsAfterTwoSeconds () {
		var level = StartLevel(1, 1);
		var taxi = level.taxis[1].transform;
		Assert.True(taxi.gameObject.activeSelf);
		Assert.False(level.taxis[0].activeSelf);
		Assert.Contains(level.startPoints, p => Near(p.position, taxi.position));
		Assert.Same(taxi, level.camera.playerCar);
		taxi.position = new Vector3(7, 0, 7);
		// Expects the waypoint container to have moved with the chosen taxi.
		Assert.True(Near(taxi.position, level.waypoints.transform.position));
		LevelScene.Run(1.9f);
		Assert.DoesNotContain(level.cars, c => c.activeSelf);
		LevelScene.Run(0.2f);
		// The 1.9 and 0.2 second runs bracket two seconds; three of the four cars are expected
		// out.
		Assert.Equal(3, level.cars.Count(c => c.activeSelf));
	}

	[Fact]
	public void CheckpointsCountDownNeverRepeatAndTheArrowFacesTheActiveOne () {
		// If a repeat shows in half of the runs, all 20 runs missing it has odds of about one in a
		// million.
		for (int run = 0; run < 20; run++) {
			ManagingScript.LevelLoaded = 2;
			var level = new LevelScene();
			// With two checkpoints, a repeat after the first one shows up in half of the runs.
			level.points.Points = level.checkpoints.Take(2).ToArray();
			Engine.Frame();
			Assert.Equal("LEVEL 2", level.levelText.text);
			Assert.Equal("FOLLOW THE ARROW AND COLLECT 8 CHECKPOINTS", level.detailText.text);
			Assert.True(level.levelImage.activeSelf);
			// Level 2 expects 8 checkpoints, so the text counts down 7, 6, 5 after each one
			// reached.
			for (int left = 7; left >= 5; left--) {
				var reached = level.ActiveCheckpoint();
				var toIt = reached.transform.position - level.arrow.transform.position;
				// Rotating a forward vector as long as toIt must give toIt itself, which holds
				// only if the arrow faces the active checkpoint.
				Assert.True(Near(level.arrow.transform.rotation * new Vector3(0, 0, toIt.magnitude), toIt));
				level.Drive(reached);
				Engine.Frame();
				Assert.Equal("" + left, level.totalPoint.text);
				Assert.NotSame(reached, level.ActiveCheckpoint());
			}
			// 4.2 real seconds outlast the last slow motion: 2 scaled seconds at half speed are 4
			// real ones.
			LevelScene.Run(4.2f);
			Assert.False(level.levelImage.activeSelf);
		}
	}

	[Fact]
	public void ACheckpointSlowsTimeAndSwitchesTheCameraForTwoScaledSeconds () {
		var level = StartLevel(1);
		level.Drive(level.ActiveCheckpoint());
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(2, level.camera.cameraMode);
		// 3.9 real seconds at scale 0.5 are 1.95 scaled ones, still inside the slow motion; the
		// next 0.2 pass 2.
		LevelScene.Run(3.9f);
		Assert.Equal(0.5f, Time.timeScale);
		LevelScene.Run(0.2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, level.camera.cameraMode);
	}

	[Fact]
	public void TheStarPlaysItsSoundHidesAndPaysItsRewardOnce () {
		var level = StartLevel(1);
		level.Drive(level.star);
		Assert.True(level.star.GetComponent<AudioSource>().isPlaying);
		Engine.Frame();
		// One frame after the trigger the star is still shown; within 0.1 seconds more it is
		// expected to be hidden.
		Assert.True(level.star.activeSelf);
		LevelScene.Run(0.1f);
		Assert.False(level.star.activeSelf);
		// One star's reward of 100; TimeController clears isPicked, so later frames add nothing.
		Assert.Equal(100, TimeController.totalEarning);
	}

	[Fact]
	public void WinningTheLevelUnlocksTheNextBanksTheEarningsAndLoadsSceneFive () {
		// An isGameWin left true by an earlier test would fail the first check in the loop.
		PointsController.isGameWin = ManagingScript.lastLevelCompleted = false;
		var level = StartLevel(1);
		// Read after StartLevel, since the level pays into this total.
		int amount = ManagingScript.Amount;
		level.Drive(level.star);
		for (int i = 0; i < 4; i++) {
			Assert.False(PointsController.isGameWin);
			level.Drive(level.ActiveCheckpoint());
			Engine.Frame();
		}
		Assert.True(PointsController.isGameWin && ManagingScript.lastLevelCompleted);
		// The key is "Level" + (1 + 1), as onLevelCleared builds it from LevelLoaded 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Level2", 0));
		Assert.Equal(amount + 100, ManagingScript.Amount);
		Assert.Equal(ManagingScript.Amount, PlayerPrefs.GetInt("Amount", 0));

		Engine.Frame();
		Assert.False(level.camera.enabled);
		var behind = level.camera.transform.position - level.taxi.transform.position;
		level.taxi.transform.position += new Vector3(5, 0, 5);
		// The offset from the taxi stays the same after the taxi moves, so the camera is expected
		// to follow it.
		Assert.True(Near(behind, level.camera.transform.position - level.taxi.transform.position));
		LevelScene.Run(3.8f);
		Assert.Equal(-1, Application.levelRequested);
		LevelScene.Run(0.3f);
		// Scene 5 is requested between 3.8 and 4.1 seconds of further running.
		Assert.Equal(5, Application.levelRequested);
	}

	[Fact]
	public void EscapeLeavesTheLevelUnclearedThroughTheBlackScreen () {
		var level = StartLevel(1);
		// Set first, so the test shows that Escape clears it.
		ManagingScript.levelCleared = true;
		Input.keysHeld.Add(KeyCode.Escape);
		Engine.Frame();
		// The key is held for one frame only.
		Input.keysHeld.Clear();
		Assert.False(ManagingScript.levelCleared);
		Assert.True(level.endScreen.activeSelf);
		LevelScene.Run(0.9f);
		Assert.Equal(-1, Application.levelRequested);
		LevelScene.Run(0.2f);
		// The scene is requested between 0.9 and 1.1 seconds after Escape.
		Assert.Equal(5, Application.levelRequested);
	}

	[Fact]
	public void APassengerIsPickedUpAndDroppedBehindBlackScreens () {
		var level = StartLevel(1);
		var passenger = level.passenger.transform;
		var start = passenger.position;
		float toTaxi = (level.taxi.transform.position - start).magnitude;
		PassengerPick.IsPlaced = true;
		LevelScene.Run(1);
		Assert.True(level.pickScreen.activeSelf);
		Assert.Equal("WalkFront", passenger.GetComponent<Animation>().playing);
		// The passenger must have walked at least half a unit closer to the taxi.
		Assert.True((level.taxi.transform.position - passenger.position).magnitude < toTaxi - 0.5f);
		// The walk ends at the taxi: contact must not leave the black screen up.
		passenger.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = level.taxi });
		LevelScene.Run(1.1f);
		Assert.False(passenger.gameObject.activeSelf || level.pickScreen.activeSelf);

		PassengerDrop.IsPlaced = true;
		Engine.Frame();
		Assert.True(passenger.gameObject.activeSelf && level.dropScreen.activeSelf);
		float toDrop = (level.drop.transform.position - passenger.position).magnitude;
		LevelScene.Run(0.5f);
		// Half a second of walking must bring the passenger at least 0.2 units nearer the drop.
		Assert.True((level.drop.transform.position - passenger.position).magnitude < toDrop - 0.2f);
		// Called directly, as Drive does, with the passenger's own collider.
		level.drop.gameObject.SendMessage("OnTriggerEnter", passenger.GetComponent<Collider>());
		Assert.False(passenger.gameObject.activeSelf);
		Assert.True(Near(start, passenger.position));
		Assert.Equal("Idle", passenger.GetComponent<Animation>().playing);
	}

	[Fact]
	public void SettingsSaveSoundAndControlLoadALevelCloseAndOpenTheStoreLinks () {
		var menu = new MenuScene();
		Engine.Frame();
		var steering = RCC_Settings.Instance;
		// Control 0 picks the steering wheel, 1 the accelerometer, and 2 neither; each choice is
		// saved.
		for (int control = 0; control <= 2; control++) {
			menu.settings.OnControlClick(control);
			Assert.Equal(control == 0, steering.useSteeringWheelForSteering);
			Assert.Equal(control == 1, steering.useAccelerometerForSteering);
			Assert.Equal(control, PlayerPrefs.GetInt("Control", -1));
		}
		menu.settings.CloseClicked(menu.panel);
		Assert.False(menu.panel.activeSelf);
		menu.settings.MoreGames();
		Assert.Equal("https://play.google.com/store/apps/developer?id=Example+Games", Application.openedURL);
		menu.settings.RateUs();
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game", Application.openedURL);
		menu.settings.LoadLevelNum(3);
		Assert.True(menu.endScreen.activeSelf);
		LevelScene.Run(1.1f);
		// The black screen shows at once, and the scene is requested about a second later.
		Assert.Equal(3, Application.levelRequested);

		// The level's Sound object follows the setting.
		var levelSound = new bool[2];
		for (int sound = 0; sound <= 1; sound++) {
			// The menu's objects stay usable after StartLevel clears the scene list; each
			// SoundClick works on them directly.
			menu.settings.SoundClick(sound);
			Assert.Equal(sound == 1, menu.listener.enabled);
			Assert.Equal(sound == 1, menu.soundOn.activeSelf);
			Assert.Equal(sound == 0, menu.soundOff.activeSelf);
			Assert.Equal(sound, PlayerPrefs.GetInt("Sound", -1));
			// A fresh level per setting, so its Sound object is built under the value just saved.
			levelSound[sound] = StartLevel(1).sound.activeSelf;
		}
		Assert.NotEqual(levelSound[0], levelSound[1]);
	}

	[Fact]
	public void RulesLevelZeroIsOneControlOutOfRangeChangesNothingAndAnyNonZeroSoundIsOn () {
		Assert.Equal("4", StartLevel(0).totalPoint.text);
		// Level 0 is turned into level 1 and gets level 1's four checkpoints.
		Assert.Equal(1, ManagingScript.LevelLoaded);

		var menu = new MenuScene();
		Engine.Frame();
		menu.settings.OnControlClick(1);
		// Out of range: the steering flags and the saved value stay as control 1 left them.
		menu.settings.OnControlClick(3);
		Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal(1, PlayerPrefs.GetInt("Control", -1));

		// Sound 2 is treated as on, like 1.
		menu.settings.SoundClick(2);
		Assert.True(menu.listener.enabled && menu.soundOn.activeSelf);
		Assert.False(menu.soundOff.activeSelf);
	}
}
