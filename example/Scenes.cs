/*
 * Builds the game's two scenes in the Engine: LevelScene creates the level's objects, adds the
 * game scripts and fills their fields, and MenuScene does the same for the settings menu. Each
 * keeps references to what it made so callers can act and inspect. Both constructors start with
 * Engine.NewScene, which clears every object, coroutine, the clock and the requested scene, so an
 * earlier scene's references drop out of the frame loop. Scripts get Start only on the next
 * Engine.Frame, so callers build a scene and then run a frame before reading what the scripts set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene as the editor lays it out: its objects, tags, scripts and inspector fields. Its
/// helpers do the engine's and the player's part: frames, driving the taxi and the trigger events.
/// </summary>
public class LevelScene {
	/// <summary>
	/// These arrays are the same instances handed to the scripts, so a change made through either
	/// side is seen by both.
	/// </summary>
	public GameObject[] taxis, cars, checkpoints;
	public Transform[] startPoints;
	public GameObject waypoints, endScreen, sound, levelImage, star, arrow, passenger, pickScreen, dropScreen, dropPoint;
	public RCC_Camera camera;
	public GameEndAminations endAnimation;
	public PointsController points;
	public Text levelText, detailText, totalPoint;
	public PassengerDrop drop;

	public LevelScene () {
		Engine.NewScene();
		var controller = Make("Controller", "MainController").AddComponent<Controller>();
		taxis = controller.Taxies = Row("Taxi", 2, new Vector3(0, 0, 0), "Player");
		cars = controller.AICars = Row("AI car", 4, new Vector3(0, 0, 30));
		// Drive passes taxi.GetComponent<Collider>() to the trigger, so each taxi needs a Collider
		// or the message would carry null.
		foreach (var car in taxis.Concat(cars)) car.AddComponent<Collider>();
		// Three start points at z -20 and x 0, 10 and 20, kept as transforms.
		startPoints = controller.StartPoints = Row("Start point", 3, new Vector3(0, 0, -20)).Select(p => p.transform).ToArray();
		waypoints = controller.waypointContainer = Make("Waypoints");
		endScreen = controller.endblackscreen = Make("End black screen", active: false);
		sound = controller.Sound = Make("Sound");

		var cameraObject = Make("Main Camera", "MainCamera");
		camera = cameraObject.AddComponent<RCC_Camera>();
		endAnimation = cameraObject.AddComponent<GameEndAminations>();
		// Engine.Frame skips disabled scripts and gives them Start only once they are enabled, so
		// this script's Start and Update wait until something enables it.
		endAnimation.enabled = false;
		endAnimation.PlayerChild = Make("Player child");
		endAnimation.ParticleEffect = Make("Confetti", active: false);

		points = Make("Points").AddComponent<PointsController>();
		// Five checkpoints at z 60 and x 0 to 40; points.Points shares this array until a caller
		// replaces it.
		checkpoints = points.Points = Row("Checkpoint", 5, new Vector3(0, 0, 60));
		foreach (var checkpoint in checkpoints) {
			checkpoint.AddComponent<PointScript>();
			checkpoint.AddComponent<Collider>();
		}
		levelText = points.levelText = Make("Level text").AddComponent<Text>();
		detailText = points.DetailText = Make("Detail text").AddComponent<Text>();
		totalPoint = points.TotalPoint = Make("Points left").AddComponent<Text>();
		levelImage = points.LevelImage = Make("Level image", active: false);
		points.endblackscreen = Make("Win black screen", active: false);

		star = Make("Star", at: new Vector3(15, 0, 15));
		star.AddComponent<PointScript>().isStar = true;
		star.AddComponent<AudioSource>();
		star.AddComponent<Collider>();
		Make("Time controller").AddComponent<TimeController>();
		arrow = Make("Arrow", at: new Vector3(0, 3, 0));
		arrow.AddComponent<ArrowControl>();

		passenger = Make("Passenger", "Passenger");
		passenger.AddComponent<Animation>();
		passenger.AddComponent<Collider>();
		var pick = passenger.AddComponent<PassengerPick>();
		pick.StartPos = Make("Passenger start", at: new Vector3(-10, 0, 10)).transform;
		pickScreen = pick.BlackScreen = Make("Pick black screen", active: false);
		// The drop point sits one unit nearer the start than the drop trigger, at z 19 against 20.
		drop = Make("Drop", at: new Vector3(-20, 0, 20)).AddComponent<PassengerDrop>();
		drop.passenger = passenger;
		// Both scripts get the same start transform, so the passenger returns to the place it was
		// picked from.
		drop.PassengerStartPos = pick.StartPos;
		dropPoint = drop.PassengerDropPoint = Make("Drop point", at: new Vector3(-20, 0, 19));
		dropScreen = drop.BlackScreen = Make("Drop black screen", active: false);
	}

	/// <summary>
	/// Read on each use, so changing VehicleNo after construction changes the taxi that Drive
	/// moves; any value other than 0 or 1 throws.
	/// </summary>
	public GameObject taxi { get { return taxis[ManagingScript.VehicleNo]; } }
	/// <summary>
	/// Throws InvalidOperationException when no checkpoint is active.
	/// </summary>
	public GameObject ActiveCheckpoint () { return checkpoints.First(c => c.activeSelf); }

	// The player drives the taxi into target: the trigger fires on the next physics step.
	public void Drive (GameObject target) {
		taxi.transform.position = target.transform.position;
		// This frame runs with the taxi already at the target, before the trigger is sent to each
		// script on the target.
		Engine.Frame();
		target.SendMessage("OnTriggerEnter", taxi.GetComponent<Collider>());
	}

	public static void Run (float realSeconds) {
		// Each frame is 0.02 real seconds, so scaled time moves by 0.02 times Time.timeScale:
		// Run(4.1f) at scale 0.5 is about 205 frames and 2.05 scaled seconds. The float sum may
		// give one frame more or fewer.
		for (float t = 0; t < realSeconds; t += 0.02f) Engine.Frame();
	}

	static GameObject Make (string name, string tag = "Untagged", bool active = true, Vector3 at = default(Vector3)) {
		var made = new GameObject(name) { tag = tag };
		made.transform.position = at;
		made.SetActive(active);
		return made;
	}

	// count inactive objects, 10 apart along x.
	static GameObject[] Row (string name, int count, Vector3 at, string tag = "Untagged") {
		// Row("Checkpoint", 5, (0, 0, 60)) gives Checkpoint 0 to Checkpoint 4 at x 0, 10, 20, 30
		// and 40.
		return Enumerable.Range(0, count).Select(i => Make(name + " " + i, tag, false, at + new Vector3(10 * i, 0, 0))).ToArray();
	}
}

/// <summary>The settings menu scene.</summary>
public class MenuScene {
	public SettingControllerScript settings;
	public GameObject soundOn, soundOff, endScreen, panel;
	public AudioListener listener;

	public MenuScene () {
		Engine.NewScene();
		settings = new GameObject("Settings").AddComponent<SettingControllerScript>();
		soundOn = settings.soundon = new GameObject("Sound on icon");
		soundOff = settings.soundoff = new GameObject("Sound off icon");
		// The listener lives on its own Camera object, so the sound setting is seen through its
		// enabled flag.
		listener = settings.AL = new GameObject("Camera").AddComponent<AudioListener>();
		endScreen = settings.EndBlackScreen = new GameObject("Black screen");
		endScreen.SetActive(false);
		// The panel is not linked to the settings script; callers pass it to CloseClicked.
		panel = new GameObject("Settings panel");
	}
}
