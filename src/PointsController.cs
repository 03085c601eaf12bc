/*
 * Runs a level's checkpoint sequence: one of the Points is shown at a time with the arrow pointing
 * at it. Each time Controller.OnComplete raises IsNext, the next point is chosen until the level's
 * count is reached. It then records the win in ManagingScript, adds TimeController's earnings and
 * loads scene 5 behind a black screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PointsController : MonoBehaviour {
	public GameObject[] Points;
	public static bool IsNext;
	int pointNo, selectedPoint;

	int TotalNo, lastSelectedPoint;

	public Text levelText;
	public Text DetailText;
	public GameObject LevelImage;

	public GameObject endblackscreen;

   public static bool isGameWin;
	public Text TotalPoint;
	void Start () {
      // A LevelLoaded of 0 is treated as level 1, so at least four checkpoints are needed.
      if (ManagingScript.LevelLoaded == 0)
      {
         ManagingScript.LevelLoaded = 1;
      }
      // Each level asks for four checkpoints per level number, so level 3 needs 12, and TotalPoint
      // shows how many remain.
      TotalNo = ManagingScript.LevelLoaded * 4;
      pointNo = 0;
      TotalPoint.text = ""+ (TotalNo - pointNo);
      selectedPoint = UnityEngine.Random.Range (0, Points.Length);
      print(TotalNo + "  " + pointNo);
		Points[selectedPoint].SetActive(true);
	    ArrowControl.ObjectToFollow = Points[selectedPoint];
      lastSelectedPoint = selectedPoint;
      StartCoroutine(LevelStartCouroutine());
	}

   IEnumerator LevelStartCouroutine() {
      levelText.text = "LEVEL " + ManagingScript.LevelLoaded;
      DetailText.text = "FOLLOW THE ARROW AND COLLECT " + TotalNo + " CHECKPOINTS";
      LevelImage.SetActive(true);
      yield return new WaitForSeconds(2);
      LevelImage.SetActive(false);
   }

	void Update () {
		if (IsNext) {
			IsNext = false;
			Points[selectedPoint].SetActive(false);
			pointNo++;
			TotalPoint.text = ""+(TotalNo - pointNo);
			if (pointNo < TotalNo) {
				selectedPoint = UnityEngine.Random.Range(0,Points.Length);
				print(TotalNo + "  " + pointNo);
				// A repeat of the previous point is moved on to the next index: with five points,
				// a repeated 4 becomes (4+1)%5 = 0.
				if (lastSelectedPoint == selectedPoint) {
					selectedPoint = (selectedPoint+1) % Points.Length;
				}
				Points[selectedPoint].SetActive(true);
				ArrowControl.ObjectToFollow = Points[selectedPoint];
				lastSelectedPoint = selectedPoint;
				print (pointNo + "Point");
			} else {
            print("levelSelector");
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameEndAminations>().enabled = true;
            ManagingScript.lastLevelCompleted = true;
            ManagingScript.levelCleared = true;
            isGameWin = true;
            // This restores normal speed in case the stunt camera's half-speed slow motion is
            // still running, so the end wait takes four real seconds.
            Time.timeScale = 1;
            print("PointPC"+ ManagingScript.levelCleared);
            ManagingScript.onLevelCleared();
            ManagingScript.Amount += TimeController.totalEarning;
            ManagingScript.SetAmount(ManagingScript.Amount);
            Wait();
			}
		}
	}
    void Wait() {
       ManagingScript.levelCleared = false;
       StartCoroutine(BlackScreenCouroutine(5));
    }
    IEnumerator BlackScreenCouroutine(int level)
    {

       endblackscreen.SetActive(true);
       yield return new WaitForSeconds(4);
       Application.LoadLevel(level);
    }

}
