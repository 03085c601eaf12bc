/*
 * Acts as a checkpoint or star pickup. A Player-tagged collider entering its trigger notifies the
 * Controller tagged MainController. A star also plays its sound and hides itself 0.1 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class PointScript : MonoBehaviour {
	Controller ctrl;
	public bool isStar;
	void Start () {
		ctrl = GameObject.FindGameObjectWithTag ("MainController").GetComponent<Controller> ();
	}

	void OnTriggerEnter (Collider col) {
      print("working");
      if (col.tag == "Player") {
         print("playerEntered");
			if (isStar) {
            ctrl.OnStarComplete();
            StartCoroutine(WaitForSound());
            GetComponent<AudioSource>().Play();
			} else {
				ctrl.OnComplete();
			}
		}
	}

   IEnumerator WaitForSound() {
      yield return new WaitForSeconds(0.1f);
      gameObject.SetActive(false);
   }
}
