using UnityEngine;

/// <summary>
/// The guiding arrow: each frame it turns to face ObjectToFollow, the active checkpoint that
/// PointsController sets.
/// </summary>
public class ArrowControl : MonoBehaviour {
	public static GameObject ObjectToFollow;

	void Update () {
		transform.rotation = Quaternion.LookRotation(ObjectToFollow.transform.position - transform.position);
	}
}
