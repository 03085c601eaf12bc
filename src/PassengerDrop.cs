/*
 * Plays a passenger's drop-off. When another script raises the static IsPlaced flag, the passenger
 * appears at the drop point and walks toward this object while a black screen shows for two
 * seconds, and then it is hidden. A Passenger-tagged collider entering the trigger also hides it
 * and returns it to its start position.
 */
using UnityEngine;
using System.Collections;

public class PassengerDrop : MonoBehaviour {
	public static bool IsPlaced;
	bool isleaving = false;
	public GameObject BlackScreen;
	public GameObject passenger, PassengerDropPoint;
	public Transform PassengerStartPos;
	float speed = 1;
	// Use this for initialization
	void Start () {
      passenger.SetActive(true);
		passenger.transform.position = PassengerStartPos.position;
		print (passenger.transform.position + " " + PassengerStartPos.position);
		BlackScreen.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
      if (IsPlaced)
      {
         passenger.transform.position = PassengerDropPoint.transform.position;
         passenger.SetActive(true);
         // StartCoroutine runs waitToMove up to its first yield at once, so the black screen ends
         // this frame switched on.
         BlackScreen.SetActive(false);
         StartCoroutine(waitToMove());
         isleaving = true;
         // Clearing the static flag makes this block run only once per drop.
         IsPlaced = false;
      }
      if (isleaving) {
			passenger.transform.GetComponent<Animation>().Play("WalkFront");
			Quaternion rotation = Quaternion.LookRotation(transform.position - passenger.transform.position);
			passenger.transform.rotation = Quaternion.Slerp(passenger.transform.rotation, rotation, Time.deltaTime * 6);
			passenger.transform.Translate(0, 0 , Time.deltaTime * speed);
		}
	}

	IEnumerator waitToMove() {
		BlackScreen.SetActive (true);
		yield return new WaitForSeconds (2);
		isleaving = false;
		BlackScreen.SetActive (false);
		passenger.SetActive (false);
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Passenger") {
			other.gameObject.SetActive(false);
			other.GetComponent<Animation>().Play("Idle");
			other.transform.position = PassengerStartPos.position;
			isleaving = false;
		}
	}
}
