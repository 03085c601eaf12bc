/*
 * Runs a settings menu. Start applies the current sound and steering values held in static fields
 * on ManagingScript, and the click handlers write new values there before reapplying them. Sound
 * toggles the AudioListener and swaps which of the on/off indicator objects is shown, while
 * steering sets two RCC_Settings flags. Loading a level shows a black screen for one second first.
 */
using UnityEngine;
using System.Collections;

public class SettingControllerScript : MonoBehaviour {


    public GameObject soundon, soundoff;
    public AudioListener AL;
    public GameObject EndBlackScreen;
    // Use this for initialization
    void Start ()
    {
        // Applying both settings here makes the listener, indicators and steering flags match the
        // static values before any button is pressed.
        onSoundChange();
        ControlChange();
    }

    public void LoadLevelNum(int level) {
        StartCoroutine(endScreenCoroutine(level));
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void OnControlClick(int num)
    {
        ManagingScript.control = num;
        ControlChange();
    }

    void ControlChange()
    {
        // Value 0 selects the steering wheel, 1 the accelerometer and 2 neither; any other value
        // changes nothing and skips setControl.
        if (ManagingScript.control == 0)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            ManagingScript.setControl();
        }
        else if (ManagingScript.control == 1)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = true;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            ManagingScript.setControl();
        }
        else if (ManagingScript.control == 2)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            ManagingScript.setControl();
        }
    }

    public void SoundClick(int num) {
        ManagingScript.sound = num;
        onSoundChange();
    }

    void onSoundChange()
    {
        // Only 0 mutes; every other value, such as 1 or 5, turns sound on.
        if (ManagingScript.sound == 0)
        {
            AL.enabled = false;
            ManagingScript.setSound();
            soundon.SetActive(false);
            soundoff.SetActive(true);
        }
        else
        {
            AL.enabled = true;
            ManagingScript.setSound();
            soundon.SetActive(true);
            soundoff.SetActive(false);
        }
    }

    public void CloseClicked(GameObject settingpanel)
    {
        settingpanel.SetActive(false);
    }

    /// <summary>
    /// The one-second wait keeps the black screen showing before Application.LoadLevel replaces the
    /// scene by its build index.
    /// </summary>
    IEnumerator endScreenCoroutine(int num) {
        EndBlackScreen.SetActive(true);
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(num);
    }
}
