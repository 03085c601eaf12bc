// Stand-in for the Realistic Car Controller asset, which can't be had here: only the members that
// the game's scripts call. The camera drives and renders nothing; it keeps the car and its mode.
using UnityEngine;

public class RCC_Camera : MonoBehaviour {
	public Transform playerCar;
	public int cameraMode;
	public int cameraModes = 3;

	// Switches to the next camera mode, after the last back to the first.
	public void ChangeCamera () {
		cameraMode = (cameraMode + 1) % cameraModes;
	}
}

public class RCC_Settings {
	public static RCC_Settings Instance = new RCC_Settings();
	public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}
