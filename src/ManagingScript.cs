using UnityEngine;

/// <summary>
/// Game state kept across scenes. sound, control and Amount are saved with PlayerPrefs and read
/// back when the class is first used; sound is on by default, and only 0 mutes.
/// </summary>
public class ManagingScript {
	public static int VehicleNo, LevelLoaded;
	public static bool levelCleared, lastLevelCompleted;
	public static int sound = PlayerPrefs.GetInt("Sound", 1);
	public static int control = PlayerPrefs.GetInt("Control", 0);
	public static int Amount = PlayerPrefs.GetInt("Amount", 0);

	public static void setSound () {
		PlayerPrefs.SetInt("Sound", sound);
	}

	public static void setControl () {
		PlayerPrefs.SetInt("Control", control);
	}

	public static void SetAmount (int amount) {
		Amount = amount;
		PlayerPrefs.SetInt("Amount", amount);
	}

	// Unlocks the level after the one just cleared.
	public static void onLevelCleared () {
		PlayerPrefs.SetInt("Level" + (LevelLoaded + 1), 1);
	}
}
