 /*
  * Sets up a driving level: the taxi chosen by ManagingScript.VehicleNo is placed at a random
  * start point, becomes the camera's target and carries the waypoint container. Three AI cars are
  * switched on two seconds later. OnComplete and OnStarComplete only raise static flags that
  * PointsController and TimeController read.
  */
 using UnityEngine;
using System.Collections;

public class Controller : MonoBehaviour {

	public GameObject[] Taxies;
	public GameObject[] AICars;
	public Transform[] StartPoints;

	private GameObject Player;

	public GameObject endblackscreen;
   public GameObject waypointContainer;

    RCC_Camera maincamerascript;
    public GameObject Sound;
	void Start () {
		Player = Taxies[ManagingScript.VehicleNo];
		int RandomNo = UnityEngine.Random.Range(0, StartPoints.Length);

      Player.transform.position= StartPoints[RandomNo].transform.position;
      Player.transform.rotation = StartPoints[RandomNo].transform.rotation;
         Player.SetActive(true);

        maincamerascript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>();
        maincamerascript.playerCar = Player.transform;
      // With a zero local position, the waypoint container stays centred on the taxi as it moves.
      waypointContainer.transform.parent = Player.transform;
      waypointContainer.transform.localPosition = Vector3.zero;

		StartCoroutine(AICarSpawner());
	}

	//Spawns random AI cars
	IEnumerator AICarSpawner () {
		yield return new WaitForSeconds(2);
		int i = UnityEngine.Random.Range(0, AICars.Length);

		// Enables three consecutive cars from a random index, wrapping around the array: with five
		// cars and a start of 3, cars 3, 4 and 0 are enabled.
		for (int j = 0; j < 3; j++) {
			AICars[i].SetActive(true);
			i = (i + 1) % AICars.Length;
		}
	}

	void Update() {
		if (Input.GetKey(KeyCode.Escape)) {
			ManagingScript.levelCleared = false;
			StartCoroutine (BlackScreenCouroutine (5));
		}
      if (Sound != null)
      {
         if (ManagingScript.sound == 0)
         {
            Sound.SetActive(true);
         }
         else
         {
            Sound.SetActive(false);
         }

      }
	}

	public void OnComplete () {
		PointsController.IsNext = true;
      StartCoroutine(StuntCamera()); 
    }
	public void OnStarComplete () {
		TimeController.isPicked = true;
	}

    IEnumerator StuntCamera() {
      maincamerascript.ChangeCamera();
      maincamerascript.ChangeCamera();
      // WaitForSeconds counts scaled time, so at half speed the slow motion lasts about four real
      // seconds before the third ChangeCamera call.
      Time.timeScale = 0.5f;
      yield return new WaitForSeconds(2);
      Time.timeScale = 1;
      maincamerascript.ChangeCamera();
    }

	IEnumerator BlackScreenCouroutine (int level) {

		endblackscreen.SetActive (true);
		yield return new WaitForSeconds (1);
		Application.LoadLevel (level);
	}
}
