using UnityEngine;

/// <summary>
/// Counts this level's earnings: each star collected adds reward to totalEarning, which
/// PointsController banks at the end of the level.
/// </summary>
public class TimeController : MonoBehaviour {
	public static bool isPicked;
	public static int totalEarning;
	public int reward = 100;

	void Start () {
		totalEarning = 0;
	}

	void Update () {
		// isPicked is static and set by Controller.OnStarComplete. It is cleared here, so each star
		// counts once.
		if (isPicked) {
			isPicked = false;
			totalEarning += reward;
		}
	}
}
