/*
 * Keeps two settings toggles in step with the static vibration and sound flags. Each toggle's
 * object is active while its flag is off. The buttons flip a flag, update the object and store the
 * new state in PlayerPrefs as 2 for on and 1 for off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsBtn : MonoBehaviour {

    public GameObject vibro;
    public GameObject sound;

    public SettingsBtn() { }
	/// <summary>
	/// Syncs both objects with the flags' current values when the screen opens.
	/// </summary>
	void Start () {
        if (Vibration._vibroOnOff == true)
        {
            vibro.SetActive(false);
        }
        else if (Vibration._vibroOnOff == false)
        {
            vibro.SetActive(true);
        }

        if (SoundScript._voiceOnOff == true)
        {
            sound.SetActive(false);
        }
        else if (SoundScript._voiceOnOff == false)
        {
            sound.SetActive(true);
        }

        Debug.Log(Vibration._vibroOnOff);
        Debug.Log(SoundScript._voiceOnOff);
	}
	
    public void soundBtn()
    {
        ToogleSound();
    }
    public void vibroBtn()
    {
        ToogleVibro();
    }

    private void ToogleSound()
    {
        // Flips the flag first, then reads the new value to update the object and the stored
        // setting.
        SoundScript.changeValueSound();
        if (SoundScript._voiceOnOff == true)
        {
            sound.SetActive(false);
            PlayerPrefs.SetInt("Sound", 2);
        }
        else
        {
            sound.SetActive(true);
            PlayerPrefs.SetInt("Sound", 1);
        }
    }
    private void ToogleVibro()
    {
        // Same pattern as sound, under the "Vibro" key.
        Vibration.changeValueVibro();
        if (Vibration._vibroOnOff == true)
        {
            vibro.SetActive(false);
            PlayerPrefs.SetInt("Vibro", 2);
        }
        else
        {
            vibro.SetActive(true);
            PlayerPrefs.SetInt("Vibro", 1);
        }
    }
    public void QuitBtnMethod()
    {
        Application.Quit();
    }
}
