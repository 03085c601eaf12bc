using UnityEngine;
using System.Collections;

/// <summary>
/// Faces the player. When IsPlaced is set, it walks toward the taxi behind a 2-second black screen
/// and then hides.
/// </summary>
public class PassengerPick : MonoBehaviour {
	public GameObject Player;
	public GameObject Direction;
	public static bool IsPlaced,isMovingAgain;

	public GameObject BlackScreen;
	public Transform StartPos;
	bool isWaiting = true;
	float speed = 1;
	bool isMoveToWard;
	Quaternion rotation;
	// Use this for initialization
	void Start () {
		// Replaces any inspector value and needs an object tagged Player.
		Player = GameObject.FindGameObjectWithTag("Player");
		transform.GetComponent<Animation>().Play("Idle");
		transform.position = StartPos.position;
	}
	
	// Update is called once per frame
	void Update () {
		// isWaiting starts true, so the passenger turns toward the player from the first frame.
		if (isWaiting) {
			

			rotation = Quaternion.LookRotation(Player.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 6);
		}
		if (IsPlaced) {
			StartCoroutine(waitToMove());
			IsPlaced = false;
			isMoveToWard = true;
			isWaiting = true;
		}
		if (isMoveToWard) {
			transform.GetComponent<Animation>().Play("WalkFront");
			rotation = Quaternion.LookRotation(Player.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 6);
			transform.Translate(0, 0 , Time.deltaTime * speed);
		}
	}

	IEnumerator waitToMove() {
		BlackScreen.SetActive(true);
		yield return new WaitForSeconds(2);
		isMoveToWard = false;
		isWaiting = false;
		BlackScreen.SetActive(false);
		// Hiding this object also stops its coroutines, so this must stay the last step.
		gameObject.SetActive(false);
	}

	void OnCollisionEnter (Collision other) {
		
		// Contact hides the passenger only while isWaiting is true and it is not walking to the taxi:
		// hiding it then would stop waitToMove and leave the black screen up.
		if (other.gameObject.tag == "Player" && isWaiting && !isMoveToWard) {
		gameObject.SetActive(false);
		}
	}
}
